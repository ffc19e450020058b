namespace WitchTravel4.Game {
    /// <summary>
    /// 入力キーたち
    /// </summary>
    public enum UseKey {
        UpKey, DownKey, RightKey, LeftKey,
        OkayKey, CancelKey, PauseKey
    }
}
