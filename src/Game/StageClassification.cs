/*
 * Groups stages as First, Second, and Last1 through Last4, numbered 0 to 5.
 */
namespace WitchTravel4.Game {
    /// <summary>
    /// ステージ分類
    /// </summary>
    enum StageClassification {
        First,
        Second,
        Last1,
        Last2,
        Last3,
        Last4
    }
}
