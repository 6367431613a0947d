using UnityEngine;

/// <summary>
/// A tile: its type, how many tiles are stacked in it and its board cell. The count shows on the
/// tile's TextMesh, blank for a single tile.
/// </summary>
public class Crystal : MonoBehaviour {

  public int type;
  public int count = 1;
  public iVector2 indx;

  // A move slides the tile to its new cell in 1/moveSpeed seconds.
  float moveSpeed = 10.0f;
  float moveTime = 1.0f;
  Vector3 moveFrom;
  Vector3 moveTo;

  public void SetCount (int count) {
    this.count = count;
    GetComponent<TextMesh>().text = count > 1 ? count.ToString() : string.Empty;
  }

  public void move (Vector3 pos) {
    moveFrom = transform.position;
    moveTo = pos;
    moveTime = 0;
  }

  void Update () {
    if (moveTime < 1.0f) {
      moveTime += Time.deltaTime * moveSpeed;
      transform.position = Vector3.Lerp (moveFrom, moveTo, moveTime);
    }
  }
}
