using System.Collections.Generic;

namespace WitchTravel4.Game
{
	/// <summary>
	/// ウィンドウの表示サイズの値の定数を表します。
	/// </summary>
	enum WindowSizePercent
	{
		/// <summary>
		/// 100% の時を指定します。
		/// </summary>
		[Value( 1.0 )]
		Of100,

		/// <summary>
		/// 50% の時を指定します。
		/// </summary>
		[Value( 0.5 )]
		Of50,

		/// <summary>
		/// 33.3% の時を指定します。
		/// </summary>
		[Value( 0.333333333333 )]
		Of33,

		/// <summary>
		/// 25% の時を指定します。
		/// </summary>
		[Value( 0.25 )]
		Of25,
	}

	/// <summary>
	/// WindowSizePercent 列挙体の拡張メソッドを表します。
	/// </summary>
	static class WindowSizePercentEx
	{
		/// <summary>
		/// ウィンドウの表示サイズの値を取得します。
		/// </summary>
		public static double GetNum( this WindowSizePercent value )
		{
			// Of33 holds a truncated third, so it scales a little below dividing by 3. For
			// example, 300 times it is 99.9999999999, and an int cast of that gives 99.
			return num[ value ];
		}

		/// <summary>
		/// ウィンドウの表示サイズの値の Dictionary を表します。
		/// </summary>
		private static Dictionary<WindowSizePercent, double> num = ValueAttribute.LoadDict<WindowSizePercent, ValueAttribute, double>();
	}
}
