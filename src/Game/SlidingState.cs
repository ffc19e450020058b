namespace WitchTravel4.Game {
    /// <summary>
    /// ぐだってるかどうか
    /// </summary>
    enum SlidingState {
        Not,
        NowSliding
    }
}
