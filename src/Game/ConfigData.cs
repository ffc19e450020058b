namespace WitchTravel4.Game
{
	/// <summary>
	/// ゲームの設定を表します。
	/// </summary>
	sealed class ConfigData
	{
		/// <summary>
		/// 設定の唯一のインスタンスを取得します。
		/// </summary>
		public static readonly ConfigData Instance = new ConfigData();

		/// <summary>
		/// BGM を再生するかどうかを取得します。
		/// </summary>
		public readonly bool IsBGMPlay = true;

		/// <summary>
		/// ウィンドウの表示サイズを取得します。
		/// </summary>
		public readonly WindowSizePercent WindowSizePercent = WindowSizePercent.Of100;

		/// <summary>
		/// FPS を取得します。
		/// </summary>
		public readonly FPSCount FPSCount = FPSCount.FPS60;

		/// <summary>
		/// Private so Instance stays the only object; its readonly fields keep the values set here
		/// for the whole run.
		/// </summary>
		ConfigData() { }
	}
}
