/*
 * Plays the stage-clear music and shows a title, then waits until the OK key is in its StartPress
 * state. At that point it marks the current stage cleared and, under a condition, a paired
 * follow-up stage too. It then saves and returns to stage selection. The save comes after every
 * flag is set, so the saved data includes them.
 */
namespace WitchTravel4.Game
{
	using Gui;
	using Resource;
	using System.Windows.Media;

	/// <summary>ステージクリアです。</summary>
	sealed class StageClearScene : Scene
	{
		/// <summary>
		/// 新しくステージクリアを作成します。
		/// </summary>
		public StageClearScene()
		{
			//**BGMの再生
			BGMPlayer.Instance.Play(BGMList.StageClear);

			//*** ステージクリアテキストの表示
			Children.Add(new TextContent
			{
				Text = "ステージクリア",
				Size = 20,
				Brush = Brushes.Aqua,
				X = 120,
				Y = 50,
			});
		}

		/// <summary>
		/// 毎フレーム呼ばれます
		/// </summary>
		protected override void Tick()
		{
			//*** ステージクリアシーンで OkayKey が押されたら
			if (KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
			{
				var stagePlayDataInstance = StagePlayData.Instance;
				// The map's stage number is cast straight to StageList, so it must match that
				// enum's values.
				var stageList = (StageList)MapData.Instance.StageNum;
				stagePlayDataInstance.StageClearState[stageList].IsStageClear = true;

				// This runs only when IsCanPlaySecondStage returns true. Clearing either stage of
				// a pair then also flags a third stage: Maid or Lie sets Witch, Star or Machine
				// sets Phobia, Horror or Queen sets Santa, and Burning or Blizzard sets Astro. Any
				// other stage adds nothing.
				if(stagePlayDataInstance.IsCanPlaySecondStage())
				{
					if(
						(stageList == StageList.MaidStage) |
						(stageList == StageList.LieStage)
					)
					{
						stagePlayDataInstance.StageClearState[StageList.WitchStage].IsStageClear = true;
					}
					else if(
						(stageList == StageList.StarStage) |
						(stageList == StageList.MachineStage)
					)
					{
						stagePlayDataInstance.StageClearState[StageList.PhobiaStage].IsStageClear = true;
					}
					else if(
						(stageList == StageList.HorrorStage) |
						(stageList == StageList.QueenStage)
					)
					{
						stagePlayDataInstance.StageClearState[StageList.SantaStage].IsStageClear = true;
					}
					else if(
						(stageList == StageList.BurningStage) |
						(stageList == StageList.BlizzardStage)
					)
					{
						stagePlayDataInstance.StageClearState[StageList.AstroStage].IsStageClear = true;
					}

				}

				// セーブ
				SaveData.Save();
				//*** シーンを切り替える
				Display.Instance.Scene = new StageSelectScene(false);
			}
		}
	}
}
