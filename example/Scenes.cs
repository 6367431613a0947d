// The example host's part of Unity: it builds the game's two scenes in code, with every field the
// scripts need wired as the Unity editor would. Fonts, clips and materials are blank placeholders.
using UnityEngine;

/// <summary>
/// Builds the example's scenes in code, so each object and field the game scripts read has to be
/// created and wired here.
/// </summary>
public static class Scenes {
  /// <summary>
  /// The curve rises from 0 to 0.2 at its middle and falls back to 0 at its end;
  /// SceneLevel.curveMove and Background.curveMove share this one instance.
  /// </summary>
  static readonly AnimationCurve drift = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.5f, 0.2f), new Keyframe (1, 0));
  /// <summary>
  /// Text assigns fontEng to every text, and both localization components are handed all three
  /// fonts.
  /// </summary>
  static readonly Font fontEng = new Font { name = "font_eng" }, fontRus = new Font { name = "font_rus" }, fontFre = new Font { name = "font_fre" };

  /// <summary>
  /// Any name other than "SceneLevel" builds the game scene; Host.Start sets Engine.sceneBuilder to
  /// this method, so each level load the engine runs ends up here.
  /// </summary>
  public static void Build (string name) {
    if (name == "SceneLevel") {
      BuildLevels ();
    } else {
      BuildGame ();
    }
  }

  /// <summary>
  /// Parenting comes after positioning, and this engine does not move children with their parent,
  /// so x, y and z are world coordinates; w and h become the x and y scale.
  /// </summary>
  static GameObject Make (string name, GameObject parent, float x, float y, float z = 0, float w = 1, float h = 1) {
    var go = new GameObject (name);
    go.transform.position = new Vector3 (x, y, z);
    go.transform.localScale = new Vector3 (w, h, 1);
    if (parent != null) {
      go.transform.parent = parent.transform;
    }
    return go;
  }

  /// <summary>
  /// The MeshRenderer is what makes Host.ScreenText list an object by name when it has no text.
  /// </summary>
  static GameObject Icon (string name, GameObject parent, float x, float y, float z = 0, float w = 1, float h = 1) {
    GameObject go = Make (name, parent, x, y, z, w, h);
    go.AddComponent<MeshRenderer> ();
    return go;
  }

  /// <summary>
  /// A text is also an icon, so it carries a renderer; ScreenText checks for a TextMesh first and
  /// prints the text rather than the name.
  /// </summary>
  static TextMesh Text (string name, GameObject parent, float x, float y, float z = 0, float w = 1, float h = 1) {
    TextMesh text = Icon (name, parent, x, y, z, w, h).AddComponent<TextMesh> ();
    text.font = fontEng;
    return text;
  }

  // Window buttons stand at z -2, in front of their window's cover at -1 and of the board at 0, and
  // below the board's middle, where a swipe starts.
  static TextMesh Button (ButtonType type, GameObject parent, float x, float y, float z = -2, float w = 4, float h = 1) {
    // The object takes its enum value's name, which is what a typed "tap" command matches; the
    // collider makes it tappable, and GameButton hands the type to the game controller.
    TextMesh text = Text (type.ToString (), parent, x, y, z, w, h);
    text.gameObject.AddComponent<BoxCollider> ();
    text.gameObject.AddComponent<GameButton> ().type = type;
    return text;
  }

  /// <summary>
  /// Each window cover has the 7.2 by 12.8 size of the background, with a collider, and stands at z
  /// -1, in front of the board.
  /// </summary>
  static GameObject Cover (string name) {
    GameObject go = Make (name, null, 0, 0, -1, 7.2f, 12.8f);
    go.AddComponent<BoxCollider> ();
    return go;
  }

  static void MakeCamera () {
    // With an orthographic size of 6.4, half the 12.8-unit background height fills the screen
    // height; Host.CellPixels divides by twice this value to turn world units into pixels.
    Make ("camera", null, 0, 0, -10).AddComponent<Camera> ().orthographicSize = 6.4f;
  }

  static void BuildLevels () {
    MakeCamera ();
    // This scene alone creates a SceneController; its Awake keeps it across loads and destroys any
    // later copy made when the menu is built again.
    Make ("sceneController", null, 0, 0).AddComponent<SceneController> ();
    GameObject back = Icon ("background", null, 0, 0, 1, 7.2f, 12.8f);
    SceneLevel scene = back.AddComponent<SceneLevel> ();
    scene.curveMove = drift;
    // The toggle holds the collider, and both icons sit as its children at the same point;
    // Sound.SetState shows exactly one of them.
    GameObject toggle = Make ("sound", null, 2.5f, 5.5f, -1);
    toggle.AddComponent<BoxCollider> ();
    scene.sound = toggle.AddComponent<Sound> ();
    scene.sound.iconOn = Icon ("soundOn", toggle, 2.5f, 5.5f, -1);
    scene.sound.iconOff = Icon ("soundOff", toggle, 2.5f, 5.5f, -1);
    var texts = new TextMesh[4];
    for (int i = 0; i < 4; i++) {
      // The four levels stack at y 3, 1, -1 and -3; each LevelButton's index is compared with
      // SceneController.calcLevelActive.
      texts[i] = Text ("level" + i, null, 0, 3 - 2 * i, -1, 4, 1);
      texts[i].gameObject.AddComponent<BoxCollider> ();
      texts[i].gameObject.AddComponent<LevelButton> ().level = i;
    }
    LocalizationLevels loc = Make ("localization", null, 0, 0).AddComponent<LocalizationLevels> ();
    loc.beginner = texts[0];
    loc.medium = texts[1];
    loc.hard = texts[2];
    loc.extreme = texts[3];
    loc.font_eng = fontEng;
    loc.font_rus = fontRus;
    loc.font_fre = fontFre;
  }

  /// <summary>
  /// No SceneController is made here: SoundController.play and the level lookups depend on the one
  /// kept from the level scene, so the menu has to be built first, as Host.Start does.
  /// </summary>
  static void BuildGame () {
    MakeCamera ();
    GameObject sound = Make ("soundController", null, 0, 0);
    // The AudioSource is added before SoundController, whose play fetches it with GetComponent.
    sound.AddComponent<AudioSource> ();
    SoundController sc = sound.AddComponent<SoundController> ();
    sc.TilesShift = new AudioClip { name = "TilesShift" };
    sc.GameWin = new AudioClip { name = "GameWin" };
    sc.TileOneOn = new AudioClip { name = "TileOneOn" };
    sc.ClearTileType = new AudioClip { name = "ClearTileType" };
    Icon ("background", null, 0, 0, 1, 7.2f, 12.8f).AddComponent<Background> ().curveMove = drift;

    LocalizationGame loc = Make ("localization", null, 0, 0).AddComponent<LocalizationGame> ();
    loc.font_eng = fontEng;
    loc.font_rus = fontRus;
    loc.font_fre = fontFre;
    // The three labels sit at y 5.8, above their values at y 5.2, at x -2.5, 0 and 2.5.
    loc.HighScore = Text ("highScoreLabel", null, -2.5f, 5.8f);
    loc.TimeText = Text ("timeLabel", null, 0, 5.8f);
    loc.Score = Text ("scoreLabel", null, 2.5f, 5.8f);

    GameController gc = Make ("gameController", null, 0, 0).AddComponent<GameController> ();
    gc.HighScoreMsg = Text ("highScore", null, -2.5f, 5.2f);
    gc.gameTimer = Text ("timer", null, 0, 5.2f).gameObject.AddComponent<Timer> ();
    // Timer has to get the TextMesh of its own object explicitly; nothing else fills that field.
    gc.gameTimer.text = gc.gameTimer.GetComponent<TextMesh> ();
    gc.gameTimer.WarningCurve = new AnimationCurve (new Keyframe (0, 1), new Keyframe (0.5f, 1.3f), new Keyframe (1, 1));
    // Red has a green component of 0, which is why Host.ScreenText reports the timer as shown in
    // warning colour.
    gc.gameTimer.WarningColor = Color.red;
    gc.timeClock = Make ("timeClock", null, 0, 0).AddComponent<TimeClock> ();
    gc.timeClock.scoreText = Text ("score", null, 2.5f, 5.2f);
    gc.timeClock.comboText = Text ("combo", null, 2.5f, 4.6f);
    gc.touchArrow = Make ("touchArrow", null, 0, 0).AddComponent<TouchArrow> ();

    // The board is 6 units square, and Host.CellPixels divides its collider width by the board
    // size to get the size of one cell.
    GameObject board = Icon ("board", null, 0, 0, 0, 6, 6);
    board.AddComponent<BoxCollider> ();
    gc.gameMatrix = board.AddComponent<GameMatrix> ();
    // Prefabs wait under an inactive holder: no Start, no Update, no hits until copied.
    GameObject prefabs = Make ("prefabs", null, 0, 0);
    // Instantiate clones the prefab as a root with no parent, so the copy is active even though
    // its source is not.
    prefabs.SetActive (false);
    gc.gameMatrix.Grystals = new GameObject[5];
    for (int i = 0; i < 5; i++) {
      GameObject tile = Text ("tile" + i, prefabs, 0, 0).gameObject;
      // The "Tile" tag is how Host.ScreenText recognises tiles and draws them on the grid instead
      // of listing them.
      tile.tag = "Tile";
      tile.AddComponent<BoxCollider> ();
      tile.AddComponent<Crystal> ().type = i;
      gc.gameMatrix.Grystals[i] = tile;
    }
    gc.firstStartDemoPrefab = Make ("firstStartDemo", prefabs, 0, 0);
    gc.firstStartDemoPrefab.AddComponent<FirstStartDemo> ();

    // The HUD buttons stand at z -0.5, behind the window covers.
    ButtonType[] hud = { ButtonType.left, ButtonType.up, ButtonType.pause, ButtonType.fail, ButtonType.right };
    for (int i = 0; i < hud.Length; i++) {
      // The five HUD icons sit 1.5 units apart, from x -3 to x 3, at y -4.6.
      GameObject icon = Icon (hud[i].ToString (), null, 1.5f * i - 3, -4.6f, -0.5f, 1.2f, 1);
      icon.AddComponent<BoxCollider> ();
      icon.AddComponent<GameButton> ().type = hud[i];
      if (hud[i] == ButtonType.pause) {
        gc.buttonPause = icon;
        // The pause icon starts hidden, and TimeClock only counts time while it is showing.
        icon.SetActive (false);
      }
    }

    GameObject cover = Cover ("pauseLock");
    gc.pauseLock = cover.AddComponent<PauseLock> ();
    // The pause lock's cover starts active, carrying the start button; PauseLock.Start hides the
    // pause window.
    loc.TabToStart = Button (ButtonType.start, cover, 0, -1.5f, -2, 6, 1);
    gc.pauseLock.startButton = loc.TabToStart.gameObject;
    gc.pauseLock.pauseWindow = Make ("pauseWindow", cover, 0, 0);
    loc.ContinueWind = Button (ButtonType.cont, gc.pauseLock.pauseWindow, 0, -1);
    loc.RestartWind = Button (ButtonType.restart, gc.pauseLock.pauseWindow, 0, -2.2f);
    loc.ExitWind = Button (ButtonType.exit, gc.pauseLock.pauseWindow, 0, -3.4f);

    cover = Cover ("endGameWindow");
    gc.endGameWindow = cover.AddComponent<EndGameWindow> ();
    loc.WellDane = Text ("wellDone", cover, 0, 3, -2);
    gc.endGameWindow.timeText = Text ("time", cover, 0, 2, -2);
    // The bar starts at width 0 because ProgressBar sets the x scale to its shown value each
    // frame.
    gc.endGameWindow.RateBar = Icon ("rateBar", cover, 0, 1, -2, 0, 0.3f).AddComponent<ProgressBar> ();
    gc.endGameWindow.newHighScore = Icon ("newHighScore", cover, 0, 0, -2);
    loc.egNext = Button (ButtonType.next, cover, 0, -1);
    loc.egExit = Button (ButtonType.exit, cover, 0, -2.2f);
    // The end window stays inactive, and so has no Start and takes no taps, until
    // EndGameWindow.open makes it active.
    cover.SetActive (false);

    cover = Cover ("gameOverWindow");
    gc.gameOverWindow = cover.AddComponent<GameOverWindow> ();
    loc.OutOfTime = Text ("outOfTime", cover, 0, 2, -2);
    loc.Restart = Button (ButtonType.restart, cover, 0, -1);
    loc.Exit = Button (ButtonType.exit, cover, 0, -2.2f);
    cover.SetActive (false);
  }
}
