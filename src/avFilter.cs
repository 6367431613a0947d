using UnityEngine;

/// <summary>
/// Exponential average giving weight K to the newest input.
/// </summary>
public class avFilter {
  float K;
  Vector3 rezult;

  public avFilter (float strange) {
    K = strange;
    reset();
  }

  public Vector3 step (Vector3 input) {
    rezult = K * input + (1 - K) * rezult;
    return rezult;
  }

  public void reset() {
    rezult = new Vector3(0, 0, 0);
  }
}
