using UnityEngine;

/// <summary>
/// A level of the level menu: a tap on an open level starts it; a closed level does nothing.
/// </summary>
public class LevelButton : MonoBehaviour {

  public int level;

  void OnMouseDown () {
    if (level <= SceneController.Instance.calcLevelActive ()) {
      SceneController.Instance.GameLevel = level;
      Application.LoadLevel ("GameScene");
    }
  }
}
