// Starts the game: the first scene, then typed commands from standard input until its end or the
// game quits. An argument "full" builds the full version. PlayerPrefs live in the file named by
// PLAYERPREFS, else beside the program, so the next start sees what the last one saved.
using System;
using System.IO;
using UnityEngine;

if (args.Length > 0) Scenes.ApplicationCode = args[0];
Host.Start(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json"));
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
	if (!Host.Run(line)) Console.WriteLine("can't read '" + line + "': tap X Y, swipe X1 Y1 X2 Y2, back, type TEXT, wait S, pause, resume, screen");
}
