/*
 * Defines every bitmap image as an enum member whose BitmapResourcePath attribute holds a relative
 * path without extension and whose BitmapResourceSize attribute holds two size numbers, so adding
 * an image means adding one member with both attributes. Members take implicit values from 0 in
 * declaration order, 111 in all, which makes position significant: inserting an entry shifts the
 * integer value of every member after it. Entries are grouped by path prefix, with folder-less
 * screen images first, then items, map chips, traps, enemies and bosses, and shots.
 */
namespace WitchTravel4.Game.Resource {
    /// <summary>
    /// ビットマップ画像定義。
    /// </summary>
    enum BitmapResourceList {
        /// <summary>
        /// Player has value 0 and uses the size pair 20, 24, which recurs for Door, Trap0, several
        /// enemies and almost all bosses; the most common pair in this enum is 20, 12.
        /// </summary>
        [BitmapResourcePath("player")]
        [BitmapResourceSize(20, 24)]
        Player,
        /// <summary>
        /// Title has the largest pair, 260, 70, and StageSelectMass below it the square 60, 60;
        /// neither follows the 20-wide pattern most other entries use.
        /// </summary>
        [BitmapResourcePath("title")]
        [BitmapResourceSize(260, 70)]
        Title,
        [BitmapResourcePath("stageSelectMass")]
        [BitmapResourceSize(60, 60)]
        StageSelectMass,
        [BitmapResourcePath("door")]
        [BitmapResourceSize(20, 24)]
        Door,
        [BitmapResourcePath("blood")]
        [BitmapResourceSize(20, 12)]
        Blood,
        /// <summary>
        /// JumpSign and SlidingSign are the only entries with the pair 52, 19, and both sit at
        /// top-level paths with no folder prefix, like the entries above them.
        /// </summary>
        [BitmapResourcePath("jumpSign")]
        [BitmapResourceSize(52, 19)]
        JumpSign,
        [BitmapResourcePath("slidingSign")]
        [BitmapResourceSize(52, 19)]
        SlidingSign,
        /// <summary>
        /// Life has the smallest pair, 10, 5, and is the last folder-less entry at value 7; Item0
        /// follows with value 8.
        /// </summary>
        [BitmapResourcePath("life")]
        [BitmapResourceSize(10, 5)]
        Life,
        /// <summary>
        /// Item0 through Item3 and SercreItem all live under the アイテム/ prefix and share the pair
        /// 20, 12, with file names item0 to item3 matching the member numbers.
        /// </summary>
        [BitmapResourcePath("アイテム/item0")]
        [BitmapResourceSize(20, 12)]
        Item0,
        [BitmapResourcePath("アイテム/item1")]
        [BitmapResourceSize(20, 12)]
        Item1,
        [BitmapResourcePath("アイテム/item2")]
        [BitmapResourceSize(20, 12)]
        Item2,
        [BitmapResourcePath("アイテム/item3")]
        [BitmapResourceSize(20, 12)]
        Item3,
        /// <summary>
        /// The member name SercreItem and its file name secret are independent: the attribute
        /// string alone carries the path, so renaming the member leaves the path unchanged.
        /// </summary>
        [BitmapResourcePath("アイテム/secret")]
        [BitmapResourceSize(20, 12)]
        SercreItem,
        /// <summary>
        /// MapChip0 through MapChip15 are sixteen consecutive members, values 13 to 28, under
        /// マップチップ/ with the pair 20, 12; because they are contiguous, enum arithmetic such as
        /// MapChip0 + 5 yields MapChip5, as long as no member is inserted inside the block.
        /// </summary>
        [BitmapResourcePath("マップチップ/mapChip0")]
        [BitmapResourceSize(20, 12)]
        MapChip0,
        [BitmapResourcePath("マップチップ/mapChip1")]
        [BitmapResourceSize(20, 12)]
        MapChip1,
        [BitmapResourcePath("マップチップ/mapChip2")]
        [BitmapResourceSize(20, 12)]
        MapChip2,
        [BitmapResourcePath("マップチップ/mapChip3")]
        [BitmapResourceSize(20, 12)]
        MapChip3,
        [BitmapResourcePath("マップチップ/mapChip4")]
        [BitmapResourceSize(20, 12)]
        MapChip4,
        [BitmapResourcePath("マップチップ/mapChip5")]
        [BitmapResourceSize(20, 12)]
        MapChip5,
        [BitmapResourcePath("マップチップ/mapChip6")]
        [BitmapResourceSize(20, 12)]
        MapChip6,
        [BitmapResourcePath("マップチップ/mapChip7")]
        [BitmapResourceSize(20, 12)]
        MapChip7,
        [BitmapResourcePath("マップチップ/mapChip8")]
        [BitmapResourceSize(20, 12)]
        MapChip8,
        [BitmapResourcePath("マップチップ/mapChip9")]
        [BitmapResourceSize(20, 12)]
        MapChip9,
        [BitmapResourcePath("マップチップ/mapChip10")]
        [BitmapResourceSize(20, 12)]
        MapChip10,
        [BitmapResourcePath("マップチップ/mapChip11")]
        [BitmapResourceSize(20, 12)]
        MapChip11,
        [BitmapResourcePath("マップチップ/mapChip12")]
        [BitmapResourceSize(20, 12)]
        MapChip12,
        [BitmapResourcePath("マップチップ/mapChip13")]
        [BitmapResourceSize(20, 12)]
        MapChip13,
        [BitmapResourcePath("マップチップ/mapChip14")]
        [BitmapResourceSize(20, 12)]
        MapChip14,
        [BitmapResourcePath("マップチップ/mapChip15")]
        [BitmapResourceSize(20, 12)]
        MapChip15,
        /// <summary>
        /// Trap0 through Trap9 sit under 仕掛け/ at values 29 to 38; Trap0 alone uses the taller pair
        /// 20, 24, while the other nine use 20, 12.
        /// </summary>
        [BitmapResourcePath("仕掛け/trap0")]
        [BitmapResourceSize(20, 24)]
        Trap0,
        [BitmapResourcePath("仕掛け/trap1")]
        [BitmapResourceSize(20, 12)]
        Trap1,
        [BitmapResourcePath("仕掛け/trap2")]
        [BitmapResourceSize(20, 12)]
        Trap2,
        [BitmapResourcePath("仕掛け/trap3")]
        [BitmapResourceSize(20, 12)]
        Trap3,
        [BitmapResourcePath("仕掛け/trap4")]
        [BitmapResourceSize(20, 12)]
        Trap4,
        [BitmapResourcePath("仕掛け/trap5")]
        [BitmapResourceSize(20, 12)]
        Trap5,
        [BitmapResourcePath("仕掛け/trap6")]
        [BitmapResourceSize(20, 12)]
        Trap6,
        [BitmapResourcePath("仕掛け/trap7")]
        [BitmapResourceSize(20, 12)]
        Trap7,
        [BitmapResourcePath("仕掛け/trap8")]
        [BitmapResourceSize(20, 12)]
        Trap8,
        [BitmapResourcePath("仕掛け/trap9")]
        [BitmapResourceSize(20, 12)]
        Trap9,
        /// <summary>
        /// Enemy0 through Enemy37 occupy values 39 to 76 under 敵/, with file names enemy0 to
        /// enemy37 matching the member numbers; their size pairs vary, so each entry's attribute
        /// must be checked rather than assumed.
        /// </summary>
        [BitmapResourcePath("敵/enemy0")]//bat
        [BitmapResourceSize(20, 12)]
        Enemy0,
        [BitmapResourcePath("敵/enemy1")]// pumpkinMan
        [BitmapResourceSize(20, 24)]
        Enemy1,
        [BitmapResourcePath("敵/enemy2")]// pumpkinHead
        [BitmapResourceSize(20, 12)]
        Enemy2,
        [BitmapResourcePath("敵/enemy3")]//cannonCake
        [BitmapResourceSize(20, 12)]
        Enemy3,
        [BitmapResourcePath("敵/enemy4")]//chocoKnight
        [BitmapResourceSize(20, 24)]
        Enemy4,
        [BitmapResourcePath("敵/enemy5")]//boundBallRed
        [BitmapResourceSize(20, 12)]
        Enemy5,
        [BitmapResourcePath("敵/enemy6")]
        [BitmapResourceSize(20, 12)]
        Enemy6,
        [BitmapResourcePath("敵/enemy7")]// condor
        [BitmapResourceSize(20, 12)]
        Enemy7,
        [BitmapResourcePath("敵/enemy8")]// minik
        [BitmapResourceSize(20, 12)]
        Enemy8,
        [BitmapResourcePath("敵/enemy9")]
        [BitmapResourceSize(20, 12)]
        Enemy9,
        [BitmapResourcePath("敵/enemy10")]//ufoBlue
        [BitmapResourceSize(20, 12)]
        Enemy10,
        [BitmapResourcePath("敵/enemy11")]//ufored enemy11
        [BitmapResourceSize(20, 12)]
        Enemy11,
        [BitmapResourcePath("敵/enemy12")]// miniFortress
        [BitmapResourceSize(20, 12)]
        Enemy12,
        [BitmapResourcePath("敵/enemy13")]//Mutant
        [BitmapResourceSize(20, 12)]
        Enemy13,
        [BitmapResourcePath("敵/enemy14")]//wallSticker
        [BitmapResourceSize(20, 12)]
        Enemy14,
        [BitmapResourcePath("敵/enemy15")]
        [BitmapResourceSize(20, 12)]
        Enemy15,
        /// <summary>
        /// Enemy16 uses 40, 36, twice the usual 20 in its first number and three times 12 in its
        /// second.
        /// </summary>
        [BitmapResourcePath("敵/enemy16")]//metalRabit
        [BitmapResourceSize(40, 36)]
        Enemy16,
        [BitmapResourcePath("敵/enemy17")]//zombie
        [BitmapResourceSize(20, 24)]
        Enemy17,
        [BitmapResourcePath("敵/enemy18")]//mushroom
        [BitmapResourceSize(20, 24)]
        Enemy18,
        [BitmapResourcePath("敵/enemy19")]// eyeMushroom
        [BitmapResourceSize(20, 24)]
        Enemy19,
        [BitmapResourcePath("敵/enemy20")]// skelton
        [BitmapResourceSize(20, 24)]
        Enemy20,
        [BitmapResourcePath("敵/enemy21")]// wormMan
        [BitmapResourceSize(20, 12)]
        Enemy21,
        [BitmapResourcePath("敵/enemy22")]// pinkGirl
        [BitmapResourceSize(20, 24)]
        Enemy22,
        [BitmapResourcePath("敵/enemy23")]//LadyNIgthRage
        [BitmapResourceSize(20, 24)]
        Enemy23,
        /// <summary>
        /// Enemy24 is the only 20-wide enemy whose second number is 36.
        /// </summary>
        [BitmapResourcePath("敵/enemy24")]// pillarKnight
        [BitmapResourceSize(20, 36)]
        Enemy24,
        [BitmapResourcePath("敵/enemy25")]//magaburner
        [BitmapResourceSize(20, 12)]
        Enemy25,
        [BitmapResourcePath("敵/enemy26")]// flame tower
        [BitmapResourceSize(20, 12)]
        Enemy26,
        [BitmapResourcePath("敵/enemy27")]//redslime
        [BitmapResourceSize(20, 12)]
        Enemy27,
        [BitmapResourcePath("敵/enemy28")]//flmeMaker
        [BitmapResourceSize(20, 12)]
        Enemy28,
        [BitmapResourcePath("敵/enemy29")]//sherbest
        [BitmapResourceSize(20, 24)]
        Enemy29,
        [BitmapResourcePath("敵/enemy30")]//icicle
        [BitmapResourceSize(20, 24)]
        Enemy30,
        [BitmapResourcePath("敵/enemy31")]//blueslime
        [BitmapResourceSize(20, 12)]
        Enemy31,
        [BitmapResourcePath("敵/enemy32")]// gigantes
        [BitmapResourceSize(40, 46)]
        Enemy32,
        /// <summary>
        /// Enemy33 keeps the common second number 12 but doubles the first to 40; Enemy36 below
        /// uses 40, 24.
        /// </summary>
        [BitmapResourcePath("敵/enemy33")]// cannon
        [BitmapResourceSize(40, 12)]
        Enemy33,
        [BitmapResourcePath("敵/enemy34")]// snowman
        [BitmapResourceSize(20, 24)]
        Enemy34,
        [BitmapResourcePath("敵/enemy35")]//satellite
        [BitmapResourceSize(20, 12)]
        Enemy35,
        [BitmapResourcePath("敵/enemy36")]//vomitor
        [BitmapResourceSize(40, 24)]
        Enemy36,
        [BitmapResourcePath("敵/enemy37")]//cloud
        [BitmapResourceSize(20, 12)]
        Enemy37,
        /// <summary>
        /// Boss0 through Boss15 share the 敵/ prefix with the enemies but use boss file names,
        /// values 77 to 92, and all use 20, 24 except Boss14.
        /// </summary>
        [BitmapResourcePath("敵/boss0")]//maid
        [BitmapResourceSize(20, 24)]
        Boss0,
        [BitmapResourcePath("敵/boss1")]//lie
        [BitmapResourceSize(20, 24)]
        Boss1,
        [BitmapResourcePath("敵/boss2")]//star
        [BitmapResourceSize(20, 24)]
        Boss2,
        [BitmapResourcePath("敵/boss3")]//macine
        [BitmapResourceSize(20, 24)]
        Boss3,
        [BitmapResourcePath("敵/boss4")]//horror
        [BitmapResourceSize(20, 24)]
        Boss4,
        [BitmapResourcePath("敵/boss5")]//queen
        [BitmapResourceSize(20, 24)]
        Boss5,
        [BitmapResourcePath("敵/boss6")]
        [BitmapResourceSize(20, 24)]
        Boss6,
        [BitmapResourcePath("敵/boss7")]
        [BitmapResourceSize(20, 24)]
        Boss7,
        [BitmapResourcePath("敵/boss8")]
        [BitmapResourceSize(20, 24)]
        Boss8,
        [BitmapResourcePath("敵/boss9")]
        [BitmapResourceSize(20, 24)]
        Boss9,
        [BitmapResourcePath("敵/boss10")]
        [BitmapResourceSize(20, 24)]
        Boss10,
        [BitmapResourcePath("敵/boss11")]
        [BitmapResourceSize(20, 24)]
        Boss11,
        [BitmapResourcePath("敵/boss12")]//shilpede&lisa
        [BitmapResourceSize(20, 24)]
        Boss12,
        [BitmapResourcePath("敵/boss13")]//thunder&cola
        [BitmapResourceSize(20, 24)]
        Boss13,
        /// <summary>
        /// Boss14 uses 40, 48, exactly double Boss0's 20, 24 in both numbers.
        /// </summary>
        [BitmapResourcePath("敵/boss14")]//cockun&busasu
        [BitmapResourceSize(40, 48)]
        Boss14,
        [BitmapResourcePath("敵/boss15")]//プロテクトゼロ。
        [BitmapResourceSize(20, 24)]
        Boss15,
        /// <summary>
        /// PlayerShot0 through PlayerShot5, values 93 to 98, and the enemy shots after them all sit
        /// under the 弾/ prefix; PlayerShot0 is the widest shot at 40, 12.
        /// </summary>
        [BitmapResourcePath("弾/playerShot0")]//チャージ？
        [BitmapResourceSize(40, 12)]
        PlayerShot0,
        [BitmapResourcePath("弾/playerShot1")]
        [BitmapResourceSize(20, 12)]
        PlayerShot1,
        [BitmapResourcePath("弾/playerShot2")]
        [BitmapResourceSize(20, 12)]
        PlayerShot2,
        /// <summary>
        /// PlayerShot3 is the one player shot with the narrow, tall pair 10, 24, the same pair
        /// EnemyShot1 uses.
        /// </summary>
        [BitmapResourcePath("弾/playerShot3")]
        [BitmapResourceSize(10, 24)]
        PlayerShot3,
        [BitmapResourcePath("弾/playerShot4")]
        [BitmapResourceSize(20, 12)]
        PlayerShot4,
        [BitmapResourcePath("弾/playerShot5")]
        [BitmapResourceSize(20, 12)]
        PlayerShot5,//チャージ完了
        /// <summary>
        /// EnemyShot0 through EnemyShot11 occupy values 99 to 110; the square pair 10, 10 is shared
        /// by EnemyShot0, EnemyShot3 and EnemyShot5 through EnemyShot7.
        /// </summary>
        [BitmapResourcePath("弾/enemyShot0")]// macine shot
        [BitmapResourceSize(10, 10)]
        EnemyShot0,
        [BitmapResourcePath("弾/enemyShot1")]
        [BitmapResourceSize(10, 24)]
        EnemyShot1,
        /// <summary>
        /// EnemyShot2 uses 20, 20, as do EnemyShot9 and EnemyShot11.
        /// </summary>
        [BitmapResourcePath("弾/enemyShot2")]// queen shot
        [BitmapResourceSize(20, 20)]
        EnemyShot2,
        [BitmapResourcePath("弾/enemyShot3")]// bricks
        [BitmapResourceSize(10, 10)]
        EnemyShot3,
        /// <summary>
        /// EnemyShot4 has the pair 20, 10, which EnemyShot8 and EnemyShot10 also use.
        /// </summary>
        [BitmapResourcePath("弾/enemyShot4")]// bricks reboun
        [BitmapResourceSize(20, 10)]
        EnemyShot4,
        [BitmapResourcePath("弾/enemyShot5")]
        [BitmapResourceSize(10, 10)]
        EnemyShot5,
        [BitmapResourcePath("弾/enemyShot6")]
        [BitmapResourceSize(10, 10)]
        EnemyShot6,
        [BitmapResourcePath("弾/enemyShot7")]
        [BitmapResourceSize(10, 10)]
        EnemyShot7,
        [BitmapResourcePath("弾/enemyShot8")]//雪
        [BitmapResourceSize(20, 10)]
        EnemyShot8,
        [BitmapResourcePath("弾/enemyShot9")]//雪タマ
        [BitmapResourceSize(20, 20)]
        EnemyShot9,
        [BitmapResourcePath("弾/enemyShot10")]// shilpede shot
        [BitmapResourceSize(20, 10)]
        EnemyShot10,
        /// <summary>
        /// EnemyShot11 is the last member, value 110, and has no trailing comma, so appending a new
        /// image requires adding a comma after it.
        /// </summary>
        [BitmapResourcePath("弾/enemyShot11")]
        [BitmapResourceSize(20, 20)]
        EnemyShot11
    }
}
