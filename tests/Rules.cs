/*
 * Checks the rules the jobs rest on, mostly by playing from a fresh preferences file and comparing
 * board rows or screen text. It covers how tiles move, shift and score, which board and time later
 * games get, and how the rate opens levels and is saved. It also covers how touches become drags,
 * how the input filter smooths, and how the language is chosen. Some tests call the game's classes
 * directly instead of going through the screen.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules the jobs rest on.</summary>
public class Rules {
  [Fact]
  public void MovesStopAtTheEdgeAndASingleTileDoesNotStepIntoAnEmptyCell () {
    Start ("DemoPlayed=1");
    Do ("tap level0", "tap start", "drag 0 0 right");
    string[] rows = Rows (Do ());
    // Dragging the right-edge tile right, dragging the 3 in row 1 up into the empty cell above it,
    // and dragging the bottom-left tile down must all leave the board unchanged.
    Assert.Equal (rows, Rows (Do ("drag 5 0 right", "drag 0 1 up", "drag 0 5 down")));
  }

  [Fact]
  public void ShiftsPackEveryRowOrColumnTowardTheirSide () {
    Start ("DemoPlayed=1");
    string[] rows = Rows (Do ("tap level0", "tap start", "drag 0 0 right", "drag 2 0 right", "drag 4 0 right"));
    // Three merges along row 0 leave a stack of two in each odd column.
    Assert.Equal (". 0x2 . 1x2 . 2x2", rows[0]);
    Assert.Equal ("0 1 2 . . .", Rows (Do ("tap left"))[0]);
    Assert.Equal (". . . 0 1 2", Rows (Do ("tap right"))[0]);
    rows = Rows (Do ("swipe up"));
    // Swiping up moves row 1 into the three empty cells of row 0, which leaves gaps at the bottom
    // of those columns.
    Assert.Equal (new[] { "3 3 0 0 1 2", ". . . 0 1 1" }, new[] { rows[0], rows[5] });
    rows = Rows (Do ("tap fail"));
    // The fail button brings back the column layout from before the swipe up.
    Assert.Equal (new[] { ". . . 0 1 2", "3 3 0 0 1 1" }, new[] { rows[0], rows[5] });
  }

  [Fact]
  public void ComboMultipliesPointsAndShiftsNeverTakeItBelowOne () {
    Start ("DemoPlayed=1");
    Do ("tap level0", "tap start", "drag 0 0 right");
    string screen = Do ("drag 2 1 right", "swipe left", "swipe left", "swipe left");
    // The first merge scores 1 and the second, under the x2 combo, scores 2, for 3 in all; three
    // swipes still leave the combo at x1.
    Assert.Contains ("score: 3\ncombo: x1\n", screen);
  }

  [Fact]
  public void LaterGamesGetTheLevelsRandomBoardAndTime () {
    Start ("DemoPlayed=1", "playerGameCount=3", "playerRate=600");
    string screen = Do ("tap level3", "tap start");
    string[] rows = Rows (screen);
    Assert.Equal (9, rows.Length);
    // Each of the nine rows has nine cells, each one a type from 0 to 4, with no gaps or stacks.
    Assert.All (rows, row => Assert.Matches ("^([0-4] ){8}[0-4]$", row));
    Assert.Contains ("timer: 02:39", screen);
  }

  [Fact]
  public void AnEqualHighScoreIsNotNewAndTheRateBarStopsAtTheLevelItOpens () {
    Start ("HighScore0=16", "playerRate=90");
    Do ("tap level0", "tap start");
    PlayDemo ();
    // The demo board scores 16, the same as the saved 16, so it is not a new high score; from a
    // rate of 90 the win fills the bar and opens level1.
    string screen = Do ("drag 0 4 right", "wait 2");
    Assert.Contains ("rateBar 100%", screen);
    Assert.DoesNotContain ("newHighScore", screen);
    Assert.Contains ("start: Tap to start", Do ("tap exit", "tap level1"));
  }

  [Fact]
  public void LevelsOpenByRateAndProgressIsReadBack () {
    Start ();
    SceneController progress = SceneController.Instance;
    // A rate of 99 gives level 0 with progress 0.99, exactly 300 gives level 2 with progress 0,
    // and 600 gives level 3 with progress 1.
    progress.newPlayerRate (99);
    Assert.Equal (0, progress.calcLevelActive ());
    Assert.Equal (0.99f, progress.playerRateProgress, 3);
    progress.newPlayerRate (300);
    Assert.Equal (2, progress.calcLevelActive ());
    Assert.Equal (0, progress.playerRateProgress);
    progress.newPlayerRate (600);
    Assert.Equal (3, progress.calcLevelActive ());
    Assert.Equal (1, progress.playerRateProgress);
    progress.playerGameCount = 7;
    progress.SoundEnable = false;
    progress.WriteStartParameters ();
    // Starting the host again on the same file reads back the saved rate, game count and sound
    // setting.
    Host.Start (prefs);
    Assert.Equal (600, SceneController.Instance.playerRate);
    Assert.Equal (7, SceneController.Instance.playerGameCount);
    Assert.False (SceneController.Instance.SoundEnable);
  }

  [Fact]
  public void TouchesCountFromTheirThirdFrameStepPerTileAndMoveHalfATileOnRelease () {
    Start ("DemoPlayed=1");
    string[] start = Rows (Do ("tap level0", "tap start"));
    GameMatrix board = Host.Find<GameMatrix> ();
    Vector2 from = Host.ToScreen (board.GetCrystalPos (0, 0));
    float cell = Host.CellPixels (board);
    // A flick of two frames is not a touch.
    Host.Frames (1, from);
    Host.Frames (1, new Vector2 (from.x + cell * 1.2f, from.y));
    Host.Frames (6);
    Assert.Equal (start, Rows (Do ()));
    // Less than half a tile moves nothing; under a whole tile waits for the release.
    Host.Drag (0, 0, "right", 0.4f);
    Assert.Equal (start, Rows (Do ()));
    Host.Frames (4, from);
    Host.Frames (10, new Vector2 (from.x + cell * 0.7f, from.y));
    Assert.Equal (start, Rows (Do ()));
    // On release the 0.7-tile drag passes the half-tile mark and merges the tile into its
    // neighbour.
    Host.Frames (6);
    Assert.Equal (". 0x2 1 1 2 2", Rows (Do ())[0]);
  }

  [Fact]
  public void TheInputFilterSmoothsTowardItsInput () {
    avFilter filter = new avFilter (0.8f);
    // Both values fit moving 0.8 of the remaining gap per step: 0 + 0.8 × 1 = 0.8, then 0.8 + 0.8
    // × 0.2 = 0.96.
    Assert.Equal (0.8f, filter.step (new Vector3 (1, 0, 0)).x, 4);
    Assert.Equal (0.96f, filter.step (new Vector3 (1, 0, 0)).x, 4);
  }

  [Fact]
  public void TheLanguageComesFromTheSystem () {
    string[] cultures = { "en-GB", "ru-RU", "de-DE", "fr-FR" };
    // getLanguage gives 0 for English and for German, 1 for Russian and 2 for French.
    int[] languages = { 0, 1, 0, 2 };
    for (int i = 0; i < cultures.Length; i++) {
      CultureInfo.CurrentUICulture = new CultureInfo (cultures[i]);
      Assert.Equal (languages[i], mLocalization.getLanguage ());
    }
    // The culture is still fr-FR from the last pass of the loop, so the lookup returns the French
    // text.
    Assert.Equal ("Suivant", mLocalization.getString ("Next", "SceneGame"));
  }
}
