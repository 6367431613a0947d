using UnityEngine;

/// <summary>
/// A bar whose shown value runs toward progressValue at speed per second; its width is the value.
/// </summary>
public class ProgressBar : MonoBehaviour {

  public float curProgressValue;
  public float progressValue;
  public float speed = 0.5f;

  void Update () {
    curProgressValue = Mathf.MoveTowards (curProgressValue, progressValue, speed * Time.deltaTime);
    transform.localScale = new Vector3 (curProgressValue, transform.localScale.y, 1);
  }
}
