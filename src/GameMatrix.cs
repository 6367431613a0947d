/*
 * Holds the square board of Crystal tiles, builds it when the round starts and applies single-tile
 * moves and board shifts. matrix[x,y] is column then row, and y grows downward on screen from the
 * top-left cell. A moved tile merges into a same-type neighbour by adding its count to that
 * neighbour's. If the neighbour cell is empty and the tile's count exceeds 1, the tile steps into
 * it and its count drops by one. typesPresent counts the tiles left of each type; when every type
 * reaches zero, GameController's win path runs. Board shifts are passed to ShiftElements, which
 * receives the same matrix array in onStart.
 */
using UnityEngine;


/// <summary>
/// Integer board coordinates; GetMatrixIndex returns null instead of an instance when a tile is not
/// found.
/// </summary>
public class iVector2 {
		public int x;
		public int y;
		public iVector2 (int x, int y) {
				this.x = x;
				this.y = y;
		}
		public iVector2 () {
				x = 0;
				y = 0;
		}
}

public class GameMatrix : MonoBehaviour {

  public GameObject[] Grystals;
  public GameObject Pos00;
  public int size = 10;
  public int typesCount = 4;
  /// <summary>
  /// Tiles left of each type, indexed by type and sized to typesCount in onStart; a merge lowers
  /// the count by one.
  /// </summary>
  int[] typesPresent;

  /// <summary>
  /// A null cell is empty.
  /// </summary>
  Crystal[,] matrix;

  Vector3 tileFirstPos;

  public void up () {
    shiftElements.up ();
  }

  public void down () {
    shiftElements.down ();
  }

  public void left () {
    shiftElements.left();
  }

  public void right () {
    shiftElements.right();
  }

  /// <summary>
  /// Clears the cell named by the tile's own indx, so indx must already be current; the move
  /// methods set it before any merge.
  /// </summary>
  void deleteTile (Crystal tile) {
    matrix[tile.indx.x, tile.indx.y] = null;
    Destroy(tile.gameObject);
  }

  float crystalSize = 1;

  /// <summary>
  /// Scale is 0.01 under the cell size, leaving a thin gap between neighbours. Every new tile
  /// starts at count 1.
  /// </summary>
  GameObject buildGrystal (int x, int y, int type) {
    GameObject go = (GameObject)Instantiate (Grystals [type], GetCrystalPos (x, y), Grystals [type].transform.rotation);
    go.transform.localScale = new Vector3 (crystalSize - 0.01f, crystalSize - 0.01f, 1);
    go.GetComponent<Crystal>().SetCount(1);
    return go;
  }
  
  int getNewType () {
    return Random.Range(0, typesCount);
  }

  /// <summary>
  /// Example: with crystalSize 0.5, cell (2,3) lies 1.0 right of and 1.5 below the centre of the
  /// top-left cell.
  /// </summary>
  public Vector3 GetCrystalPos (int x, int y) {
    Vector3 ret = tileFirstPos;
    ret.x += x * crystalSize;
    ret.y -= y * crystalSize;
    return ret;
  }

  /// <summary>
  /// Must run before tiles are built, since GetCrystalPos depends on it. Example: a collider 6 wide
  /// with size 6 gives cells of 1. The same size becomes the drag step in InputController, and
  /// tiles sit 0.1 nearer in z than the board.
  /// </summary>
  void CalculateVariables () {
    crystalSize = collider.bounds.size.x / size;
    GameController.Instance.inputController.tileSize = crystalSize;
    tileFirstPos = new Vector3 (transform.position.x - collider.bounds.size.x / 2 + crystalSize / 2, 
                               transform.position.y + collider.bounds.size.y / 2 - crystalSize / 2, transform.position.z - 0.1f);
  }

  /// <summary>
  /// Same scan as GetMatrixIndex, but reports a missing object as (−1,−1).
  /// </summary>
  void FindPos (GameObject go, out int ix, out int iy) {
    int x = 0;
    int y = 0;
    for (y = 0; y < size; y++) {
      for (x = 0; x < size; x++) {
        if (matrix[x, y] != null) {
          if (matrix[x, y].gameObject == go) {
            ix = x;
            iy = y;
            return;
          }
        }
      }
    }

    ix = -1;
    iy = -1;
  }
  ShiftElements shiftElements;

  /// <summary>
  /// Picks the board size and type count: 5×5 with 3 types for the demo or when there is no
  /// SceneController, 6×6 with 4 types for the first fsg.maxGames games, otherwise by level. A
  /// level outside 0–3 keeps the inspector values.
  /// </summary>
  public void onStart () {
    FirstStartGame fsg = new FirstStartGame();
    if (FirstStartDemo.isEnable()) {
      size = 5;
      typesCount = 3;
    } else {
      if (SceneController.Instance == null) {
        size = 5;
        typesCount = 3;
      } else {
        if (SceneController.Instance.playerGameCount < fsg.maxGames) {
          size = 6;
          typesCount = 4;
        } else {
          switch(SceneController.Instance.GameLevel) {
            case 0: 
              size = 6;
              typesCount = 3;
            break;
            case 1:
              size = 7;
              typesCount = 4;
            break;
            case 2:
              size = 8;
              typesCount = 4;
            break;
            case 3:
              size = 9;
              typesCount = 5;
            break;
          }
        }
      }
    }
    
    typesPresent = new int[typesCount];
    for(int i = 0; i< typesCount; i++) {
      typesPresent[i] = 0;
    }
    // Must follow the size choice, because cell size is collider width divided by size.
    CalculateVariables ();

    matrix = new Crystal[size, size];
    for (int y = 0; y < size; y++) {
      for (int x = 0; x < size; x++) {

        int type;
        if (FirstStartDemo.isEnable()) {
          type = FirstStartDemo.getElement(x, y);
        } else {
          if (SceneController.Instance.playerGameCount < fsg.maxGames) {
            type = fsg.getElement(SceneController.Instance.playerGameCount, x, y);
          } else {
            type = getNewType();
          }
        }

        // A layout value of −1 leaves the cell empty and is not counted in typesPresent.
        if (type != -1) {
          typesPresent[type]++;
          matrix [x, y] = buildGrystal (x, y, type).GetComponent<Crystal>();
        }
      }
    }

    // Created only after the matrix is filled, because it is given that array.
    shiftElements = new ShiftElements ();
    shiftElements.init (matrix, size, this);
  }
  
  public iVector2 GetMatrixIndex(GameObject go) {
    iVector2 ret = new iVector2();
    int x = 0;
    int y = 0;
    for (y = 0; y < size; y++) {
      for (x = 0; x < size; x++) {
        if (matrix[x, y] != null) {
          if (matrix[x, y].gameObject == go) {
            ret.x = x;
            ret.y = y;
            return ret;
          }
        }
      }
    }    
    return null;
  }

  /// <summary>
  /// A tile in column 0 cannot move left. Both tiles' indx fields are refreshed from the scan,
  /// since concatTiles, moveTiles and deleteTile read them. A neighbour of a different type blocks
  /// the move, and so does an empty cell when the tile's count is 1.
  /// </summary>
  void moveCrystalLeft (GameObject go, iVector2 indx) {
    if (indx.x == 0) {
        errorMoveTile (go);
      return;
    }        
    Crystal crystal = go.GetComponent<Crystal>();
    if (crystal == null) {
      errorGetCrystal ();
      return;
    }
    crystal.indx = indx;
    if (matrix[indx.x - 1, indx.y] != null) {
      Crystal t = matrix[indx.x - 1, indx.y].GetComponent<Crystal>();
      if (t == null) {
        errorGetCrystal ();
        return;
      }
      t.indx = new iVector2(indx.x-1, indx.y);
      if (t.type == crystal.type) {
        concatTiles (crystal, t);
      }
    } else if (crystal.count > 1) {
      moveTiles (crystal, new iVector2 (indx.x - 1, indx.y));
    }
  }

  /// <summary>
  /// Mirror of the left move; the edge is column size−1.
  /// </summary>
  void moveCrystalRight (GameObject go, iVector2 indx) {
    if (indx.x == (size - 1)) {
        errorMoveTile (go);
      return;
    }        
    Crystal crystal = go.GetComponent<Crystal>();
    if (crystal == null) {
      errorGetCrystal ();
      return;
    }
    crystal.indx = indx;
    if (matrix[indx.x + 1, indx.y] != null) {
      Crystal t = matrix[indx.x + 1, indx.y].GetComponent<Crystal>();
      if (t == null) {
        errorGetCrystal ();
        return;
      }
      t.indx = new iVector2(indx.x+1, indx.y);
      if (t.type == crystal.type) {
        concatTiles (crystal, t);
      }
    } else if (crystal.count > 1) {
        moveTiles (crystal, new iVector2 (indx.x + 1, indx.y));
    }
  }

  /// <summary>
  /// Up is y−1, toward row 0, the top row on screen.
  /// </summary>
  void moveCrystalUp (GameObject go, iVector2 indx) {
    if (indx.y == 0) {
        errorMoveTile (go);
      return;
    }        
    Crystal crystal = go.GetComponent<Crystal>();
    if (crystal == null) {
      errorGetCrystal ();
      return;
    }
    crystal.indx = indx;
    if (matrix[indx.x, indx.y - 1] != null) {
      Crystal t = matrix[indx.x, indx.y - 1].GetComponent<Crystal>();
      if (t == null) {
        errorGetCrystal ();
        return;
      }
      t.indx = new iVector2(indx.x, indx.y - 1);
      if (t.type == crystal.type) {
        concatTiles (crystal, t);
      }
    } else if (crystal.count > 1) {
        moveTiles (crystal, new iVector2 (indx.x, indx.y - 1));
    }
  }

  /// <summary>
  /// Down is y+1; the edge is row size−1.
  /// </summary>
  void moveCrystalDown (GameObject go, iVector2 indx) {
    if (indx.y == (size - 1)) {
        errorMoveTile (go);
      return;
    }        
    Crystal crystal = go.GetComponent<Crystal>();
    if (crystal == null) {
      errorGetCrystal ();
      return;
    }
    crystal.indx = indx;
    if (matrix[indx.x, indx.y + 1] != null) {
      Crystal t = matrix[indx.x, indx.y + 1].GetComponent<Crystal>();
      if (t == null) {
        errorGetCrystal ();
        return;
      }
      t.indx = new iVector2(indx.x, indx.y+1);
      if (t.type == crystal.type) {
        concatTiles (crystal, t);
      }
    } else if (crystal.count > 1 ) {
      moveTiles (crystal, new iVector2 (indx.x, indx.y + 1));
    }
  }

  /// <summary>
  /// Finds the tile by a linear scan of the board; an object not on the board drops the move.
  /// </summary>
  public void moveCrystal (GameObject go, moveType mt) {
    iVector2 matrixIndx = GetMatrixIndex(go);
    if (matrixIndx == null) {
      errorFindTileIndex();
      return;
    }

    switch (mt) {
      case moveType.left:
        moveCrystalLeft (go, matrixIndx);
        break;
      case moveType.right:
        moveCrystalRight (go, matrixIndx);
        break;
      case moveType.up:
        moveCrystalUp (go, matrixIndx);
        break;
      case moveType.down:
        moveCrystalDown (go, matrixIndx);
        break;
    }
  }
  
 
  /// <summary>
  /// A step spends one count. For example, a count-3 tile becomes a count-2 tile in the target
  /// cell, while a count-1 tile cannot step.
  /// </summary>
  void moveTiles (Crystal from, iVector2 indxTo) {
    if (from.count > 1) {
      from.SetCount (from.count - 1);
      from.gameObject.transform.position = GetCrystalPos (indxTo.x, indxTo.y);
      matrix [from.indx.x, from.indx.y] = null;
      matrix [indxTo.x, indxTo.y] = from;

      SoundController.Instance.SoundTileOneOn();
    }
  }

  /// <summary>
  /// Counts are summed into the target, for example 2 and 3 give 5. The type tally tells whether
  /// this merge cleared the type; if so, both tiles are removed and the clear is paid. Otherwise
  /// only the moving tile is removed and the merge is paid.
  /// </summary>
  void concatTiles (Crystal from, Crystal to) {
    to.SetCount (to.count + from.count);
    if (decrementTilesCount (from.type)) {
      deleteTile(to);
      deleteTile(from);
      GameController.Instance.onEndType(from.type, to.count);
      if (allTypesCleared(from.type)) {
        SoundController.Instance.SoundClearTileType ();
        endGame();
      } else {
        SoundController.Instance.SoundClearTileType ();
      }
    } else {
      SoundController.Instance.SoundTileOneOn();
      GameController.Instance.onConcat (to);
      deleteTile(from);
    }
  }

  void endGame () {
    GameController.Instance.onEndGame ();
  }

  /// <summary>
  /// Returns true when the merge leaves one tile of the type. Trace with 3 tiles: the first merge
  /// makes the tally 2 and returns false; the second merge sees 2, sets 0 and returns true.
  /// </summary>
  bool decrementTilesCount (int type) {
    if (typesPresent[type] <= 2) {
        typesPresent[type] = 0;
      return true;
    } else {
        typesPresent[type]--;
    }
    return false;
  }

  /// <summary>
  /// Checks every type, not only the one passed in, so the round ends only when all tallies are
  /// zero.
  /// </summary>
  bool allTypesCleared (int type) {
    for (int t = 0; t < typesCount; t++) {
      if (typesPresent[t] != 0)
        return false;
    }
    return true;
  }

  /// <summary>
  /// These hooks have empty bodies, so each failing case only ends the move early.
  /// </summary>
  void errorGetCrystal () {

  }
  void errorMoveTile (GameObject go) {

  }
  void errorFindTileIndex () {

  }
}
