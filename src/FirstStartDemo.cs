using UnityEngine;

/// <summary>
/// The first-start demo on its own 5x5 board (-1 is an empty cell). Only the move of the current
/// step reaches the board: a tile moved from its cell, or a board shift (x = -1). After the last
/// step the demo is saved as played and every move goes through.
/// </summary>
public class FirstStartDemo : MonoBehaviour {

  static int[,] board = {
    {  0,  0, -1, -1, -1 },
    {  1, -1, -1, -1, -1 },
    { -1, -1, -1, -1, -1 },
    { -1, -1, -1, -1,  1 },
    {  2, -1, -1, -1,  2 },
  };

  struct Step {
    public int x, y;
    public moveType move;
    public Step (int x, int y, moveType move) {
      this.x = x;
      this.y = y;
      this.move = move;
    }
  }

  // Merge the top pair, drop the board, pack it left, then merge the pair in row 3.
  static Step[] steps = {
    new Step (1, 0, moveType.left),
    new Step (-1, -1, moveType.down),
    new Step (-1, -1, moveType.left),
    new Step (1, 3, moveType.left),
  };

  int curStep = 0;

  public static bool isEnable () {
    return PlayerPrefs.GetInt ("DemoPlayed", 0) == 0;
  }

  public static int getElement (int x, int y) {
    return board[y, x];
  }

  public bool step (GameObject go, moveType mt) {
    if (curStep >= steps.Length) {
      return true;
    }
    Step s = steps[curStep];
    if (s.move != mt) {
      return false;
    }
    if (go == null) {
      return s.x == -1;
    }
    iVector2 indx = GameController.Instance.gameMatrix.GetMatrixIndex (go);
    return indx != null && indx.x == s.x && indx.y == s.y;
  }

  public void nextStep () {
    curStep++;
    if (curStep == steps.Length) {
      PlayerPrefs.SetInt ("DemoPlayed", 1);
    }
  }
}
