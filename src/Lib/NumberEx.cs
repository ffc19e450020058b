namespace WitchTravel4.Game
{
	using System;

	/// <summary>数値の拡張メソッドを提供します。</summary>
	static class NumberEx
	{
		/// <summary>指定した値を最小値から最大値までの範囲に収めます。</summary>
		/// <param name="value">値</param>
		/// <param name="min">最小値</param>
		/// <param name="max">最大値</param>
		public static int Range(this int value, int min, int max)
		{
			if(value < min) return min;
			if(value > max) return max;
			return value;
		}

		/// <summary>指定した値を最小値から最大値までの範囲に収めます。</summary>
		/// <param name="value">値</param>
		/// <param name="min">最小値</param>
		/// <param name="max">最大値</param>
		public static double Range(this double value, double min, double max)
		{
			if(value < min) return min;
			if(value > max) return max;
			return value;
		}

		/// <summary>指定した値を最も近い整数に丸めます。</summary>
		public static double Round(double value)
		{
			return Math.Round(value);
		}
	}
}
