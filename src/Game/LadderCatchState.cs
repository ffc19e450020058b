namespace WitchTravel4.Game {
    /// <summary>
    /// はしごをつかんでいるか
    /// </summary>
    enum LadderCatchState {
        Not,
        NowCatch
    }
}
