namespace WitchTravel4.Game {
    /// <summary>
    /// 風強さ
    /// </summary>
    enum Wind {
        Not, Weak, Strong
    }
}
