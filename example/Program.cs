// Starts the game and reads a player's commands, one a line, from standard input.
using System;
using UnityEngine;

GameScene scene = new GameScene();
Console.WriteLine("Commands: tap NAME, key F9|F10|Escape, type TEXT, press LABEL, wait SECONDS, pause, resume, show, quit");
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    scene.Run(line);
}
if (!Application.quitRequested)
{
    Application.Quit();
}
