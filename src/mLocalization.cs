/*
 * Looks up the game's texts in a fixed two-level table, first by table name and then by key, which
 * gives an array indexed by language. getLanguage turns the system language into that index, and
 * getString uses it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by table and key, in English (0), Russian (1) and French (2), chosen by the
/// system's language.
/// </summary>
public static class mLocalization {

  /// <summary>
  /// Every array holds three entries in the same language order, so any index that getLanguage
  /// returns is in range.
  /// </summary>
  static Dictionary<string, Dictionary<string, string[]>> tables = new Dictionary<string, Dictionary<string, string[]>> {
    { "SceneGame", new Dictionary<string, string[]> {
      { "HighScore", new string[] { "High score", "Рекорд", "Record" } },
      { "Time", new string[] { "Time", "Время", "Temps" } },
      { "Score", new string[] { "Score", "Очки", "Score" } },
      { "TabToStart", new string[] { "Tap to start", "Нажмите, чтобы начать", "Touchez pour commencer" } },
      { "WellDane", new string[] { "Well done!", "Отлично!", "Bravo !" } },
      { "OutOfTime", new string[] { "Out of time", "Время вышло", "Temps écoulé" } },
      { "Restart", new string[] { "Restart", "Заново", "Recommencer" } },
      { "Exit", new string[] { "Exit", "Выход", "Quitter" } },
      { "Next", new string[] { "Next", "Дальше", "Suivant" } },
      { "Continue", new string[] { "Continue", "Продолжить", "Continuer" } },
    } },
    { "SceneLevels", new Dictionary<string, string[]> {
      { "beginner", new string[] { "Beginner", "Новичок", "Débutant" } },
      { "medium", new string[] { "Medium", "Средний", "Moyen" } },
      { "hard", new string[] { "Hard", "Сложный", "Difficile" } },
      { "extreme", new string[] { "Extreme", "Экстрим", "Extrême" } },
    } },
  };

  /// <summary>
  /// Russian gives 1, French gives 2, and every other language falls back to English, 0.
  /// </summary>
  public static int getLanguage () {
    switch (Application.systemLanguage) {
      case SystemLanguage.Russian:
        return 1;
      case SystemLanguage.French:
        return 2;
      default:
        return 0;
    }
  }

  /// <summary>
  /// The key comes before the table, against the order of lookup; a table or key missing from the
  /// dictionary throws a KeyNotFoundException.
  /// </summary>
  public static string getString (string key, string table) {
    return tables[table][key][getLanguage ()];
  }
}
