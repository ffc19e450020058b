/*
 * Names the game's background music tracks as 26 members with implicit values from 0 (Opening) to
 * 25 (Ending), so inserting or reordering a member changes the number of every later track.
 */
namespace WitchTravel4.Game.Resource {
    /// <summary>
    /// BGMのリスト
    /// </summary>
    enum BGMList {
        // メタ的なやつ
        Opening,
        Title,
        StageSelect,
        GameOver,
        StageClear,
        // 基本ステージ
        MaidStage,
        LieStage,
        StarStage,
        MachineStage,
        HorrorStage,
        QueenStage,
        BurningStage,
        BlizzardStage,
        SantaStage,
        AstroStage,
        PhobiaStage,
        WitchStage,
        // ラスステ
        LastStage1,
        LastStage2,
        LastStage3,
        LastStage4,
        BossBattle1,
        BossBattle2,
        BossBattle3,
        Lastbattle,
        // エンディング
        Ending,
    }
}
