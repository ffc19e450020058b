using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game {
    /// <summary>
    /// FPSのカウントをアプリケーションに明示してもらいます。
    /// </summary>
    public enum FPSCount {
        [Value(33)]
        Num30,
        [Value(16)]
        Num60
    }
}
