/*
 * Keeps ten blood marks that are created once and handed out in rotation by Get. Each mark reports
 * a one-cell collision rectangle and draws itself through its own renderer. The eleventh Get
 * returns the first mark again.
 */
namespace WitchTravel4.Game
{
	using Gui;
	using Resource;
	using System;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>血痕を表します。</summary>
	sealed class Blood
	{
		/// <summary>生成する最大数</summary>
		const int max = 10;

		private readonly BitmapRenderer renderer = new BitmapRenderer();

		static int now;

		/// <summary>位置を取得・設定します</summary>
		public Vector Point;

		/// <summary>血痕を初期化します。</summary>
		private Blood()
		{
			this.Reset();
		}

		public void Reset()
		{
			// With a negative position, the 20-pixel-wide mark lies wholly left of x = 0.
			this.Point = new Vector(-20, -20);
		}

		public static readonly Blood[] Array = Create();

		public static Blood[] Create()
		{
			var array = new Blood[max];

			for(int i = 0; i < max; i++)
			{
				var b = new Blood();
				array[i] = b;
			}

			return array;
		}

		public static Blood Get()
		{
			// 1体しかいないから、簡易的にする
			Blood a = Array[now];
			// After index 9 the counter wraps to 0, so marks are reused oldest first. A reused
			// mark keeps its old Point until the caller sets a new one.
			now++;

			if(now == max) now = 0;

			return a;
		}

		#region 図形

		/// <summary>血痕の衝突矩形を取得します。</summary>
		public Rect BodyRect
		{
			get
			{
				// One cell is 20 by 12, so a mark at (40, 24) spans x 40–60 and y 24–36.
				return new Rect((System.Windows.Point)this.Point, SizeEx.GetMassSize(1, 1));
			}
		}

		#endregion

		#region 描画

		/// <summary>血痕を描画します。</summary>
		public void Draw(DrawingContext dc)
		{
			BitmapRenderer render = this.renderer;
			// The mark's single renderer is given the resource and position again on every call
			// before it renders.
			render.Resource = BitmapResource.Dict[BitmapResourceList.Blood];
			render.Point = this.Point;
			render.Render(dc);
		}
		#endregion
	}
}
