/*
 * Lists the auto-scroll states: off, scrolling, and finished.
 */
namespace WitchTravel4.Game
{
	enum AutoScrollProperty
	{
		/// <summary>無効</summary>
		Not,

		/// <summary>自動スクロール</summary>
		AutoScroll,

		/// <summary>終了。</summary>
		End
	}
}
