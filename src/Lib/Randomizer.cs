/*
 * Holds one Random created once, so all callers share a single sequence.
 */
namespace WitchTravel4.Game
{
	using System;

	/// <summary>randomを返します。</summary>
	static class Randomizer
	{
		public static readonly Random Instance = new Random();
	}
}
