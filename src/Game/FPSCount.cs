using System.Collections.Generic;

namespace WitchTravel4.Game
{
	/// <summary>
	/// FPS の種類の定数を表します。
	/// </summary>
	enum FPSCount
	{
		/// <summary>
		/// FPS が 60 の時を指定します。
		/// </summary>
		[Value( 60 )]
		FPS60,

		/// <summary>
		/// FPS が 30 の時を指定します。
		/// </summary>
		[Value( 30 )]
		FPS30,

		/// <summary>
		/// FPS が 15 の時を指定します。
		/// </summary>
		[Value( 15 )]
		FPS15,
	}

	/// <summary>
	/// FPSCount 列挙体の拡張メソッドを表します。
	/// </summary>
	static class FPSCountEx
	{
		/// <summary>
		/// FPS の値を取得します。
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static int GetNum( this FPSCount value )
		{
			// A value with no dictionary entry, such as an integer cast outside the listed
			// members, throws KeyNotFoundException here.
			return num[ value ];
		}

		/// <summary>
		/// FPS の値の Dictionary を表します。
		/// </summary>
		private static Dictionary<FPSCount, int> num = ValueAttribute.LoadDict<FPSCount, ValueAttribute, int>();
	}
}
