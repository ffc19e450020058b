/*
 * Enumerates every enemy kind: ordinary enemies first, then twelve Boss members, three more bosses
 * and one final boss. Each of the 54 members carries an EnemyData attribute holding one integer.
 * Ordinary enemies use 1, 2, 3 or 5, the twelve Boss members 10, the next three bosses 15 and the
 * final boss 20. Members take default ordinals in declaration order, so inserting or reordering
 * one shifts the number of every later member.
 */
namespace WitchTravel4.Game {
    /// <summary>
    /// エネミはこんなかんじ。
    /// </summary>
    enum EnemyList {
        /// <summary>
        /// Bat is ordinal 0, and the ordinary enemies run through CrazyCloud at ordinal 37.
        /// </summary>
        [EnemyData(1)]
        Bat,                // コウモリ
        [EnemyData(2)]
        PumpkinMan,         // カボチャマン
        [EnemyData(1)]
        PumplinHead,        // カボチャン
        [EnemyData(1)]
        CannonCake,         // キャノンケーキ
        [EnemyData(1)]
        ChocolateKnight,    // チョコナイト
        [EnemyData(1)]
        BoundBallRed,       // バウンドボール赤
        [EnemyData(1)]
        BoundBallBlue,      // バウンドボール青
        [EnemyData(1)]
        Condor,             // コンドル
        [EnemyData(1)]
        Mimic,              // ミミック
        [EnemyData(1)]
        Meteor,             // 流星
        [EnemyData(1)]
        MeteorMaker,        // 流星メーカー
        [EnemyData(1)]
        UFOBlue,            // UFO青
        [EnemyData(1)]
        UFORed,             // UFO赤
        [EnemyData(1)]
        MiniFortress,       // 小要塞
        [EnemyData(2)]
        Mutant,             // ミュータント
        [EnemyData(1)]
        WallSticker,        // 壁人間
        /// <summary>
        /// MetalRabit and Gigantes carry 5, the largest value among the ordinary enemies.
        /// </summary>
        [EnemyData(5)]
        MetalRabit,         // メタルラビット
        [EnemyData(2)]
        Zombie,             // ゾンビ
        [EnemyData(1)]
        Mushroom,           // マッシュルーム
        [EnemyData(1)]
        EyeMushroom,        // マッシュルーム
        [EnemyData(1)]
        Skelton,            // スケルトン
        [EnemyData(1)]
        WormMan,            // ワームマン
        [EnemyData(1)]
        PinkGirl,           // ピンク少女
        [EnemyData(1)]
        LadyKnightRage,     // レディ騎士激怒
        [EnemyData(1)]
        PillarKnight,       // 柱騎士
        [EnemyData(1)]
        MegaBurner,         // マガバーナー
        [EnemyData(2)]
        FlameTower,         // フレイムタワー
        [EnemyData(1)]
        RedSlime,           // レッドスライム
        [EnemyData(1)]
        FlameMaker,         // フレイムメーカー
        [EnemyData(2)]
        Sherbet,            // シャーベット
        [EnemyData(1)]
        Icicle,             // アイシクル
        [EnemyData(1)]
        BlueSlime,          // ブルースライム
        [EnemyData(5)]
        Gigantes,           // ギガンテス
        [EnemyData(1)]
        Cannon,             // キャノン
        [EnemyData(1)]
        SnowMan,            // 雪だるま
        [EnemyData(1)]
        Satellite,          // 人工衛星
        /// <summary>
        /// Vomitor is the only member carrying 3.
        /// </summary>
        [EnemyData(3)]
        Vomitor,            // バミトリ
        [EnemyData(1)]
        CrazyCloud,         // クラウド
        /// <summary>
        /// The boss block starts here at ordinal 38, and BossMaid through BossWitch all carry 10.
        /// </summary>
        [EnemyData(10)]
        BossMaid,           // メイド       1
        [EnemyData(10)]
        BossLie,            // 嘘          2
        [EnemyData(10)]
        BossStar,           // 星          3
        [EnemyData(10)]
        BossMachine,        // 機械         4
        [EnemyData(10)]
        BossHorror,         // 恐怖         5
        [EnemyData(10)]
        BossQueen,          // 女王         6
        [EnemyData(10)]
        BossBurning,        // 灼熱         7
        [EnemyData(10)]
        BossBlizzard,       // 猛吹雪       8
        [EnemyData(10)]
        BossSanta,          // 雪の使者     9
        [EnemyData(10)]
        BossAstro,          // 宇宙        10
        [EnemyData(10)]
        BossPhobia,         // 不安        11
        [EnemyData(10)]
        BossWitch,          // 魔女        12
        /// <summary>
        /// The next three bosses, ordinals 50 to 52, carry 15.
        /// </summary>
        [EnemyData(15)]
        BossSylpeedLisa,    // シルピード&リサ
        [EnemyData(15)]
        BossThunderCola,    // サンダー&コーラ
        [EnemyData(15)]
        BossCokarnBussas,   // コークン&ブザス
        /// <summary>
        /// Last member, ordinal 53, with 20, the largest EnemyData value.
        /// </summary>
        [EnemyData(20)]
        FinalBossProtectZero // プロテクトゼロ
    }
}
