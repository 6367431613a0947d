/*
 * Shows the game-over window on open(); this class never hides it.
 */
using UnityEngine;

public class GameOverWindow : MonoBehaviour {

  public void open () {
    gameObject.SetActive (true);
  }
}
