/*
 * Checks the FPS and window-size tables and the default window size, and turns off parallel runs
 * for the whole test assembly.
 */
using WitchTravel4.Game;
using Xunit;

// StagePlayData、PlayerState などの唯一のインスタンスと作業フォルダを共有するため、並列に実行しない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WitchTravel4.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void FpsAndWindowSizeTablesGiveTheirNumbers()
		{
			Assert.Equal(60, FPSCount.FPS60.GetNum());
			Assert.Equal(15, FPSCount.FPS15.GetNum());
			Assert.Equal(1.0, WindowSizePercent.Of100.GetNum());
			Assert.Equal(0.25, WindowSizePercent.Of25.GetNum());
			Assert.Equal(WindowSizePercent.Of100, ConfigData.Instance.WindowSizePercent);
		}
	}
}
