using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game.Gui
{
	/// <summary>
	/// BitmapResource の 1 フレームを描画します。
	/// </summary>
	internal class BitmapRenderer
	{
		// 向きごとの X 方向の拡大率
		static readonly Dictionary<Direction, int> scaleX = ValueAttribute.LoadDict<Direction, ValueAttribute, int>();

		/// <summary>
		/// 描画するビットマップ。
		/// </summary>
		public BitmapResource Resource;
		/// <summary>
		/// 描画する位置 (左上)。
		/// </summary>
		public Vector Point;
		/// <summary>
		/// フレームの X 座標。
		/// </summary>
		public int FrameX;
		/// <summary>
		/// フレームの Y 座標。
		/// </summary>
		public int FrameY;
		/// <summary>
		/// 描画の向き。Left の時はフレームの中で左右を反転します。
		/// </summary>
		public Direction Direction;
		/// <summary>
		/// マスク処理 (半透明) を行うかどうか。
		/// </summary>
		public bool IsUseMask;



		/// <summary>
		/// フレームを描画します。画像の外のフレームは何も描画しません。
		/// </summary>
		public void Render( DrawingContext dc )
		{
			BitmapResource resource = Resource;
			if ( resource == null ) return;
			int width = resource.Image.PixelWidth;
			int height = resource.Image.PixelHeight;
			if ( FrameX < 0 || FrameY < 0 || ( FrameX + 1 ) * resource.Width > width || ( FrameY + 1 ) * resource.Height > height ) return;

			dc.PushClip( new RectangleGeometry( new Rect( ( System.Windows.Point )Point, resource.Size ) ) );
			dc.PushOpacity( IsUseMask ? 0.5 : 1.0 );
			dc.PushTransform( new ScaleTransform( scaleX[ Direction ], 1, Point.X + resource.Width / 2, 0 ) );
			dc.DrawImage( resource.Image, new Rect( Point.X - FrameX * resource.Width, Point.Y - FrameY * resource.Height, width, height ) );
			dc.Pop();
			dc.Pop();
			dc.Pop();
		}
	}
}
