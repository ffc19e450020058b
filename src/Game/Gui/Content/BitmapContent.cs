/*
 * Exposes a BitmapRenderer's settings as Content properties: each getter reads the private
 * renderer's state, and each setter writes through to it and sets the inherited IsRender flag,
 * skipping equal values. Render then hands the DrawingContext to the renderer, so property changes
 * reach the screen only when Render runs.
 */
using System.Windows;
using System.Windows.Media;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game.Gui
{
	/// <summary>
	/// ビットマップを表示する Content を表現します。
	/// </summary>
	internal class BitmapContent : Content
	{
		/// <summary>
		/// 表示したいビットマップを取得、設定します。
		/// </summary>
		public BitmapResource Resource
		{
			get { return render.Resource; }
			set
			{
				// Assigning the same resource returns early, so IsRender is not set again for an
				// unchanged value.
				if ( render.Resource == value ) return;
				render.Resource = value;
				IsRender = true;
			}
		}

		/// <summary>
		/// マスク処理を行うかどうかの値を取得、設定します。
		/// </summary>
		public bool IsUseMask
		{
			get { return render.IsUseMask; }
			set
			{
				if ( render.IsUseMask == value ) return;
				render.IsUseMask = value;
				IsRender = true;
			}
		}
		/// <summary>
		/// フレームの X 座標を取得、設定します。
		/// </summary>
		public int FrameX
		{
			get { return render.FrameX; }
			set
			{
				// No range check is made on the frame coordinate here; the value goes to the
				// renderer as given.
				if ( render.FrameX == value ) return;
				render.FrameX = value;
				IsRender = true;
			}
		}
		/// <summary>
		/// フレームの Y 座標を取得、設定します。
		/// </summary>
		public int FrameY
		{
			get { return render.FrameY; }
			set
			{
				if ( render.FrameY == value ) return;
				render.FrameY = value;
				IsRender = true;
			}
		}
		/// <summary>
		/// ビットマップの描画の向きを取得、設定します。
		/// </summary>
		public Direction Direction
		{
			get { return render.Direction; }
			set
			{
				if ( render.Direction == value ) return;
				render.Direction = value;
				IsRender = true;
			}
		}


		// レンダラー
		private readonly BitmapRenderer render = new BitmapRenderer();


		/// <summary>
		/// BitmapContent クラスの新しいインスタンスを初期化します。
		/// </summary>
		public BitmapContent() { }



		/// <summary>
		/// ビットマップを描画します。
		/// </summary>
		protected override void Render( DrawingContext dc )
		{
			// With no resource set, nothing is drawn and the renderer is never called.
			if ( Resource == null ) return;
			render.Render( dc );
		}
	}
}
