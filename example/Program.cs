// The example host: starts the game on the engine stand-in and plays it from typed commands, one a
// line, until the game quits or the input ends. PLAYERPREFS names the file that keeps the progress.
using System;
using UnityEngine;

public static class Program {
  public static void Main () {
    Console.OutputEncoding = System.Text.Encoding.UTF8;
    Host.Start (Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "playerprefs.txt");
    Console.Write (Host.ScreenText ());
    string line;
    while (!Engine.quitRequested && (line = Console.ReadLine ()) != null) {
      Console.WriteLine ("> " + line);
      Console.Write (Host.Run (line));
    }
  }
}
