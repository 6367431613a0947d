/*
 * Runs one round of the game. Each frame it turns the gesture event from InputController into
 * either a single-tile move or a whole-board shift on GameMatrix. It adds merge and clear rewards
 * to TimeClock and drives the pause, start, game-over and win windows. inPause is the shared gate:
 * Start sets it, the start and continue buttons clear it, and pause, game over and the win path
 * set it again. While a tutorial demo object exists, every move is checked against it first.
 */
using UnityEngine;
using System.Collections;
public class GameController : MonoBehaviour {

  /// <summary>
  /// Assigned in Start, so Instance is null until this component's Start has run.
  /// </summary>
  private static GameController instance;
  public GameMatrix gameMatrix;
  public TimeClock timeClock;
  /// <summary>
  /// Start overwrites this with true, so input stays blocked until the start button clears it.
  /// </summary>
  private bool inPause = false;
  public GameObject buttonPause;
  public PauseLock pauseLock;
  public EndGameWindow endGameWindow;
  public GameOverWindow gameOverWindow; 
  public TouchArrow touchArrow;
  public TextMesh HighScoreMsg;
  public Timer gameTimer;

  public GameObject scoreText;
  public GameObject comboText;

  public InputController inputController;

  public GameObject firstStartDemoPrefab;
  /// <summary>
  /// Non-null only after a start press made while FirstStartDemo.isEnable() was true; it then gates
  /// every move.
  /// </summary>
  private FirstStartDemo firstStartDemo;

  public GameController () {    
  }

  public static GameController Instance {
    get { return instance; }
  }

  /// <summary>
  /// A move that matches the demo's expected step advances the demo and goes through. Any other
  /// move is dropped, so the board cannot leave the scripted sequence.
  /// </summary>
  public void moveCrystal (GameObject go, moveType mt) {
    if (firstStartDemo != null) {
      if (firstStartDemo.step(go, mt)) {
        firstStartDemo.nextStep();
      } else {
        return;
      }
    }

    gameMatrix.moveCrystal (go, mt);
  }

  /// <summary>
  /// Uses the same demo gate with a null object, since a board shift has no tile. The sound plays
  /// before the switch, so it plays even for a value outside the four cases. Each shift also lowers
  /// the combo.
  /// </summary>
  private void shiftPlayField (moveType type) {
    if (firstStartDemo != null) {
      if (firstStartDemo.step(null, type)) {
        firstStartDemo.nextStep();
      } else {
        return;
      }
    }

    SoundController.Instance.SoundTilesShift ();
    switch (type) {
      case moveType.up:
        gameMatrix.up ();
        timeClock.decCombo ();
        break;

      case moveType.down:
        gameMatrix.down ();
        timeClock.decCombo ();
        break;

      case moveType.left:
        gameMatrix.left ();
        timeClock.decCombo ();
        break;

      case moveType.right:
        gameMatrix.right ();
        timeClock.decCombo ();
        break;
    }
  }

  public void onGameOver () {
    buttonPause.SetActive (false);
    // In Update, inPause blocks the Escape shortcut and touch input.
    inPause = true;
    gameOverWindow.open ();
  }

  public void onEndGame () {
    StartCoroutine (WaitedEndGame ());
  }
  
  /// <summary>
  /// During the 1.1 second wait inPause is still false and the timer still runs, so moves are
  /// accepted until the tally starts.
  /// </summary>
  IEnumerator WaitedEndGame() {
    yield return new WaitForSeconds(1.1f);
    bool showHighScore = false;
    int score = timeClock.GetScore ();
    inPause = true;
    SoundController.Instance.SoundGameWin ();

    gameTimer.StopTimer ();

    // The bar's start value is read before newPlayerRate changes playerRateProgress and its target
    // after, so the bar animates from the old progress to the new.
    endGameWindow.RateBar.curProgressValue = SceneController.Instance.playerRateProgress;
    SceneController.Instance.newPlayerRate(SceneController.Instance.playerRate+score);
    endGameWindow.RateBar.progressValue = SceneController.Instance.playerRateProgress;

    SceneController.Instance.calcLevelActive();

    // Strict comparison: a score equal to the stored best is not shown as a new high score.
    if (SceneController.Instance.getLevelHighScore() < score) {
      showHighScore = true;
      SceneController.Instance.setLevelHighScore(score);
    }

    SceneController.Instance.playerGameCount++;
    // Saved after the game count increment, so the stored parameters include this game.
    SceneController.Instance.WriteStartParameters();

    endGameWindow.open (timeClock.curTime, showHighScore);
    buttonPause.SetActive (false);
  }

  public void onButton (ButtonType type) {
    switch (type) {
      case ButtonType.fail:
        gameMatrix.down ();
        break;
        
      case ButtonType.left:
        gameMatrix.left ();
        break;
        
      case ButtonType.right:
        gameMatrix.right ();
        break;
        
      case ButtonType.up:
        gameMatrix.up ();
        break;

      // Continue undoes each step of the pause case: the timer, the flag, the lock and the pause
      // button.
      case ButtonType.cont:
        gameTimer.StartTimer ();
        inPause = false;
        pauseLock.open ();
        buttonPause.SetActive (true);
        break;
      case ButtonType.start:
        inPause = false;
        gameMatrix.onStart ();

        gameTimer.StartTimer ();
        buttonPause.SetActive (true);
        pauseLock.open ();
        // Checked on each start press. The demo is created only when enabled, and from then on
        // moveCrystal and shiftPlayField consult it.
        if (FirstStartDemo.isEnable()) {
          firstStartDemo = ((GameObject)Instantiate(firstStartDemoPrefab)).GetComponent<FirstStartDemo>();
        }
        break;
      case ButtonType.pause:
         gameTimer.StopTimer ();
        inPause = true;
        pauseLock.close ();
        buttonPause.SetActive (false);

        break;
      // Restart and next both reload the game scene, so Start runs again with fresh state.
      case ButtonType.restart:
      Application.LoadLevel("GameScene");
        break;

      case ButtonType.next:
      Application.LoadLevel("GameScene");
        break;

      case ButtonType.exit:
      Application.LoadLevel ("SceneLevel");
        break;
    }
  }


  public void setActiveTile (GameObject goTile) {
    activeTile = goTile;
  }
  /// <summary>
  /// Sets the tile only when none is active, unlike setActiveTile, which always overwrites.
  /// </summary>
  public void onTile (GameObject goTile) { 
    if(activeTile == null) {
      activeTile = goTile;
    }
  }

  /// <summary>
  /// A merged tile of count n adds n−1 points. For example, merging counts 1 and 2 gives 3 and adds
  /// 2, while a count of 1 adds nothing.
  /// </summary>
  public void onConcat(Crystal tile) {
    if(tile.count>1) { 
      timeClock.AddScore(tile.count-1);
    }
  }
  /// <summary>
  /// Clearing a type pays twice the final merged count, for example 10 for a count of 5; the type
  /// argument does not affect the score.
  /// </summary>
  public void onEndType(int type,int count) {
    timeClock.AddScore(2*count);
  }

  /// <summary>
  /// Round length in seconds by level. Without a SceneController the round lasts 5 seconds, and a
  /// level outside 0–3 leaves time at 0.
  /// </summary>
  void initTimer () {
    float time = 0;
    if (SceneController.Instance == null) {
      time = 5;
    } else {
      switch (SceneController.Instance.GameLevel) {
        case 0:
          time = 300;
          break;
        case 1:
          time = 180;
          break;
        case 2:
          time = 160;
          break;
        case 3:
          time = 160;
          break;
      }
    }
    gameTimer.SetTime (time);
  }

  void Start () {
    instance = this;
    inPause = true;
    initTimer ();

    int curScore = SceneController.Instance.getLevelHighScore ();
    if (curScore == 0) {
      // A stored best of zero is shown as an empty label rather than "0".
      HighScoreMsg.text = string.Empty;
    } else {
      HighScoreMsg.text = curScore.ToString();
    }

    inputController = new InputController ();
  }

  void resetActiveTile() {
    activeTile = null;
  }

  GameObject activeTile;

  Vector3 mousePoint;
  Vector3 mouseShift;
  float mouseSens = 0.0256f;
  float mouseShiftThreshold = 0.8f;

  /// <summary>
  /// Escape pauses only a running round. One-finger events move the active tile, two-finger events
  /// shift the whole board, and stop or start events clear the active tile.
  /// </summary>
  void Update () {
    try {
      if (!inPause) {
        if (Input.GetKeyDown(KeyCode.Escape)) {
          onButton(ButtonType.pause);
        }
      }
      // Touches reach the board only while the round runs.
      if (inPause) {
        return;
      }
      switch (inputController.tickProc()) {
      case TouchStateReturn.oneDown:
        moveCrystal (activeTile, moveType.down);
        break;
      case TouchStateReturn.oneUp:
        moveCrystal (activeTile, moveType.up);
        break;
      case TouchStateReturn.oneLeft:
        moveCrystal (activeTile, moveType.left);
        break;
      case TouchStateReturn.oneRight:
        moveCrystal (activeTile, moveType.right);
        break;
      case TouchStateReturn.twoUp:
        shiftPlayField (moveType.up);
        break;
      case TouchStateReturn.twoDown:
        shiftPlayField (moveType.down);
        break;
      case TouchStateReturn.twoLeft:
        shiftPlayField (moveType.left);
        break;
      case TouchStateReturn.twoRight:
        shiftPlayField (moveType.right);
        break;
      case TouchStateReturn.oneStop:
        resetActiveTile();
        break;
      case TouchStateReturn.twoStart:
        resetActiveTile();
        break;
      case TouchStateReturn.twoStop:
        resetActiveTile();
        break;
      }
      // After a one-finger move, this may re-pick the active tile under the pointer, so a
      // continued drag acts on whatever tile is now there.
      inputController.postUpdate();
    } catch (System.Exception e) {
      // Logged and swallowed, so one failing frame does not stop later ones; postUpdate is skipped
      // for that frame.
      Debug.Log(e);
    }
  }
  
}
