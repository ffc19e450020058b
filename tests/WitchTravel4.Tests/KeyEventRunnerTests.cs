/*
 * Checks the per-frame key states. KeyChange records a physical key. Each StartCheck then moves a
 * held bound key to StartPress on the first frame, Pressing afterwards, and NoPress once it is
 * released. An unbound key changes none of the seven entries.
 */
using System.Windows.Input;
using WitchTravel4.Game;
using Xunit;

namespace WitchTravel4.Tests
{
	public class KeyEventRunnerTests
	{
		[Fact]
		public void HeldKeyStartsThenKeepsPressingUntilReleased()
		{
			var okay = KeyEventRunner.Keys[UseKey.OkayKey];
			// Z is bound to the okay key.
			KeyEventRunner.KeyChange(Key.Z, true);

			okay.StartCheck();
			Assert.Equal(KeyPressState.StartPress, okay.State);
			Assert.True(okay.IsKeyDown());
			Assert.False(okay.IsKeyUp());
			okay.StartCheck();
			Assert.Equal(KeyPressState.Pressing, okay.State);
			okay.StartCheck();
			Assert.Equal(KeyPressState.Pressing, okay.State);

			KeyEventRunner.KeyChange(Key.Z, false);
			okay.StartCheck();
			Assert.Equal(KeyPressState.NoPress, okay.State);
			Assert.False(okay.IsKeyDown());
			Assert.True(okay.IsKeyUp());
		}

		[Fact]
		public void UnboundKeyChangesNothing()
		{
			KeyEventRunner.KeyChange(Key.A, true);
			foreach (var e in KeyEventRunner.Keys.Values) e.StartCheck();
			KeyEventRunner.KeyChange(Key.A, false);

			Assert.Equal(7, KeyEventRunner.Keys.Count);
			Assert.All(KeyEventRunner.Keys.Values, e => Assert.Equal(KeyPressState.NoPress, e.State));
		}
	}
}
