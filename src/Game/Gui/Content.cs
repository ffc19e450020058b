using System.Windows;
using System.Windows.Media;

namespace WitchTravel4.Game.Gui
{
	/// <summary>
	/// ディスプレイに出力される 1 つの要素を表します。
	/// 複数の Content を重ね合わせることで、1 つの画面を表現します。
	/// </summary>
	internal class Content : DrawingVisual
	{
		// 再描画が必要かどうか
		public bool IsRender { get; protected set; }

		/// <summary>
		/// 左座標を取得、設定します。
		/// </summary>
		public double X
		{
			// Offset is a Vector struct, so each setter replaces the whole value and keeps the
			// other axis.
			get { return Offset.X; }
			set { Offset = new Vector( value, Offset.Y ); }
		}
		/// <summary>
		/// 上座標を取得、設定します。
		/// </summary>
		public double Y
		{
			get { return Offset.Y; }
			set { Offset = new Vector( Offset.X, value ); }
		}



		/// <summary>
		/// Content クラスの新しいインスタンスを初期化します。
		/// </summary>
		public Content()
		{
			// Aliased edges, nearest-neighbor scaling and a cache at scale 1 keep bitmaps
			// pixel-sharp instead of smoothed.
			VisualEdgeMode = EdgeMode.Aliased;
			VisualBitmapScalingMode = BitmapScalingMode.NearestNeighbor;
			VisualCacheMode = new BitmapCache( 1 );
		}



		/// <summary>
		/// 子要素を更新し、自分自身を再描画します。
		/// </summary>
		public void StartRender()
		{
			// Children are handled before the parent. The flag is cleared before drawing, so a
			// Render that sets it again gets redrawn on the next pass.
			foreach ( Content content in Children )
				content.StartRender();

			if ( IsRender )
			{
				IsRender = false;
				Draw();
			}
		}
		/// <summary>
		/// DrawingContext を使って、要素の描画方法を定義します。
		/// </summary>
		/// <param name="dc"></param>
		protected virtual void Render( DrawingContext dc ) { }
		/// <summary>
		/// 必要に応じて要素を描画します。
		/// </summary>
		private void Draw()
		{
			using ( DrawingContext dc = RenderOpen() )
				Render( dc );
		}
	}
}
