using UnityEngine;

/// <summary>
/// The level menu's sound toggle: a tap flips the sound, saves it and shows it.
/// </summary>
public class Sound : MonoBehaviour {

  public GameObject iconOn;
  public GameObject iconOff;

  public void SetState (bool enable) {
    iconOn.SetActive (enable);
    iconOff.SetActive (!enable);
  }

  void OnMouseDown () {
    SceneController.Instance.SoundEnable = !SceneController.Instance.SoundEnable;
    SceneController.Instance.WriteStartParameters ();
    SetState (SceneController.Instance.SoundEnable);
  }
}
