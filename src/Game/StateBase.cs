/*
 * Holds the position, size, direction, per-frame movement and falling speed shared by map objects,
 * plus a renderer each instance keeps for drawing. X, Y, Width and Height read and write the Point
 * and Size fields directly, and BodyRect is built from both on every read, so changes show up at
 * once. Subclasses supply Draw and Action.
 */
namespace WitchTravel4.Game
{
	using Gui;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>マップ上のプレイヤー、敵、仕掛け、アイテムの状態の基本クラスです。</summary>
	abstract class StateBase : IState
	{
		/// <summary>位置 (左上) を取得・設定します。</summary>
		public Vector Point;

		/// <summary>大きさを取得・設定します。</summary>
		public Size Size;

		/// <summary>向きを取得・設定します。</summary>
		public Direction Direction;

		/// <summary>このフレームの X 方向の移動量を取得・設定します。</summary>
		public int MoveX;

		/// <summary>このフレームの Y 方向の移動量を取得・設定します。</summary>
		public int MoveY;

		/// <summary>落下の速さを取得・設定します。ジャンプ中は負の値です。</summary>
		public int Gravity;

		/// <summary>描画に使うレンダラーを取得します。</summary>
		public readonly BitmapRenderer Renderer = new BitmapRenderer();

		/// <summary>
		/// Setting a member of Point in place works only because Point is a field; through a
		/// property it would change a copy.
		/// </summary>
		public double X
		{
			get { return this.Point.X; }
			set { this.Point.X = value; }
		}

		public double Y
		{
			get { return this.Point.Y; }
			set { this.Point.Y = value; }
		}

		/// <summary>
		/// WPF Size throws ArgumentException when given a negative width or height.
		/// </summary>
		public double Width
		{
			get { return this.Size.Width; }
			set { this.Size.Width = value; }
		}

		public double Height
		{
			get { return this.Size.Height; }
			set { this.Size.Height = value; }
		}

		/// <summary>衝突矩形を取得します。</summary>
		public Rect BodyRect
		{
			// Example: Point (32, 64) and Size 16×16 give a rectangle from (32, 64) to (48, 80).
			get { return new Rect((System.Windows.Point)this.Point, this.Size); }
		}

		/// <summary>描画します。</summary>
		public abstract void Draw(DrawingContext dc);

		/// <summary>1 フレーム分の動作を行います。</summary>
		public abstract void Action();
	}
}
