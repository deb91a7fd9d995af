// The host's part: starts the game at the boot scene and plays the player's actions typed on
// standard input, one a line (see README.md).
using System;

string line;
Host.start ();
while (!Host.quit && (line = Console.ReadLine ()) != null)
	Console.Write (Host.command (line));
