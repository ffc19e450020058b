using System;
using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game
{
	/// <summary>
	/// このプログラムのメインの静的クラスを表します。
	/// </summary>
	static class Program
	{
		/// <summary>
		/// ゲームのプログラム名を取得します。
		/// </summary>
		public const string Name = "魔法少女は４度目の旅に出る";
		/// <summary>
		/// ゲームの作者名を取得します。
		/// </summary>
		public const string Author = "(C) 2015 ほしぞら";

		/// <summary>
		/// ゲームのウィンドウの解像度 (横) を取得します。
		/// </summary>
		public const int WindowWidth = 430;
		/// <summary>
		/// ゲームのウィンドウの解像度 (立て) を取得します。
		/// </summary>
		public const int WindowHeight = 400;

		/// <summary>
		/// デバッグモードの有無を設定、取得します。
		/// </summary>
		public const bool IsDebugMode = true;


		/// <summary>
		/// このプログラムのメイン エントリポイントを表します。
		/// </summary>
		[STAThread]
		static void Main()
		{
			// WPF needs the STA thread set by [STAThread]. The scene is assigned before Show so
			// the first frame already has content.
			Display display = Display.Instance;
			display.Scene = new CopyrightScene();
			display.Show();
		}
	}
}
