// Starts the game at the Splash and plays it from the lines typed on standard input (see README.md)
using System;
using UnityEngine;

Game game = new Game();
Console.Write(game.View());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
	Console.Write(game.Do(line));
Application.Quit();
