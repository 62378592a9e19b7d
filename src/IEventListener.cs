/// <summary>
/// A script that registers its handlers with EventDispatcher, and removes them again before it goes.
/// </summary>
public interface IEventListener {
	void AddEventHandlers();
	void RemoveEventHandlers();
}
