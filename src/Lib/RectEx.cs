/*
 * Gives a rectangle's pixel center and measures its edges and extent in 20-by-12 grid cells. It
 * does this by combining PointEx position conversions, which round, with SizeEx size conversions,
 * which truncate.
 */
namespace WitchTravel4.Game
{
	using System.Windows;

	/// <summary>矩形の拡張メソッドを提供します。</summary>
	static class RectEx
	{
		/// <summary>
		/// 矩形の中心を取得します。
		/// </summary>
		public static Point GetCenter(this Rect rect)
		{
			// The rectangle (10, 20, 40, 12) has its center at (30, 26).
			return new Point(rect.X + (rect.Width / 2), rect.Y + (rect.Height / 2));
		}

		/// <summary>
		/// 指定したドット絵の矩形から、ドット絵の単位で横幅を得ます。
		/// </summary>
		public static int GetMassWidth(this Rect rect)
		{
			return rect.Size.GetMassWidth();
		}

		/// <summary>
		/// 指定したドット絵の矩形から、ドット絵の単位で高さを得ます。
		/// </summary>
		public static int GetMassHeight(this Rect rect)
		{
			return rect.Size.GetMassHeight();
		}

		/// <summary>
		/// 指定したドット絵の矩形から、ドット絵の単位でX座標を得ます。
		/// </summary>
		public static int GetMassLeft(this Rect rect)
		{
			return rect.Location.GetMassX();
		}

		/// <summary>
		/// 指定したドット絵の矩形から、ドット絵の単位でX座標を得ます。
		/// </summary>
		public static int GetMassRight(this Rect rect)
		{
			// The right edge is the left cell plus whole cells of width: X = 40 and Width = 60
			// give 2 + 3 = 5. A width of 59 would count only 2 cells.
			return rect.Location.GetMassX() + rect.Size.GetMassWidth();
		}

		/// <summary>
		/// 指定したドット絵の矩形から、ドット絵の単位でY座標を得ます。
		/// </summary>
		public static int GetMassTop(this Rect rect)
		{
			return rect.Location.GetMassY();
		}

		/// <summary>
		/// 指定したドット絵の矩形から、ドット絵の単位でY座標を得ます。
		/// </summary>
		public static int GetMassBottom(this Rect rect)
		{
			// The bottom edge works the same way: Y = 24 and Height = 36 give 2 + 3 = 5.
			return rect.Location.GetMassY() + rect.Size.GetMassHeight();
		}
	}
}
