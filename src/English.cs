/*
 * Holds the English interface strings in a static dictionary keyed by text id. The static
 * constructor fills it once, before the class is first used.
 */
using System.Collections.Generic;

class English
{
	/// <summary>
	/// Assigned only at the end of the static constructor; callers look up ids such as "play" or
	/// "level01_hint".
	/// </summary>
	public static Dictionary<string, string> lang;
	static English()
	{
		// This local shadows the static field, so readers never see a half-filled dictionary: the
		// field is set only after every entry is added.
		Dictionary<string, string> lang = new Dictionary<string, string>();
		// Add throws on a duplicate key, so each id may appear only once or the type initializer
		// fails and the class becomes unusable.
		lang.Add( "english"					, "English" );
		lang.Add( "russian"					, "Русский" );
		lang.Add( "play"					, "PLAY" );
		// Entries containing {0} are format strings; with string.Format, "Level {0}" and 3 give
		// "Level 3".
		lang.Add( "level"					, "Level {0}" );
		lang.Add( "levels"					, "LEVELS" );
		lang.Add( "calltogoogle"					, "Call to GOOGLE\nphone: ??????" );
		lang.Add( "level01_hint"					, "Find marker and cross posters" );
		lang.Add( "level02_hint"					, "Use water 2 times and poison 1 time" );
		lang.Add( "level03_hint"					, "Find screwdriver and disassemble the machine, use hammer to break it" );
		lang.Add( "level04_hint"					, "Click on a sign to change it, then move" );
		lang.Add( "level05_hint"					, "Click 10 times on a word FACE" );
		lang.Add( "level06_hint"					, "Bombs are random, just try to pass the field" );
		lang.Add( "level07_hint"					, "Dial 600613, it looks like GOOGLE" );
		lang.Add( "level08_hint"					, "Try very long pin, or numbers from 1 to 0" );
		lang.Add( "level09_hint"					, "Take off discs and click the man" );
		lang.Add( "level10_hint"					, "Find luke on the floor" );
		lang.Add( "level11_hint"					, "Tear all wires before timer ends" );
		lang.Add( "level12_hint"					, "Drag gate, so the ball would hit it" );
		lang.Add( "hint"					, "Hint" );
		lang.Add( "watchad"					, "Do you want to earn hint by watching an ad?" );
		lang.Add( "cancel"					, "CANCEL" );
		lang.Add( "ok"					, "OK" );
		lang.Add( "share_subject"					, "Trollface in Russia" );
		lang.Add( "share_body"					, "New Trollface Quest for Android: {0}" );
		lang.Add( "share_via"					, "Share Via" );
		lang.Add( "newlevels"					, "New levels will be available soon. Stay tuned. And rate us at google play. It helps a lot. Thank you." );
		English.lang = lang;
	}
}
