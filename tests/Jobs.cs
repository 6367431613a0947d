/*
 * Plays each job of the game end to end, starting at the level menu, using the helpers in Play.
 * Every test calls Start to write a fresh preferences file that holds only the lines it gives,
 * then drives the game with Do's text commands. It then checks the screen text, the board rows
 * picked out by Rows, or the file read back by Saved. The given lines set the starting state:
 * DemoPlayed=1 skips the demo board, playerRate decides which levels are open, and SoundEnable=0
 * mutes the game.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test for each job of the game, played from the level menu.</summary>
public class Jobs {
  [Fact]
  public void LevelMenuShowsNamesSavedSoundDriftAndQuitsOnEscape () {
    Start ("SoundEnable=0");
    string screen = Do ();
    Assert.Contains ("level0: Beginner\nlevel1: Medium\nlevel2: Hard\nlevel3: Extreme\n", screen);
    Assert.Contains ("soundOff", screen);
    Assert.DoesNotContain ("soundOn", screen);
    // Over about 60 drift cycles of 100 s some move and some stay still.
    int still = StillFrames (Host.Find<SceneLevel> ().renderer, 6000);
    // StillFrames advances one second per frame, so this range asks for at least 5% still frames
    // (300 of 6000) and at least 100 moving ones.
    Assert.InRange (still, 300, 5900);
    Host.Escape ();
    // The stub's Application.Quit sets this flag, so Escape on the menu has to ask the application
    // to quit.
    Assert.True (Engine.quitRequested);
  }

  [Fact]
  public void AnOpenLevelStartsAndAClosedOneDoesNothing () {
    Start ("playerRate=100");
    // A rate of 100 leaves level2 closed, so tapping it keeps the menu on screen, while the open
    // level1 shows its start screen.
    Assert.Contains ("level2: Hard", Do ("tap level2"));
    Assert.Contains ("start: Tap to start", Do ("tap level1"));
    Assert.Equal (1, SceneController.Instance.GameLevel);
  }

  [Fact]
  public void StartBuildsTheFirstScriptedBoardWithTheLevelsTimeAndHighScore () {
    Start ("DemoPlayed=1", "HighScore0=42");
    Assert.Contains ("highScore: 42", Do ("tap level0"));
    string screen = Do ("tap start");
    Assert.Equal (Game0, Rows (screen));
    Assert.Contains ("timer: 04:59", screen);
  }

  [Fact]
  public void ATileMergesWithItsTypeStepsWhenStackedAndIsRefusedOtherwise () {
    Start ("DemoPlayed=1");
    string screen = Do ("tap level0", "tap start", "drag 0 0 right");
    // The 0 in column 0 is dragged onto its twin in column 1, making a stack of two and scoring
    // one point.
    Assert.Equal (". 0x2 1 1 2 2", Rows (screen)[0]);
    Assert.Contains ("score: 1", screen);
    Assert.Equal ("0 . 1 1 2 2", Rows (Do ("drag 1 0 left"))[0]);
    // Dragging the top-left 0 onto the 3 below it is refused, so both rows stay as they were.
    Assert.Equal (new[] { "0 . 1 1 2 2", "3 3 0 0 1 1" }, Rows (Do ("drag 0 0 down"))[0..2]);
  }

  [Fact]
  public void ASwipeShiftsTheBoardAndLowersTheComboButAButtonDoesNot () {
    Start ("DemoPlayed=1");
    Do ("tap level0", "tap start", "drag 0 0 right");
    // The left button packs the row but keeps the x2 combo from the merge; the swipe then packs
    // the row right and lowers the combo to x1.
    string screen = Do ("tap left");
    Assert.Equal ("0 1 1 2 2 .", Rows (screen)[0]);
    Assert.Contains ("combo: x2", screen);
    screen = Do ("swipe right");
    Assert.Equal (". 0 1 1 2 2", Rows (screen)[0]);
    Assert.Contains ("combo: x1", screen);
  }

  [Fact]
  public void WinningShowsTimeRateAndHighScoreAndSavesThemForTheNextRun () {
    Start ("playerRate=50");
    Do ("tap level0", "tap start");
    // Without DemoPlayed the round opens on the demo board. After the demo's steps only two type 2
    // tiles are left in row 4, and this drag merges them and empties the board.
    PlayDemo ();
    Assert.Empty (Rows (Do ("drag 0 4 right")));
    while (Host.Find<EndGameWindow> () == null) {
      Host.Frames (1);
    }
    Assert.InRange (Host.Find<ProgressBar> ().curProgressValue, 0.5f, 0.52f);
    string screen = Do ();
    Assert.Contains ("endGameWindow\nwellDone: Well done!\ntime: 00:0", screen);
    Assert.Contains ("newHighScore", screen);
    // A second later the bar reads the new rate of 66, which is 16 above the old 50, and both the
    // rate and one finished game are saved.
    Assert.Contains ("rateBar 66%", Do ("wait 1"));
    Assert.Contains ("playerRate=66\n", Saved ());
    Assert.Contains ("playerGameCount=1\n", Saved ());
    Assert.Contains ("highScore: 16", Do ("tap next"));
    Host.Start (prefs);
    Assert.Contains ("highScore: 16", Do ("tap level0"));
    Assert.Equal (1, SceneController.Instance.playerGameCount);
  }

  [Fact]
  public void TimeRunningOutWarnsThenEndsTheRoundAndTheBoardStaysStill () {
    Start ("DemoPlayed=1", "playerRate=600");
    Do ("tap level3", "tap start", "drag 0 0 right");
    // The warning appears between 140 s and 146 s into the round, and time runs out within the
    // next 15 s.
    Assert.DoesNotContain ("warning", Do ("wait 140"));
    Assert.Contains ("(in warning colour)", Do ("wait 6"));
    string screen = Do ("wait 15");
    Assert.Contains ("gameOverWindow\noutOfTime: Out of time\n", screen);
    Assert.Equal (Rows (screen), Rows (Do ("swipe left", "drag 1 0 left")));
  }

  [Fact]
  public void PauseContinueRestartAndExit () {
    Start ("DemoPlayed=1");
    Do ("tap level0", "tap start");
    string paused = Do ("tap pause");
    Assert.Contains ("pauseLock\ncont: Continue\nrestart: Restart\nexit: Exit\n", paused);
    // While paused, three seconds change nothing on screen, so the timer is stopped.
    Assert.Equal (paused, Do ("wait 3"));
    Assert.DoesNotContain ("pauseLock", Do ("tap cont", "wait 2"));
    Assert.Contains ("cont: Continue", Do ("escape"));
    string screen = Do ("tap restart");
    Assert.Contains ("start: Tap to start", screen);
    Assert.Empty (Rows (screen));
    Assert.Contains ("level0: Beginner", Do ("tap start", "escape", "tap exit"));
  }

  [Fact]
  public void TheDemoLetsOnlyItsStepsThroughThenEverything () {
    Start ();
    Assert.Equal (Demo, Rows (Do ("tap level0", "tap start")));
    // Moves that are not the demo's next step leave the board unchanged.
    Assert.Equal (Demo, Rows (Do ("drag 0 4 right", "drag 1 0 down", "swipe down")));
    string screen = PlayDemo ();
    Assert.Equal (new[] { ". . . . .", ". . . . .", ". . . . .", ". . . . .", "2 2 . . ." }, Rows (screen));
    Assert.DoesNotContain ("endGameWindow", screen);
    Assert.Contains ("DemoPlayed=1", Saved ());
    Assert.Empty (Rows (Do ("drag 0 4 right")));
  }

  [Fact]
  public void RussianTextsUseTheCyrillicFont () {
    Start ();
    CultureInfo.CurrentUICulture = new CultureInfo ("ru-RU");
    // The host is started again after the culture change so that the game reads the language
    // again.
    Host.Start (prefs);
    Assert.Contains ("level0: Новичок", Do ());
    Assert.Contains ("start: Нажмите, чтобы начать", Do ("tap level0"));
    LocalizationGame texts = Host.Find<LocalizationGame> ();
    Assert.Equal ("font_rus", texts.TabToStart.font.name);
    Assert.Same (texts.font_rus.material, texts.TabToStart.GetComponent<MeshRenderer> ().material);
  }

  [Fact]
  public void GameEventsSoundOnlyWhileTheSoundIsOn () {
    Start ("DemoPlayed=1", "SoundEnable=0");
    Assert.DoesNotContain ("sound:", Do ("tap level0", "tap start", "drag 0 0 right", "swipe left"));
    string screen = Do ("tap pause", "tap exit", "tap sound");
    Assert.Contains ("soundOn", screen);
    Assert.Contains ("SoundEnable=1", Saved ());
    // Sounds reach the screen as log lines, one for the merge and one for the shift.
    Assert.Contains ("log: sound: TileOneOn", Do ("tap level0", "tap start", "drag 0 0 right"));
    Assert.Contains ("log: sound: TilesShift", Do ("swipe left"));
  }

  [Fact]
  public void TheGameBackgroundDrifts () {
    Start ();
    Do ("tap level0");
    // Over 2000 one-second frames the background must move in at least 100 of them.
    Assert.InRange (StillFrames (Host.Find<Background> ().renderer, 2000), 0, 1900);
  }
}
