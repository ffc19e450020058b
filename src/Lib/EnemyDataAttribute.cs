/*
 * Ties an HP value to EnemyList members through an attribute and returns it through an extension
 * method. The lookup reads a dictionary that ValueAttribute.LoadDict builds once.
 */
namespace WitchTravel4.Game
{
	using System.Collections.Generic;

	/// <summary>MapEnemies をどんな敵に指定したかの対応付けの属性を定義します。</summary>
	sealed class EnemyDataAttribute : ValueAttribute
	{
		/// <summary>
		/// 体力から敵テーブルのデータを作成します。
		/// </summary>
		/// <param name="hp">敵の体力</param>
		public EnemyDataAttribute(int hp)
			: base(hp)
		{
		}
	}

	/// <summary>EnemyList の拡張メソッドを提供します。</summary>
	static class EnemyListEx
	{
		private static Dictionary<EnemyList, int> hp = ValueAttribute.LoadDict<EnemyList, EnemyDataAttribute, int>();

		/// <summary>指定した敵の体力を取得します。</summary>
		/// <param name="enemy">敵</param>
		public static int GetHp(this EnemyList enemy)
		{
			// An enemy with no entry in the loaded dictionary makes the indexer throw
			// KeyNotFoundException.
			return hp[enemy];
		}
	}
}
