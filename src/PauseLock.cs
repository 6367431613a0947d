using UnityEngine;

/// <summary>
/// The cover over the board. The scene starts with only the start button on it; open() lifts it and
/// close() brings it back with the pause window in place of the start button.
/// </summary>
public class PauseLock : MonoBehaviour {

  public GameObject startButton;
  public GameObject pauseWindow;

  void Start () {
    startButton.SetActive (true);
    pauseWindow.SetActive (false);
  }

  public void open () {
    gameObject.SetActive (false);
  }

  public void close () {
    gameObject.SetActive (true);
    startButton.SetActive (false);
    pauseWindow.SetActive (true);
  }
}
