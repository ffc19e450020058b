/*
 * Draws a string in a fixed Japanese-capable typeface, with an optional selection mark to its
 * left. Each property setter flags a redraw through IsRender only when the value really changes,
 * and Render builds new formatted text from the current fields every time it runs.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace WitchTravel4.Game.Gui
{
	/// <summary>
	/// 文字列を表示する Content を表現します。
	/// </summary>
	internal class TextContent : Content
	{
		// 日本語を表示できる書体
		static readonly Typeface typeface = new Typeface( "MS Gothic" );
		// 選択中の行の印
		const string cursor = "▶";

		/// <summary>
		/// 表示する文字列を取得、設定します。'\n' で改行します。
		/// </summary>
		public string Text
		{
			get { return text; }
			set
			{
				// Assigning an equal value leaves IsRender untouched, so setting the same text
				// every frame does not force a redraw.
				if ( text == value ) return;
				text = value;
				IsRender = true;
			}
		}
		/// <summary>
		/// 文字の大きさ (ピクセル) を取得、設定します。
		/// </summary>
		public double Size
		{
			get { return size; }
			set
			{
				if ( size == value ) return;
				size = value;
				IsRender = true;
			}
		}
		/// <summary>
		/// 文字の色を取得、設定します。
		/// </summary>
		public Brush Brush
		{
			get { return brush; }
			set
			{
				// Brushes compare by reference, so an equal-looking new brush still triggers a
				// redraw.
				if ( brush == value ) return;
				brush = value;
				IsRender = true;
			}
		}
		/// <summary>
		/// 文字列の左に選択中の印を表示するかどうかを取得、設定します。
		/// </summary>
		public bool IsCursorVisible
		{
			get { return isCursorVisible; }
			set
			{
				if ( isCursorVisible == value ) return;
				isCursorVisible = value;
				IsRender = true;
			}
		}


		string text;
		double size;
		Brush brush;
		bool isCursorVisible;



		/// <summary>
		/// 文字列を描画します。
		/// </summary>
		protected override void Render( DrawingContext dc )
		{
			if ( string.IsNullOrEmpty( text ) ) return;
			dc.DrawText( CreateText( text ), new Point() );
			// The mark starts one text size left of the origin; with Size 16 it is drawn at x =
			// -16. Empty text draws no mark either.
			if ( isCursorVisible ) dc.DrawText( CreateText( cursor ), new Point( -size, 0 ) );
		}

		FormattedText CreateText( string value )
		{
			return new FormattedText( value, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, size, brush );
		}
	}
}
