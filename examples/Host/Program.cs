using System;
using UnityEngine;

namespace Host
{
	// The example host: does the engine's part. It registers the scenes, loads "start", then reads
	// commands from standard input, one a line, and runs 0.1 s of frames after each (see README).
	static class Program
	{
		static int Main(string[] args)
		{
			string mode = args.Length > 0 ? args[0] : "";
			if (mode != "badminton" && mode != "dressup")
			{
				Console.Error.WriteLine("usage: dotnet run --project examples/Host -- badminton|dressup");
				return 2;
			}
			Driver.Reset();
			Driver.LoadPrefs();
			SceneList.Register(mode);
			Driver.LoadScene("start");
			Driver.Run(0.1f);
			string line;
			while (!Driver.Quitting && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0) continue;
				if (line == "quit") break;
				Console.WriteLine("> " + line);
				try
				{
					foreach (var output in Commands.Execute(line))
						Console.WriteLine(output);
				}
				catch (Exception e) { Console.WriteLine(e.Message); }
			}
			PlayerPrefs.Save();
			return 0;
		}
	}
}
