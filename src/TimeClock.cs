using UnityEngine;

/// <summary>
/// The round's score and combo. Each scoring adds points times the combo and raises the combo;
/// each board shift lowers it. curTime counts the seconds while the round runs.
/// </summary>
public class TimeClock : MonoBehaviour {

  public TextMesh scoreText;
  public TextMesh comboText;
  public float curTime;

  int score = 0;
  int combo = 1;

  public void AddScore (int points) {
    score += points * combo;
    combo++;
    show ();
  }

  public void decCombo () {
    if (combo > 1) {
      combo--;
    }
    show ();
  }

  public int GetScore () {
    return score;
  }

  void show () {
    scoreText.text = score.ToString ();
    comboText.text = "x" + combo;
  }

  void Start () {
    show ();
  }

  // The pause button shows exactly while the round runs.
  void Update () {
    if (GameController.Instance.buttonPause.activeSelf) {
      curTime += Time.deltaTime;
    }
  }
}
