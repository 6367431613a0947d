/*
 * Smooths vectors exponentially: each step returns K times the input plus 1−K times the previous
 * result.
 */
using UnityEngine;

public class avFilter {
  float K;
  Vector3 result;

  public avFilter (float weight) {
    K = weight;
    reset();
  }

  public Vector3 step (Vector3 input) {
    result = K * input + (1 - K) * result;
    return result;
  }

  public void reset() {
    result = new Vector3(0, 0, 0);
  }
}
