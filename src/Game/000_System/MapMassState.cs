namespace WitchTravel4.Game
{
	using WitchTravel4.Game;

	enum BackViewProperty
	{
		[Value("back")]
		Back = 0,

		[Value("wall")]
		Wall = 1,

		[Value("ladder")]
		Ladder = 2
	}
}
