/*
 * Builds the Russian table once, in the static constructor, which I18n.Get reads whenever the
 * saved language is "ru". Each value is a string.Format pattern, so a literal brace would have to
 * be doubled, and an entry with no placeholder ignores its arguments. A key that I18n asks for and
 * that is missing here makes the dictionary indexer throw KeyNotFoundException.
 */
using System.Collections.Generic;

/// <summary>
/// The Russian text table, with the same keys as English. "{0}" marks a format argument, so
/// "level" with 3 gives "Уровень 3".
/// </summary>
class Russian
{
	public static Dictionary<string, string> lang;
	static Russian()
	{
		// The table is filled in a local and stored in the static field only at the end, so the
		// field is either unset or complete; a duplicate key makes Add throw, and the type then
		// fails to initialise.
		Dictionary<string, string> lang = new Dictionary<string, string>();
		lang.Add( "english"					, "English" );
		lang.Add( "russian"					, "Русский" );
		lang.Add( "play"					, "ИГРАТЬ" );
		lang.Add( "level"					, "Уровень {0}" );
		lang.Add( "levels"					, "УРОВНИ" );
		lang.Add( "calltogoogle"					, "Позвонить в GOOGLE\nтелефон: ??????" );
		// The hint keys follow the scene names level01 to level12 that the host builds for
		// LevelsManager.
		lang.Add( "level01_hint"					, "Найди маркер и зачеркни плакаты" );
		lang.Add( "level02_hint"					, "Используй воду 2 раза и яд 1 раз" );
		lang.Add( "level03_hint"					, "Найди отвёртку и разбери машину, сломай её молотком" );
		lang.Add( "level04_hint"					, "Нажми на знак, чтобы изменить его, потом двигайся" );
		lang.Add( "level05_hint"					, "Нажми 10 раз на слово FACE" );
		lang.Add( "level06_hint"					, "Бомбы расставлены случайно, просто попробуй пройти поле" );
		lang.Add( "level07_hint"					, "Набери 600613, это похоже на GOOGLE" );
		lang.Add( "level08_hint"					, "Попробуй очень длинный пин-код или цифры от 1 до 0" );
		lang.Add( "level09_hint"					, "Сними диски и нажми на человека" );
		lang.Add( "level10_hint"					, "Найди люк на полу" );
		lang.Add( "level11_hint"					, "Порви все провода, пока не кончился таймер" );
		lang.Add( "level12_hint"					, "Передвинь ворота, чтобы мяч попал в них" );
		lang.Add( "hint"					, "Подсказка" );
		lang.Add( "watchad"					, "Хочешь получить подсказку за просмотр рекламы?" );
		lang.Add( "cancel"					, "ОТМЕНА" );
		lang.Add( "ok"					, "ОК" );
		lang.Add( "share_subject"					, "Игра-головоломка" );
		lang.Add( "share_body"					, "Новая игра-головоломка для Android: {0}" );
		lang.Add( "share_via"					, "Поделиться через" );
		lang.Add( "newlevels"					, "Скоро будут новые уровни. Следите за новостями. И оцените нас в google play. Это очень помогает. Спасибо." );
		Russian.lang = lang;
	}
}
