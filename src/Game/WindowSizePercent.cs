using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game {
    /// <summary>
    /// アプリケーション画面の大きさ
    /// </summary>
    public enum WindowSizePercent {
        [Value(1.0)]
        Small,
        [Value(1.5)]
        Medium,
        [Value(2.0)]
        Big
    }
}
