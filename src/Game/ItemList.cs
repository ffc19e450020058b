/*
 * Item kinds, numbered 0 to 4 by default declaration order.
 */
namespace WitchTravel4.Game {
    /// <summary>
    /// アイテムリスト
    /// </summary>
    enum ItemList {
        HpHeel,
        MpHeel,
        OneUp,
        ContinuePoint,
        SecretItem
    }
}
