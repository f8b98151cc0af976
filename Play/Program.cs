// The example host: loads Title, then runs one command a line from standard input until it ends or the game quits.
Scenes.Start();
string line;
while (!UnityEngine.Host.QuitRequested && (line = Console.ReadLine()) != null)
	if (line.Trim().Length > 0) Commands.Run(line, Console.Out);
Scenes.Stop();
