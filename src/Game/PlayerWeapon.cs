using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game {
    /// <summary>
    /// プレーヤーが使ってくる武器たち
    /// </summary>
    enum PlayerWeapon {
        [Value("ノーマルショット", 0)]
        NormalShot,
        [Value("マジックジェット", 1)]
        MagicJet,
        [Value("メタルブーメラン", 2)]
        MetalBoomerang,
        [Value("スラッシュナイフ", 5)]
        SlashKnife,
        [Value("パワーショット", 5)]
        PowerShot,

        [Value("マジックリフト", 5)]
        MagicLift,

        [Value("アイテムゲット", 20)]
        ItemGetter
    }
}
