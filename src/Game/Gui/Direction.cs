/*
 * Tags each side with a signed unit Value: Left -1, Right +1.
 */
namespace WitchTravel4.Game.Gui {
    /// <summary>
    /// 左右
    /// </summary>
    enum Direction {
        [Value(-1)]
        Left,
        [Value(1)]
        Right
    }
}
