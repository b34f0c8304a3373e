/*
 * Boots the host, then runs it on text read from standard input.
 */
using System;

public static class Program
{
	public static void Main()
	{
		Host.Boot();
		Host.Run(Console.In);
	}
}
