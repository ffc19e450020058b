/*
 * Tests the shared StagePlayData. Stages unlock in classes: eight first stages, then four second
 * stages, then the four last stages one at a time. SaveData round-trips the clear and secret-item
 * flags through save.dat in a WorkFolder. The stage, secret item and weapon names shown in menus
 * are also checked.
 */
using System;
using System.IO;
using WitchTravel4.Game;
using Xunit;

namespace WitchTravel4.Tests
{
	/// <summary>ステージ選択の解放の順番、コンティニュー、ステージ選択とメニューの文字列</summary>
	public class StageProgressTests
	{
		static readonly StageList[] firstStages =
		{
			StageList.MaidStage, StageList.LieStage, StageList.StarStage, StageList.MachineStage,
			StageList.HorrorStage, StageList.QueenStage, StageList.BurningStage, StageList.BlizzardStage
		};
		static readonly StageList[] secondStages = { StageList.SantaStage, StageList.AstroStage, StageList.PhobiaStage, StageList.WitchStage };
		static readonly StageList[] lastStages = { StageList.LastStage1, StageList.LastStage2, StageList.LastStage3, StageList.LastStage4 };

		[Fact]
		public void ClearingStagesOpensTheNextClassInTurn()
		{
			var data = StagePlayData.Instance;
			// Reset first, because other tests share the instance.
			data.Reset();

			foreach (var stage in firstStages)
			{
				Assert.Equal(StageClassification.First, data.GetProgress());
				Assert.True(data.IsCanPlay(stage));
				Assert.False(data.IsCanPlay(StageList.SantaStage));
				data.StageClearState[stage].IsStageClear = true;
				// A cleared stage can no longer be chosen.
				Assert.False(data.IsCanPlay(stage));
			}
			foreach (var stage in secondStages)
			{
				Assert.Equal(StageClassification.Second, data.GetProgress());
				Assert.True(data.IsCanPlay(stage));
				Assert.False(data.IsCanPlay(StageList.LastStage1));
				data.StageClearState[stage].IsStageClear = true;
				Assert.False(data.IsCanPlay(stage));
			}
			for (int i = 0; i < lastStages.Length; i++)
			{
				// The last stages open one by one: progress steps up from Last1 by i, and the next
				// last stage stays closed until this one is cleared.
				Assert.Equal(StageClassification.Last1 + i, data.GetProgress());
				Assert.True(data.IsCanPlay(lastStages[i]));
				if (i < lastStages.Length - 1) Assert.False(data.IsCanPlay(lastStages[i + 1]));
				data.StageClearState[lastStages[i]].IsStageClear = true;
				Assert.False(data.IsCanPlay(lastStages[i]));
			}
		}

		[Fact]
		public void ContinueGivesBackTheClearedStagesAndSecretItems()
		{
			using (new WorkFolder())
			{
				StagePlayData.Instance.Reset();
				StagePlayData.Instance.StageClearState[StageList.MaidStage].IsStageClear = true;
				StagePlayData.Instance.StageClearState[StageList.MaidStage].IsGetSecretItem = true;
				StagePlayData.Instance.StageClearState[StageList.StarStage].IsStageClear = true;
				// Reset before Load proves the flags come from the file rather than from memory.
				SaveData.Save();
				StagePlayData.Instance.Reset();

				Assert.True(SaveData.Load());
				var state = StagePlayData.Instance.StageClearState;
				Assert.True(state[StageList.MaidStage].IsStageClear);
				Assert.True(state[StageList.MaidStage].IsGetSecretItem);
				Assert.True(state[StageList.StarStage].IsStageClear);
				Assert.False(state[StageList.StarStage].IsGetSecretItem);
				Assert.False(state[StageList.LieStage].IsStageClear);
				// 16 = 8 first + 4 second + 4 last stages.
				Assert.Equal(16, state.Count);
			}
		}

		[Fact]
		public void ContinueReadsTheSaveFileThatAnotherProgramIsReading()
		{
			using (new WorkFolder())
			{
				StagePlayData.Instance.Reset();
				StagePlayData.Instance.StageClearState[StageList.LieStage].IsStageClear = true;
				SaveData.Save();
				StagePlayData.Instance.Reset();

				// OpenRead lets others read only, so Load must open save.dat for reading alone and
				// allow other readers.
				using (File.OpenRead("save.dat"))
				{
					Assert.True(SaveData.Load());
				}
				Assert.True(StagePlayData.Instance.StageClearState[StageList.LieStage].IsStageClear);
			}
		}

		[Fact]
		public void ContinueWithoutSaveFileFails()
		{
			using (new WorkFolder())
			{
				// Without save.dat, Load reports failure by returning false rather than throwing.
				Assert.False(SaveData.Load());
			}
		}

		[Fact]
		public void StageSelectTexts()
		{
			Assert.Equal("りえ", StageList.LieStage.GetStageName(false));
			Assert.Equal("ライ", StageList.LieStage.GetStageName(true));
			Assert.Equal("メイド", StageList.MaidStage.GetStageName(false));

			Assert.True(StageList.MaidStage.GetSecretItemNameFind());
			Assert.Equal("マジックジェット", StageList.MaidStage.GetSecretItem().GetName());
			Assert.False(StageList.LastStage1.GetSecretItemNameFind());
			// Asking for the secret item of a stage that has none throws MissingFieldException.
			Assert.Throws<MissingFieldException>(() => StageList.LastStage1.GetSecretItem());
		}

		[Fact]
		public void WeaponNameStaysHiddenUntilItsStageIsClearedWithTheSecretItem()
		{
			// maid is fetched before Reset yet still drives GetString later, so Reset must reset
			// the existing state objects rather than replace them.
			var maid = StagePlayData.Instance.StageClearState[StageList.MaidStage];
			StagePlayData.Instance.Reset();
			Assert.Equal("なし", PlayerWeapon.NormalShot.GetString());
			Assert.Equal("???", PlayerWeapon.MagicJet.GetString());

			maid.IsStageClear = true;
			// Clearing the stage alone is not enough; the secret item must also be taken.
			Assert.Equal("???", PlayerWeapon.MagicJet.GetString());

			maid.IsGetSecretItem = true;
			Assert.Equal("マジックジェット", PlayerWeapon.MagicJet.GetString());
			Assert.Equal("???", PlayerWeapon.ItemGetter.GetString());
		}
	}
}
