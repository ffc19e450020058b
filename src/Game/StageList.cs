/*
 * Lists the selectable stages, and each member carries three attributes: a select-screen bitmap
 * from BitmapResourceList, a StageClassification group, and StageData with a display name. The
 * first twelve members also pass a StageSecretItem to StageData. Eight stages are First and four
 * are Second. The last four stages each have their own Last group and share the Boss15 image.
 * Ordinals run 0 to 15 in declaration order.
 */
using System.Linq;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game {
    /// <summary>
    /// 基本ステージのリスト
    /// </summary>
    enum StageList {
        /// <summary>
        /// MaidStage is ordinal 0 and uses Boss0, and each stage through WitchStage uses the BossN
        /// image matching its ordinal, up to Boss11.
        /// </summary>
        [StageSelectImage(BitmapResourceList.Boss0)]
        [StageClassification(StageClassification.First)]
        [StageData("メイド", StageSecretItem.MagicJet)]
        MaidStage,
        [StageSelectImage(BitmapResourceList.Boss1)]
        [StageClassification(StageClassification.First)]
        [StageData("ライ", StageSecretItem.HPAutoHeel)]
        LieStage,
        [StageSelectImage(BitmapResourceList.Boss2)]
        [StageClassification(StageClassification.First)]
        [StageData("スター", StageSecretItem.HPAllHeel)]
        StarStage,
        [StageSelectImage(BitmapResourceList.Boss3)]
        [StageClassification(StageClassification.First)]
        [StageData("マシーン", StageSecretItem.MPAllHeel)]
        MachineStage,
        [StageSelectImage(BitmapResourceList.Boss4)]
        [StageClassification(StageClassification.First)]
        [StageData("ホラー", StageSecretItem.MetalBoomerang)]
        HorrorStage,
        [StageSelectImage(BitmapResourceList.Boss5)]
        [StageClassification(StageClassification.First)]
        [StageData("クイーン", StageSecretItem.SlashKnife)]
        QueenStage,
        [StageSelectImage(BitmapResourceList.Boss6)]
        [StageClassification(StageClassification.First)]
        [StageData("バーニング", StageSecretItem.PowerShot)]
        BurningStage,
        [StageSelectImage(BitmapResourceList.Boss7)]
        [StageClassification(StageClassification.First)]
        [StageData("ブリザード", StageSecretItem.MagicLift)]
        BlizzardStage,
        /// <summary>
        /// SantaStage starts the Second group at ordinal 8.
        /// </summary>
        [StageSelectImage(BitmapResourceList.Boss8)]
        [StageClassification(StageClassification.Second)]
        [StageData("サンタ", StageSecretItem.ItemGetter)]
        SantaStage,
        [StageSelectImage(BitmapResourceList.Boss9)]
        [StageClassification(StageClassification.Second)]
        [StageData("アストロ", StageSecretItem.HPAllHeel)]
        AstroStage,
        [StageSelectImage(BitmapResourceList.Boss10)]
        [StageClassification(StageClassification.Second)]
        [StageData("フォビア", StageSecretItem.MPAllHeel)]
        PhobiaStage,
        [StageSelectImage(BitmapResourceList.Boss11)]
        [StageClassification(StageClassification.Second)]
        [StageData("ウィッチ", StageSecretItem.MPAutoHeel)]
        WitchStage,
        /// <summary>
        /// From here StageData gets only a name, with no StageSecretItem argument.
        /// </summary>
        [StageSelectImage(BitmapResourceList.Boss15)]
        [StageClassification(StageClassification.Last1)]
        [StageData("ラスト1")]
        LastStage1,
        [StageSelectImage(BitmapResourceList.Boss15)]
        [StageClassification(StageClassification.Last2)]
        [StageData("ラスト2")]
        LastStage2,
        [StageSelectImage(BitmapResourceList.Boss15)]
        [StageClassification(StageClassification.Last3)]
        [StageData("ラスト3")]
        LastStage3,
        [StageSelectImage(BitmapResourceList.Boss15)]
        [StageClassification(StageClassification.Last4)]
        [StageData("ラスト4")]
        LastStage4
    }
}
