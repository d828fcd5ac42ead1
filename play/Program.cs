using System;
using System.IO;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// dotnet run --project play [-- --save DIR] [--fresh] [--progression N] [--quest Q] [--log] [--debug]:
	/// loads StartScene and plays the player's input, one line each from standard input, until it ends; then
	/// the game quits as Unity's does. --debug makes a debug build (GameController._debugMode).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string save = Environment.GetEnvironmentVariable("FISHING_SAVE") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
			bool fresh = false, debug = false;
			int progression = -1, quest = -1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
				else if (args[i] == "--fresh") fresh = true;
				else if (args[i] == "--log") Engine.Log = Console.Error;
				else if (args[i] == "--debug") debug = true;
				else if (args[i] == "--progression" && i + 1 < args.Length) progression = int.Parse(args[++i]);
				else if (args[i] == "--quest" && i + 1 < args.Length) quest = int.Parse(args[++i]);
			}
			Host.Start(Path.GetFullPath(save), fresh, progression, quest, debug);
			string line;
			while ((line = Console.ReadLine()) != null && !Engine.QuitRequested)
			{
				string output = Host.Execute(line);
				if (output.Length > 0) Console.WriteLine(output.TrimStart('\n'));
			}
			Engine.Quit();
			return 0;
		}
	}
}
