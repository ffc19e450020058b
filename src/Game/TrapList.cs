namespace WitchTravel4.Game {
    /// <summary>
    /// 仕掛けの一覧
    /// </summary>
    enum TrapList {
        BeatupWall,     // ぶち抜き壁
        Needle,         // 針床
        SnowBoardRide,  // スノボ開始地点
        SnowBoardSpeedUp,   // スノボ加速地点
        SnowBoardDelete,    // スノボ消滅地点
        JumpSign,       // われめ
        SlidingSign,    // すべりダイ注意
        StarLift,       // 星リフト
        BreakStarLift,  // 崩れ星リフト
        BeltConveyer,   // ベルトコンベア
        IronBall,       // 鉄球
        GhostLift1,     // 透明リフト
        GhostLift2,     // 透明リフト（高速）
        GhostLift3,     // 透明リフト（低速）
        WindWeak,       // 弱い風
        WindStrong,     // 強い風
        BurningCannon,  // バーニングキャノン
        IceWall         // アイス壁
    }
}
