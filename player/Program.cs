// Stand-in for the Unity player executable: parses the switches and feeds commands from standard input or a file to the player.
using System;
using System.IO;

namespace PlayerHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = null;
			bool online = false;
			string file = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--scene" && i + 1 < args.Length)
				{
					scene = args[++i];
				}
				else if (args[i] == "--online")
				{
					online = true;
				}
				else if (args[i] != "--")
				{
					file = args[i];
				}
			}
			TextReader input = file == null ? Console.In : new StreamReader(file);
			Console.Write(Player.Boot(scene, online));
			string line;
			while (!Player.Finished && (line = input.ReadLine()) != null)
			{
				Console.Write(Player.Run(line));
			}
			if (!Player.Finished)
			{
				Console.Write(Player.Run("quit"));
			}
			return 0;
		}
	}
}
