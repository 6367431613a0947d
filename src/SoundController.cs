using UnityEngine;

/// <summary>
/// Plays the game's sounds through its AudioSource, and none while the sound is off.
/// </summary>
public class SoundController : MonoBehaviour {

  private static SoundController instance;
  public AudioClip TilesShift;
  public AudioClip GameWin;
  public AudioClip TileOneOn;
  public AudioClip ClearTileType;

  public static SoundController Instance {
    get { return instance; }
  }

  void Awake () {
    instance = this;
  }

  void play (AudioClip clip) {
    if (SceneController.Instance.SoundEnable) {
      GetComponent<AudioSource>().PlayOneShot (clip);
    }
  }

  public void SoundTilesShift () {
    play (TilesShift);
  }

  public void SoundGameWin () {
    play (GameWin);
  }

  public void SoundTileOneOn () {
    play (TileOneOn);
  }

  public void SoundClearTileType () {
    play (ClearTileType);
  }
}
