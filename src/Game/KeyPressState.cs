/*
 * Three key states, where default ordinals make NoPress 0 and Pressing 2.
 */
namespace WitchTravel4.Game {
    /// <summary>
    /// キーの押され状態
    /// </summary>
    enum KeyPressState {
        NoPress,
        StartPress,
        Pressing
    }
}
