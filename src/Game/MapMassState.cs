/*
 * Describes map cells by their background kind and tile frame, and tests a grid of cells for walls
 * with bounds-checked indices.
 */
namespace WitchTravel4.Game
{
	enum BackViewProperty
	{
		[Value("back")]
		Back = 0,

		[Value("wall")]
		Wall = 1,

		[Value("ladder")]
		Ladder = 2
	}

	/// <summary>マップの 1 マス (20 x 12) の状態を表します。</summary>
	sealed class MapMassState
	{
		/// <summary>マスの種類を取得・設定します。</summary>
		public BackViewProperty Property;

		/// <summary>このマスに描画するマップチップのフレームの X 座標を取得・設定します。</summary>
		public int FrameX;

		/// <summary>このマスに描画するマップチップのフレームの Y 座標を取得・設定します。</summary>
		public int FrameY;
	}

	/// <summary>MapMassState の拡張メソッドを提供します。</summary>
	static class MapMassStateEx
	{
		/// <summary>指定したマスが壁かどうかを調べます。マップの外は壁ではありません。</summary>
		public static bool HitTestWall(this MapMassState[,] back, int x, int y)
		{
			// Outside coordinates report no wall rather than throwing, so callers may probe one
			// cell beyond any edge.
			if(x < 0 || x >= back.GetLength(0) || y < 0 || y >= back.GetLength(1)) return false;
			return back[x, y].Property == BackViewProperty.Wall;
		}
	}
}
