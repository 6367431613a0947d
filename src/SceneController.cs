using UnityEngine;

/// <summary>
/// The player's progress, made in the level scene and kept across scenes. Levels open as the
/// player's rate passes levelRates; everything is saved by WriteStartParameters and read back in
/// Awake.
/// </summary>
public class SceneController : MonoBehaviour {

  private static SceneController instance;
  public int GameLevel = 0;
  public int playerRate = 0;
  public int playerGameCount = 0;
  public bool SoundEnable = true;

  int[] levelRates = { 0, 100, 300, 600 };
  int[] levelHighScores = new int[4];
  int levelActive = 0;

  public static SceneController Instance {
    get { return instance; }
  }

  /// <summary>
  /// How far the rate has come from the last opened level's rate toward the next one's, 0 to 1,
  /// and 1 once every level is open.
  /// </summary>
  public float playerRateProgress {
    get {
      if (levelActive == levelRates.Length - 1) {
        return 1;
      }
      return Mathf.Clamp01 ((float)(playerRate - levelRates[levelActive]) / (levelRates[levelActive + 1] - levelRates[levelActive]));
    }
  }

  public void newPlayerRate (int rate) {
    playerRate = rate;
  }

  /// <summary>
  /// Opens every level whose rate the player has reached and returns the highest open one.
  /// </summary>
  public int calcLevelActive () {
    levelActive = 0;
    for (int i = 1; i < levelRates.Length; i++) {
      if (playerRate >= levelRates[i]) {
        levelActive = i;
      }
    }
    return levelActive;
  }

  public int getLevelHighScore () {
    return levelHighScores[GameLevel];
  }

  public void setLevelHighScore (int score) {
    levelHighScores[GameLevel] = score;
  }

  public void WriteStartParameters () {
    PlayerPrefs.SetInt ("GameLevel", GameLevel);
    PlayerPrefs.SetInt ("playerRate", playerRate);
    PlayerPrefs.SetInt ("playerGameCount", playerGameCount);
    PlayerPrefs.SetInt ("SoundEnable", SoundEnable ? 1 : 0);
    for (int i = 0; i < levelHighScores.Length; i++) {
      PlayerPrefs.SetInt ("HighScore" + i, levelHighScores[i]);
    }
  }

  void ReadStartParameters () {
    GameLevel = PlayerPrefs.GetInt ("GameLevel", 0);
    playerRate = PlayerPrefs.GetInt ("playerRate", 0);
    playerGameCount = PlayerPrefs.GetInt ("playerGameCount", 0);
    SoundEnable = PlayerPrefs.GetInt ("SoundEnable", 1) == 1;
    for (int i = 0; i < levelHighScores.Length; i++) {
      levelHighScores[i] = PlayerPrefs.GetInt ("HighScore" + i, 0);
    }
  }

  // When the level scene loads again, its new copy gives way to the one already kept.
  void Awake () {
    if (instance != null && instance != this) {
      Destroy (gameObject);
      return;
    }
    instance = this;
    DontDestroyOnLoad (gameObject);
    ReadStartParameters ();
    calcLevelActive ();
  }
}
