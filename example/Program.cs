using System;

/// <summary>
/// Starts the game in the scene named on the command line (EDIT_SELECT by default) and runs the
/// typed lines of standard input until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main(string[] _args)
	{
		Host.Start(_args.Length > 0 ? _args[0] : "EDIT_SELECT");
		string line;
		while((line = Console.ReadLine()) != null && Host.Run(line))
		{
		}
	}
}
