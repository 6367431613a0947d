/*
 * Reduces touch and mouse readings to one event per frame for GameController.Update. getTouchCount
 * debounces the finger count, so a new count must hold for several frames before TouchCount
 * changes. Drag motion is converted to world units, accumulated in TouchShiftRaw and smoothed by
 * avFilter. Each time the smoothed value passes tileSize on one axis, a direction event is
 * returned and that amount is taken back off. One-finger drags start only on a tile found by
 * raycast, and two-finger drags count only when both touches are over the board. tileSize is set
 * by GameMatrix when the round starts.
 */
using UnityEngine;

public class InputController {
  
  enum TouchState { empty=0, two, one };
  enum TouchShiftState { empty=0, up, down, left, right };
  
  TouchState touchState;
  
  Vector3 TouchPos;
  Vector3 TouchShift;
  Vector3 TouchShiftRaw;
  avFilter inputFilter;

  /// <summary>
  /// Set after any direction event. A two-finger drag then yields nothing more until all fingers
  /// lift, and the release check for one finger is skipped.
  /// </summary>
  bool lockShift = false;
  public InputController() {
    inputFilter = new avFilter (0.8f);
    sense = initTouchSense ();
  }
  

  Vector3 sense;
  /// <summary>
  /// World units per screen pixel, taken from the camera's corner rays; for example, a view 10
  /// units wide on 1000 pixels gives 0.01.
  /// </summary>
  Vector3 initTouchSense () {
    Vector3 senseIn = new Vector3 (0, 0, 0);
    float width = Screen.width;
    float height = Screen.height;
    
    Ray ray00 = Camera.main.ScreenPointToRay(new Vector3(0,0,0));
    Ray ray11 = Camera.main.ScreenPointToRay(new Vector3(width,height,0));  
    Vector3 begin = ray00.GetPoint(-1);
    Vector3 end = ray11.GetPoint(-1);
    
    senseIn.x = (end.x - begin.x)/ width;
    senseIn.y = (end.y - begin.y) / height; 
    Debug.Log("ts.x = " + senseIn.x.ToString());
    Debug.Log("ts.y = " + senseIn.y.ToString());
    return senseIn;
  }

  /// <summary>
  /// The movement since the last reading is scaled and added to the raw sum, and TouchPos then
  /// advances so the next call measures only new motion.
  /// </summary>
  void TouchShiftProc () {
    TouchShiftRaw.x += (Input.mousePosition.x - TouchPos.x)*sense.x;
    TouchShiftRaw.y += (Input.mousePosition.y - TouchPos.y)*sense.y;
    TouchShiftRaw.z += (Input.mousePosition.z - TouchPos.z)*sense.z;
    TouchShift = inputFilter.step(TouchShiftRaw);
    
    TouchPos = Input.mousePosition;
  }

  /// <summary>
  /// Edges count as inside; only x and y are compared against the board collider's bounds.
  /// </summary>
  bool isValidTouch(Vector2 position) {
    Vector3 screenPoint = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, 0));

    Vector2 maxPos = GameController.Instance.gameMatrix.collider.bounds.max;
    Vector2 minPos = GameController.Instance.gameMatrix.collider.bounds.min;
    
    if (screenPoint.x >= minPos.x && screenPoint.x <= maxPos.x
        && screenPoint.y >= minPos.y && screenPoint.y <= maxPos.y) {
        return true;
    }
    return false;
  }
  /// <summary>
  /// A count takes effect on its third consecutive frame. For example, tc0 goes 0→1→2, and on the
  /// next zero-finger frame TouchCount becomes 0. Seeing another count resets the other counters.
  /// Three or more valid fingers match no case and change nothing.
  /// </summary>
  const int thresholdTouch = 2;
  void getTouchCount () {
    tc = Input.touchCount;

    if (tc >= 2) {
      Vector2 firstPos = Input.GetTouch(0).position;
      Vector2 secondPos = Input.GetTouch(1).position;

      if (!isValidTouch(firstPos) || !isValidTouch(secondPos)) {
        // A two-finger gesture with either touch off the board is treated as no fingers.
        tc = 0;
      }
    }

    switch (tc) {
      case 0: 
        if (tc0 < thresholdTouch) {
          tc0++;
        } else {
          TouchCount = 0;
        }
        tc1 = 0;
        tc2 = 0;
      break;
      case 1: 
        if (tc1 < thresholdTouch) {
          tc1++;
        } else {
          TouchCount = 1;
        }
        tc0 = 0;
        tc2 = 0;
      break;
      case 2: 
        if (tc2 < thresholdTouch) {
          tc2++;
        } else {
          TouchCount = 2;
        }
        tc1 = 0;
        tc0 = 0;

      break;
    }
  }
  
  int TouchCount = 0;
  int tc0 = 0;
  int tc1 = 0;
  int tc2 = 0;
  int tc;

  /// <summary>
  /// x is checked first, so a diagonal past the threshold counts as horizontal. The threshold is
  /// taken off the raw sum, for example raw 1.3 with threshold 1 gives right and leaves 0.3.
  /// </summary>
  TouchShiftState ShiftToState (float threshold) {
    TouchShiftState ret = TouchShiftState.empty;
    if (Mathf.Abs(TouchShift.x) >= threshold) {
      if (TouchShift.x > 0) {
        TouchShiftRaw.x -= threshold;
        ret = TouchShiftState.right;
      } else {
        TouchShiftRaw.x += threshold;
        ret = TouchShiftState.left;
      }
    } else if (Mathf.Abs(TouchShift.y) >= threshold) {
      if (TouchShift.y > 0) {
        TouchShiftRaw.y -= threshold;
        ret = TouchShiftState.up;
      } else {
        TouchShiftRaw.y += threshold;
        ret = TouchShiftState.down;
      }
    }
    return ret;
  }
  
  public float tileSize = 1;
  /// <summary>
  /// After one shift, lockShift blocks further shifts until release.
  /// </summary>
  TouchStateReturn twoTouchProc () {
    if (!lockShift) {
      TouchShiftProc ();    
      switch (ShiftToState (tileSize)) {
      case TouchShiftState.up:
        lockShift = true;
        return TouchStateReturn.twoUp;
      case TouchShiftState.down:
        lockShift = true;
        return TouchStateReturn.twoDown;
      case TouchShiftState.left:
        lockShift = true;
        return TouchStateReturn.twoLeft;
      case TouchShiftState.right:
        lockShift = true;
        return TouchStateReturn.twoRight;
      }        
    }
    return TouchStateReturn.empty;
  }


  /// <summary>
  /// Ignores lockShift, so each further tile width of one-finger drag yields another step.
  /// </summary>
  TouchStateReturn oneTouchProc () {
      TouchShiftProc ();
      switch (ShiftToState (tileSize)) {
      case TouchShiftState.up:
        lockShift = true;
        return TouchStateReturn.oneUp;
      case TouchShiftState.down:
        lockShift = true;
        return TouchStateReturn.oneDown;
      case TouchShiftState.left:
        lockShift = true;
        return TouchStateReturn.oneLeft;
      case TouchShiftState.right:
        lockShift = true;
        return TouchStateReturn.oneRight;
      }        
    return TouchStateReturn.empty;
  }

  /// <summary>
  /// Only a first hit tagged "Tile" counts; anything else returns null.
  /// </summary>
  GameObject findTile() {
    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit;
    if (Physics.Raycast (ray, out hit)) { 
      GameObject goTile = hit.transform.gameObject;
      if (goTile != null) {
        if (goTile.CompareTag ("Tile")) {
          return goTile;
        }
      }
    }
    return null;    
  }

  bool updateActiveTile = false;
  /// <summary>
  /// Runs after GameController applies the move, picking the tile now under the pointer.
  /// </summary>
  public void postUpdate () {
    if (updateActiveTile) {
      updateActiveTile = false;
      GameObject goTile = findTile ();
      if (goTile != null) {
        GameController.Instance.setActiveTile (goTile);
      }
    }
  }

  public void onTileTouch() {

  }

  /// <summary>
  /// When one finger lifts after a drag that yielded no step, half a tile of movement still makes
  /// one final step. Otherwise oneStop is returned.
  /// </summary>
  public TouchStateReturn tickProc() {
    getTouchCount ();
    if (TouchCount == 0) {   
      updateActiveTile = false;
      if (touchState == TouchState.one) {
        if (!lockShift) {
          switch (ShiftToState (tileSize/2)) {
          case TouchShiftState.up:
            lockShift = true;
            return TouchStateReturn.oneUp;
          case TouchShiftState.down:
            lockShift = true;
            return TouchStateReturn.oneDown;
          case TouchShiftState.left:
            lockShift = true;
            return TouchStateReturn.oneLeft;
          case TouchShiftState.right:
            lockShift = true;
            return TouchStateReturn.oneRight;
          }        
        }
        touchState = TouchState.empty;
        lockShift = false;
        return TouchStateReturn.oneStop;
      }else {
        lockShift = false;
      }
      if (touchState == TouchState.two) {
        touchState = TouchState.empty;
      return TouchStateReturn.twoStop;
      }
    }
    
    // After a two-finger shift, touchState is reset, so the next frame returns twoStart again.
    // lockShift stays set, though, so no further shift fires until the fingers lift.
    if (TouchCount == 2) {
      if (touchState != TouchState.two) {
        touchState = TouchState.two;
        TouchPos = Input.mousePosition;
        TouchShiftRaw = new Vector3(0, 0, 0);
        inputFilter.reset();
        return TouchStateReturn.twoStart;
      } else {
        TouchStateReturn ret = twoTouchProc();
        if (ret != TouchStateReturn.empty) {
          touchState = TouchState.empty;
        }
        return ret;
      }
    }
    // A single touch that does not land on a tile stays in the empty state and retries the raycast
    // on the next frame.
    if (TouchCount == 1) {
      if (touchState != TouchState.one) {
        GameObject goTile = findTile ();
        if (goTile != null) {
          GameController.Instance.setActiveTile (goTile);
          touchState = TouchState.one;
          TouchPos = Input.mousePosition;
          TouchShiftRaw = new Vector3 (0, 0, 0);
          inputFilter.reset ();
          return TouchStateReturn.oneStart;
        }
      } else {
        TouchStateReturn ret = oneTouchProc ();
        if (ret != TouchStateReturn.empty) {
          updateActiveTile = true;
        }
        return ret;
      }
    }
    return TouchStateReturn.empty;
  }

}
