/*
 * Lists the player's weapons, each tagged with a name and an MP cost, and reads those tags through
 * extension methods backed by one table built when the class initializes. Names of weapons other
 * than NormalShot stay hidden until the stage-clear data shows the paired stage cleared with its
 * secret item taken.
 */
namespace WitchTravel4.Game
{
	using System;
	using System.Collections.Generic;

	enum PlayerWeapon
	{
		[Value("なし", 0)]
		NormalShot,

		[Value("ほうき", 20)]
		MagicJet,

		[Value("メイド日傘たて", 10)]
		MagicLift,

		[Value("鉄球", 30)]
		MetalBoomerang,

		[Value("パワー霊夢", 30)]
		PowerShot,

		[Value("ケーキ", 20)]
		SlashKnife,

		[Value("ふくびき", 40)]
		ItemGetter
	}

	static class PlayerWeaponEx
	{
		/// <summary>
		/// Item1 is read as the name and Item2 as the MP cost; only NormalShot has cost 0, so
		/// IsCheckUseMp is false for it alone.
		/// </summary>
		static readonly Dictionary<PlayerWeapon, Tuple<String, Int32>> data = ValueAttribute.LoadDict<PlayerWeapon, ValueAttribute, String, Int32>();

        /// <summary>
        /// ﾌﾟﾚｲﾔｰの武器に対応する文字列を取得します。
        /// </summary>
        public static string GetString(this PlayerWeapon pw)
        {
            if (pw != PlayerWeapon.NormalShot)
            {
                Dictionary<StageList, StageClearInfo> info = StagePlayData.Instance.StageClearState;
                var list = StageList.MaidStage;
                switch (pw)
                {
                    case PlayerWeapon.ItemGetter: list = StageList.SantaStage; break;
                    case PlayerWeapon.MagicJet: list = StageList.MaidStage; break;
                    case PlayerWeapon.MetalBoomerang: list = StageList.HorrorStage; break;
                    case PlayerWeapon.SlashKnife: list = StageList.QueenStage; break;
                    case PlayerWeapon.PowerShot: list = StageList.BurningStage; break;
                    case PlayerWeapon.MagicLift: list = StageList.BlizzardStage; break;
                }

                // Both flags are required, and the shown name comes from the stage's secret item
                // rather than this enum's attribute; a stage missing from StageClearState makes
                // the indexer throw KeyNotFoundException.
                if (info[list].IsStageClear && info[list].IsGetSecretItem) { return list.GetSecretItem().GetName(); }
                else return "???";
            }

            return data[pw].Item1;
        }

		/// <summary>このプレイヤーの武器の通常弾の MP の消費量を取得します。</summary>
		public static int GetUseMp(this PlayerWeapon pw) { return data[pw].Item2; }

		/// <summary>この攻撃が MP を使うかどうかを取得します。</summary>
		public static Boolean IsCheckUseMp(this PlayerWeapon pw) { return data[pw].Item2 > 0; }
	}
}
