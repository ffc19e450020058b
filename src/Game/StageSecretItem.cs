/*
 * Secret item kinds handed out by stages, where every member except Not carries a Value display
 * string. Not is ordinal 0, and no StageList member names it.
 */
using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game {
    /// <summary>
    /// ステージクリア時に入手できるシークレットアイテム。
    /// 文章は変えても問題はないが、基本的に変更しないほうが良い。
    /// </summary>
    enum StageSecretItem {
        Not,
        [Value("マジックジェット")]
        MagicJet,
        [Value("HPリジェネレーション")]
        HPAutoHeel,
        [Value("HPヒール")]
        HPAllHeel,
        [Value("MPヒール")]
        MPAllHeel,
        [Value("メタルブーメラン")]
        MetalBoomerang,
        [Value("スラッシュナイフ")]
        SlashKnife,
        [Value("パワーショット")]
        PowerShot,
        [Value("マジックリフト")]
        MagicLift,
        [Value("アイテムゲット")]
        ItemGetter,
        [Value("MPリジェネレーション")]
        MPAutoHeel
    }
}
