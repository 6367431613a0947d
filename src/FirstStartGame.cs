/// <summary>
/// The scripted 6x6 boards of the first games, one digit a cell, types 0 to 3.
/// </summary>
public class FirstStartGame {

  public int maxGames = 3;

  string[][] games = {
    new string[] { "001122", "330011", "223300", "112233", "001122", "330011" },
    new string[] { "012012", "012012", "330033", "221100", "221100", "333333" },
    new string[] { "001100", "223322", "001100", "223322", "110011", "332233" },
  };

  public int getElement (int game, int x, int y) {
    return games[game][y][x] - '0';
  }
}
