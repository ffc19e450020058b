/*
 * Binds each input to one WPF Key via Value: four arrows, Z, X and Escape. Unlike the other enums
 * here, it is public.
 */
using System.Windows.Input;

namespace WitchTravel4.Game {
    /// <summary>
    /// 入力キーたち
    /// </summary>
    public enum UseKey {
        [Value(Key.Up)]
        UpKey,
        [Value(Key.Down)]
        DownKey,
        [Value(Key.Right)]
        RightKey,
        [Value(Key.Left)]
        LeftKey,
        [Value(Key.Z)]
        OkayKey,
        [Value(Key.X)]
        CancelKey,
        [Value(Key.Escape)]
        PauseKey
    }
}
