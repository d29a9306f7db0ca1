// Starts the game and reads typed commands from stdin, one a line (see README).
using System;

public static class Program
{
	public static void Main(string[] pArgs)
	{
		Game lGame = new Game(pArgs.Length > 0 ? pArgs[0] : "r4wings.prefs");
		string lLine;
		while(!lGame.Quit && (lLine = Console.ReadLine()) != null)
		{
			string lOutput = lGame.Execute(lLine);
			if(lOutput != "")
				Console.WriteLine(lOutput.TrimEnd('\n'));
		}
		lGame.End();
	}
}
