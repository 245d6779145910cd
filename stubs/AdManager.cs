// A plain stand-in for the ad service: it shows no ad and prints the ad that the game asked for.
using System;

namespace Easy
{
	public class AdManager
	{
		public static readonly AdManager Instance = new AdManager();

		public void ShowBanner()
		{
			Console.WriteLine("Ad: banner");
		}

		public void ShowSequence(int sequence)
		{
			Console.WriteLine("Ad: sequence " + sequence);
		}
	}
}
