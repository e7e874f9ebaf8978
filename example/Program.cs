// The host's part: starts the game on the scene "Game" and hands it the user's actions, one a line,
// from standard input (see README).
using System;

GameHost.Start("PlayerPrefs.txt");
GameHost.Play(Console.In);
