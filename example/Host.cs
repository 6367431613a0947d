// The example host's part of Unity: it runs the player loop, turns typed commands into frames of
// touches as a player's fingers would, and prints what the screen shows.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Host {
  public const float FrameTime = 1 / 30f;

  /// <summary>Starts the game anew on the preferences in prefsPath: the level menu first.</summary>
  public static void Start (string prefsPath) {
    Engine.Reset ();
    Debug.log.Clear ();
    PlayerPrefs.Open (prefsPath);
    Engine.sceneBuilder = Scenes.Build;
    Scenes.Build ("SceneLevel");
    Frames (2);
  }

  /// <summary>Runs count frames with the fingers held at the given screen points.</summary>
  public static void Frames (int count, params Vector2[] touches) {
    for (int i = 0; i < count && !Engine.quitRequested; i++) {
      Input.SetTouches (touches);
      Engine.Frame (FrameTime);
    }
  }

  public static T Find<T> () where T : class {
    foreach (GameObject go in Engine.ActiveObjects ()) {
      T c = go.GetComponent<T> ();
      if (c != null) {
        return c;
      }
    }
    return null;
  }

  public static Vector2 ToScreen (Vector3 world) {
    return Camera.main.WorldToScreenPoint (world);
  }

  static Vector2 Direction (string dir) {
    switch (dir) {
      case "left": return new Vector2 (-1, 0);
      case "right": return new Vector2 (1, 0);
      case "up": return new Vector2 (0, 1);
      case "down": return new Vector2 (0, -1);
      default: throw new System.ArgumentException ("no direction " + dir);
    }
  }

  /// <summary>A touch down and up on the visible object of that name that takes taps.</summary>
  public static bool Tap (string name) {
    foreach (GameObject go in Engine.ActiveObjects ()) {
      if (go.name == name && go.GetComponent<Collider> () != null) {
        Frames (1, ToScreen (go.transform.position));
        Frames (10);
        return true;
      }
    }
    return false;
  }

  /// <summary>Fingers put down, moved by step (in pixels) over several frames, held there, then lifted.</summary>
  static void Move (Vector2[] fingers, Vector2 step) {
    Frames (4, fingers);
    for (int i = 1; i <= 8; i++) {
      Frames (1, System.Array.ConvertAll (fingers, f => new Vector2 (f.x + step.x * i / 8, f.y + step.y * i / 8)));
    }
    Frames (8, System.Array.ConvertAll (fingers, f => new Vector2 (f.x + step.x, f.y + step.y)));
    Frames (12);
  }

  public static float CellPixels (GameMatrix board) {
    return board.collider.bounds.size.x / board.size * Screen.height / (2 * Camera.main.orthographicSize);
  }

  /// <summary>One finger on the tile at the board cell, moved the given number of cells in dir.</summary>
  public static void Drag (int col, int row, string dir, float cells = 1.2f) {
    GameMatrix board = Find<GameMatrix> ();
    Vector2 d = Direction (dir);
    float length = CellPixels (board) * cells;
    Move (new Vector2[] { ToScreen (board.GetCrystalPos (col, row)) }, new Vector2 (d.x * length, d.y * length));
  }

  /// <summary>Two fingers on the middle of the board, moved a little over one cell in dir.</summary>
  public static void Swipe (string dir) {
    GameMatrix board = Find<GameMatrix> ();
    Vector2 centre = ToScreen (board.transform.position), d = Direction (dir);
    float cell = CellPixels (board);
    Move (new Vector2[] { new Vector2 (centre.x - cell / 2, centre.y), new Vector2 (centre.x + cell / 2, centre.y) },
          new Vector2 (d.x * cell * 1.2f, d.y * cell * 1.2f));
  }

  public static void Wait (float seconds) {
    Frames ((int)System.Math.Round (seconds / FrameTime));
  }

  public static void Escape () {
    Input.PressKey (KeyCode.Escape);
    Frames (1);
    Frames (10);
  }

  /// <summary>Runs one typed command and returns the screen after it, with what was logged meanwhile.</summary>
  public static string Run (string line) {
    string[] w = line.Trim ().Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
    string error = null;
    try {
      switch (w.Length == 0 ? "" : w[0]) {
        case "tap":
          if (!Tap (w[1])) {
            error = "nothing visible to tap is named " + w[1];
          }
          break;
        case "drag" when Find<GameMatrix> () == null:
        case "swipe" when Find<GameMatrix> () == null:
          error = "there is no board on the screen";
          break;
        case "drag":
          Drag (int.Parse (w[1]), int.Parse (w[2]), w[3]);
          break;
        case "swipe":
          Swipe (w[1]);
          break;
        case "escape":
          Escape ();
          break;
        case "wait":
          Wait (float.Parse (w[1], System.Globalization.CultureInfo.InvariantCulture));
          break;
        default:
          error = "unknown command: " + line;
          break;
      }
    } catch (System.Exception e) when (e is System.IndexOutOfRangeException || e is System.FormatException || e is System.ArgumentException) {
      error = "cannot read: " + line;
    }
    return error != null ? error + "\n" : ScreenText ();
  }

  /// <summary>
  /// What the screen shows: the log since the last screen, each visible object with a text, the other
  /// visible buttons and icons by name, and the board, a cell giving the tile's type and count.
  /// </summary>
  public static string ScreenText () {
    var s = new StringBuilder ();
    foreach (string message in Debug.log) {
      s.AppendLine ("log: " + message);
    }
    Debug.log.Clear ();
    var tiles = new List<Crystal> ();
    foreach (GameObject go in Engine.ActiveObjects ()) {
      TextMesh text = go.GetComponent<TextMesh> ();
      Renderer look = go.GetComponent<Renderer> ();
      ProgressBar bar = go.GetComponent<ProgressBar> ();
      if (go.CompareTag ("Tile")) {
        tiles.Add (go.GetComponent<Crystal> ());
      } else if (text != null) {
        s.AppendLine (go.name + ": " + text.text + (text.color.g < 1 ? " (in warning colour)" : ""));
      } else if (look != null || go.GetComponent<Collider> () != null) {
        s.Append (go.name);
        if (bar != null) {
          s.Append (" " + (int)System.Math.Round (bar.curProgressValue * 100) + "%");
        }
        if (look != null && (look.material.mainTextureOffset.x != 0 || look.material.mainTextureOffset.y != 0)) {
          s.Append (string.Format (System.Globalization.CultureInfo.InvariantCulture, " offset {0:0.00},{1:0.00}", look.material.mainTextureOffset.x, look.material.mainTextureOffset.y));
        }
        s.AppendLine ();
      }
    }
    if (tiles.Count > 0) {
      GameMatrix board = Find<GameMatrix> ();
      var cells = new string[board.size, board.size];
      foreach (Crystal tile in tiles) {
        iVector2 i = board.GetMatrixIndex (tile.gameObject);
        cells[i.x, i.y] = tile.type + (tile.count > 1 ? "x" + tile.count : "");
      }
      for (int y = 0; y < board.size; y++) {
        for (int x = 0; x < board.size; x++) {
          s.Append ((cells[x, y] ?? ".").PadRight (4));
        }
        s.AppendLine ();
      }
    }
    return s.ToString ();
  }
}
