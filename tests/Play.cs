using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the game through the example host, as a player's fingers would.</summary>
static class Play {
  public static readonly string[] Game0 = { "0 0 1 1 2 2", "3 3 0 0 1 1", "2 2 3 3 0 0", "1 1 2 2 3 3", "0 0 1 1 2 2", "3 3 0 0 1 1" };
  public static readonly string[] Demo = { "0 0 . . .", "1 . . . .", ". . . . .", ". . . . 1", "2 . . . 2" };
  public static string prefs;

  /// <summary>A new start of the game on preferences holding these lines, in the default language.</summary>
  public static void Start (params string[] lines) {
    CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
    prefs = Path.GetTempFileName ();
    File.WriteAllLines (prefs, lines);
    Host.Start (prefs);
  }

  /// <summary>Runs the commands and returns the last screen.</summary>
  public static string Do (params string[] commands) {
    string screen = Host.ScreenText ();
    foreach (string c in commands) {
      screen = Host.Run (c);
    }
    return screen;
  }

  /// <summary>The board's rows on a screen, cells split by one space.</summary>
  public static string[] Rows (string screen) {
    return screen.Split ('\n').Where (l => l.Length > 0 && (char.IsDigit (l[0]) || l[0] == '.'))
                 .Select (l => string.Join (" ", l.Split (' ', System.StringSplitOptions.RemoveEmptyEntries))).ToArray ();
  }

  public static string Saved () {
    return File.ReadAllText (prefs);
  }

  /// <summary>The demo's four steps, after which only type 2 is left, in row 4.</summary>
  public static string PlayDemo () {
    return Do ("drag 1 0 left", "swipe down", "swipe left", "drag 1 3 left");
  }

  /// <summary>Runs count frames of one second each; returns how many left the renderer's offset at zero.</summary>
  public static int StillFrames (Renderer look, int count) {
    int still = 0;
    for (int i = 0; i < count; i++) {
      Engine.Frame (1);
      if (look.material.mainTextureOffset.x == 0 && look.material.mainTextureOffset.y == 0) {
        still++;
      }
    }
    return still;
  }
}
