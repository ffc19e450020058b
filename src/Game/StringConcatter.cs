/*
 * Joins the given strings in order through one static StringBuilder that is cleared on each call,
 * so calls must not overlap.
 */
namespace WitchTravel4.Game
{
	using System.Text;

	static class StringConcatter
	{
		static readonly StringBuilder sb = new StringBuilder();

		/// <summary>
		/// 比較的速いな文字列の結合処理を行います。
		/// </summary>
		public static string Start(params string[] ary)
		{
			var sb = StringConcatter.sb;
			sb.Clear();

			foreach (var c in ary)
			{
				sb.Append(c);
			}

			return sb.ToString();
		}
	}
}
