/*
 * Event names below are the string keys EventDispatcher stores its handlers under, and the two
 * EventArgs subclasses carry one int or string to those handlers. A sender passes a constant, and
 * optionally an args object, to Dispatch. Every handler registered under the same string receives
 * that args object and must cast it back to the subclass it expects.
 */
using UnityEngine;
using System;

// Constants for Event IDs. Each ID holds the name as value.
public class EventID
{
    /// <summary>
    /// Keys are matched by the dictionary's default comparer, which is ordinal and case-sensitive.
    /// So "win" and "Win" would be separate events, and two constants sharing one value would fire
    /// each other's handlers.
    /// </summary>
    public const string Win = "win";
    public const string Lose = "lose";
    public const string ShowBar = "showbar";
    public const string HideBar = "hidebar";
    public const string CurrentLevel = "currentlevel";
    public const string DisableMouseClick = "disableMouseClick";
    public const string EnableMouseClick = "enableMouseClick";
    public const string SoundOn = "soundOn";
    public const string SoundOff = "soundOff";
    public const string ShowAd = "showAd";
    public const string ShowAdCooldown = "showAdCooldown";
    public const string ShowSmaatoAd = "showSmaatoAd";
    public const string HideSmaatoAd = "hideSmaatoAd";
    public const string ShowMyTargetAd = "showMyTargetAd";
    public const string LevelClick = "levelClick";

    // Level 1
    public const string FoundMarker = "foundmarker";
    public const string ClickedPoster = "clickedposter";
    public const string ClickedStickman = "clickedstickman";
    public const string BodyClicked = "bodyclicked";
    public const string PoisonClicked = "poisonclicked";
    public const string WaterClicked = "waterclicked";
    public const string ScrewDriverFound = "screwdriverfound";
    public const string ScrewClicked = "screwclicked";
    public const string HammerFound = "hammerfound";
    public const string GreenButtonClicked = "greenbuttonclicked";
    public const string RedButtonClicked = "redbuttonclicked";
    public const string SocketClicked = "socketclicked";

    // Level 2
    public const string TopClicked = "topclicked";
    public const string CarClicked = "carclicked";
    public const string SignClicked = "signclicked";
    public const string FaceClicked = "faceclicked";
    public const string TrollClicked = "trollclicked";
    public const string LabelClicked = "labelclicked";

    // Level 3
    public const string MinerStep = "minerStep";

    // Level 4
    public const string PhoneNumber = "phoneNumber";
    public const string CallPhoneNumber = "callPhoneNumber";
    public const string RemovePhoneNumber = "removePhoneNumber";
    public const string CancelPhoneNumber = "cancelPhoneNumber";
    public const string LeftDiscClicked = "leftDiscClicked";
    public const string RightDiscClicked = "rightDiscClicked";
    public const string ManClicked = "manClicked";
    public const string HatchFound = "hatchFound";
    public const string PrisonerClicked = "prisonerClicked";
    public const string RedWire = "redWire";
    public const string BlueWire = "blueWire";
    public const string YellowWire = "yellowWire";
    public const string GreenWire = "greenWire";

    public const string BallClicked = "ballClicked";
}

// Class to wrap an Integer into EventArgs.
internal class IntegerArgs : EventArgs
{
    /// <summary>
    /// The field is public and mutable, and every handler in one dispatch receives the same
    /// instance. A handler that changes it therefore alters what later handlers see.
    /// </summary>
    public int value;
    public IntegerArgs(int value)
    {
        this.value = value;
    }
}

/// <summary>
/// Handlers receive plain EventArgs, so they need a cast such as args as StringArgs. That cast
/// yields null when the sender used the Dispatch overload without args, which passes
/// EventArgs.Empty.
/// </summary>
internal class StringArgs : EventArgs
{
    public string value;
    public StringArgs(string value)
    {
        this.value = value;
    }
}
