using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// An Event Dispatcher is a class that will delegate functions to certain events.
// It links an event name or type to a collection of functions, so that when the event 
// is dispatched, all those functions will be acknowledged of the dispatch.
// It allows a class to register as a listener and unregister anytime.
public class EventDispatcher
{
    // A static reference to the instance of this event dispatcher for the singleton pattern.
    private static EventDispatcher _instance;

    // This will be a collection of the names of events that have been registered to this dispatcher.
    // Right now registration is implicit, meaning that when the first function is registered to an event, 
    // that event is registered itself.
    private Dictionary<string, Action<EventArgs>> _registeredEvents = new Dictionary<string, Action<EventArgs>>();

    public EventDispatcher()
    {

    }

    // Simple Singleton pattern for the EventDispatcher.
    public static EventDispatcher Instance
    {
        get
        {
            // Not thread safe; it assumes access only from the Unity main thread.
            if (_instance == null)
            {
                _instance = new EventDispatcher();
            }
            return _instance;
        }
    }

    // Dispatch function with the event name and custom args.
    public void Dispatch(string eventName, EventArgs args)
    {
        if (_registeredEvents.ContainsKey(eventName) && _registeredEvents[eventName] != null)
        {
            // Handlers run in the order they were added; an exception in one stops the ones after
            // it.
            _registeredEvents[eventName](args);
        }
    }

    // Simple Dispatch function without the args parameter. Defaults to EventArgs.Empty.
    public void Dispatch(string eventName)
    {
        Dispatch(eventName, EventArgs.Empty);
    }

    // Version of Dispatch function with a timer delay.
    public void DelayedDispatch(string eventName, float delay)
    {
        DelayedDispatch(eventName, EventArgs.Empty, delay);
    }

    // Version of Dispatch function with a timer delay including custom args.
    public void DelayedDispatch(string eventName, EventArgs args, float delay)
    {
        // The coroutine runs on whichever active MonoBehaviour Unity finds first, so disabling or
        // destroying that object stops the pending dispatch. With no MonoBehaviour in the scene
        // the event is silently dropped.
        MonoBehaviour Mono = UnityEngine.Object.FindObjectOfType<MonoBehaviour>();
        if (Mono != null)
        {
            Debug.Log("Found a MonoBehaviour.");
            Mono.StartCoroutine(DispatchCoroutine(eventName, args, delay));
        }
    }

    private IEnumerator DispatchCoroutine(string eventName, EventArgs args, float delay)
    {
        // The delay is scaled game time, so setting Time.timeScale to zero holds the event back
        // until time resumes.
        yield return new WaitForSeconds(delay);
        Dispatch(eventName, args);
    }

    // Utility function to add a function to a particular event.
    public void AddEventHandler(string eventName, Action<EventArgs> action)
    {
        if (_registeredEvents.ContainsKey(eventName))
        {
            // Adding the same handler twice makes it run twice per dispatch, and one removal takes
            // away only one copy.
            _registeredEvents[eventName] += action;
        }
        else
        {
            _registeredEvents.Add(eventName, action);
        }
    }

    // Utility function to remove a function to a particular event.
    public void RemoveEventHandler(string eventName, Action<EventArgs> action)
    {
        if (_registeredEvents.ContainsKey(eventName))
        {
            // Removing the last handler leaves the key mapped to null, which the null check in
            // Dispatch covers.
            _registeredEvents[eventName] -= action;
        }
    }
}
