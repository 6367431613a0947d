using UnityEngine;

/// <summary>
/// A button of the game scene: a tap hands its type to GameController.onButton.
/// </summary>
public class GameButton : MonoBehaviour {

  public ButtonType type;

  void OnMouseDown () {
    GameController.Instance.onButton (type);
  }
}
