/*
 * Converts between pixels and grid cells that are 20 wide and 12 high. GetMassPoint scales cell
 * indices up, and the GetMassX and GetMassY overloads divide by the cell size and round with
 * NumberEx.Round.
 */
namespace WitchTravel4.Game
{
	using System.Windows;

	/// <summary>点の拡張メソッドを提供します。</summary>
	static class PointEx
	{
		/// <summary>ドット絵の値から座標を得ます。</summary>
		public static Point GetMassPoint(int x, int y)
		{
			// Cell (3, 2) maps to pixel (60, 24).
			return new Point(20 * x, 12 * y);
		}

		/// <summary>指定したドット絵の位置から、X値を取得します。</summary>
		public static int GetMassX(this Point point)
		{
			// X = 60 divides to exactly 3. A fractional quotient goes through NumberEx.Round
			// before the cast.
			return (int)(NumberEx.Round(point.X / 20));
		}

		/// <summary>指定したドット絵の位置から、X値を取得します。</summary>
		public static int GetMassX(this Vector point)
		{
			return (int)(NumberEx.Round(point.X / 20));
		}

		/// <summary>指定したドット絵の位置から、Y値を取得します。</summary>
		public static int GetMassY(this Point point)
		{
			return (int)(NumberEx.Round(point.Y / 12));
		}

		/// <summary>指定したドット絵の位置から、Y値を取得します。</summary>
		public static int GetMassY(this Vector point)
		{
			return (int)(NumberEx.Round(point.Y / 12));
		}
	}
}
