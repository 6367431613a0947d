using UnityEngine;

/// <summary>
/// The level's end window: the time of the round as mm:ss, the rate bar and, when beaten, the new
/// high score mark.
/// </summary>
public class EndGameWindow : MonoBehaviour {

  public ProgressBar RateBar;
  public TextMesh timeText;
  public GameObject newHighScore;

  public void open (float time, bool showHighScore) {
    gameObject.SetActive (true);
    int seconds = (int)time;
    timeText.text = string.Format ("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    newHighScore.SetActive (showHighScore);
  }
}
