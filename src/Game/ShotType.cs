namespace WitchTravel4.Game {
    /// <summary>
    /// ショットの種別
    /// </summary>
    enum ShotType {
        Player, Enemy
    }
}
