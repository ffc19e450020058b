/*
 * Converts cell counts to pixel sizes on the 20-by-12 grid and back. Unlike PointEx, the reverse
 * conversions truncate rather than round.
 */
namespace WitchTravel4.Game
{
	using System.Windows;

	/// <summary>サイズの拡張メソッドを提供します。</summary>
	static class SizeEx
	{
		/// <summary>
		/// 指定した数から、サイズを得ます。
		/// </summary>
		public static Size GetMassSize(int width, int height)
		{
			return new Size(20 * width, 12 * height);
		}

		/// <summary>
		/// 指定したサイズから、ドット絵の単位で横幅を得ます。
		/// </summary>
		public static int GetMassWidth(this Size size)
		{
			// A width of 59 gives 2, not 3, because the cast drops the fraction.
			return (int)(size.Width / 20);
		}

		/// <summary>
		/// 指定したサイズから、ドット絵の単位で高さを得ます。
		/// </summary>
		public static int GetMassHeight(this Size size)
		{
			return (int)(size.Height / 12);
		}
	}
}
