/*
 * Game-over screen: the constructor starts the game-over music, resets the life count to its
 * default and adds the title text, and each tick waits for the OK key.
 */
using System.Windows.Media;

using WitchTravel4.Game.Gui;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game
{
	/// <summary>
	/// ゲームオーバー画面のシーンを表します。
	/// </summary>
	sealed class GameOverScene : Scene
	{
		/// <summary>
		/// GameOverScene クラスの新しいインスタンスを初期化します。
		/// </summary>
		public GameOverScene()
		{
			BGMPlayer.Instance.Play( BGMList.GameOver );
			PlayerState.Instance.Life = PlayerState.Default.DefaultLife;
			this.Children.Add( new TextContent() { Text = "ゲームオーバー", Size = 20, Brush = Brushes.Aqua, X = 120, Y = 50 } );
		}

		protected override void Tick()
		{
			if ( KeyEventRunner.Keys[ UseKey.OkayKey ].State == KeyPressState.StartPress )
			{
				// Only a fresh press counts; the current stage's secret item is forfeited before
				// returning to stage selection.
				StagePlayData.Instance.StageClearState[ ( StageList )MapData.Instance.StageNum ].IsGetSecretItem = false;
				Display.Instance.Scene = new StageSelectScene( false );
			}
		}
	}
}
