/*
 * Fades a white rectangle covering the whole window in over 20 ticks and back out over the next
 * 20, then replaces the displayed scene with the ending scene on tick 41.
 */
namespace WitchTravel4.Game
{
	using Gui;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>エンディングを表示する前の演出シーンです</summary>
	sealed class EndingBeforeScene : Scene
	{
		/// <summary>
		/// 経過時間を取得します
		/// </summary>
		private int time;

		/// <summary>
		/// 新しくエンディング前を作成します。
		/// </summary>
		public EndingBeforeScene()
		{
		}

		/// <summary>毎フレーム呼ばれます</summary>
		protected override void Tick()
		{
			using(DrawingContext dc = this.RenderOpen())
			{
				//・エンディングが始まる前

				//エンディング前シーンの経過時間を変更します。
				this.time++;

				// Ticks 1 to 20 raise opacity in steps of 0.05, so tick 10 gives 10*5/100 = 0.5
				// and tick 20 reaches full white.
				if(this.time <= 20)
				{
					//* フェードインの場合 *//

					//表示が切り替わっていく速度を計算する
					float opacity = this.time * 5 / 100f;
					dc.PushOpacity(opacity);
					//一時的に画面を白くしてしまう
					dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, Program.WindowWidth, Program.WindowHeight));
					// Pop ends the pushed opacity so it does not carry over to later drawing in
					// this context.
					dc.Pop();
				
				}
				else if(this.time <= 40)
				{
					//* フェードアウトの場合 *//

					//表示が切り替わっていく速度を計算する
					float opacity = ((100 - ((this.time - 20) * 5)) / 100f);
					// From tick 21 the opacity falls again, so tick 30 gives (100 - 50)/100 = 0.5
					// and tick 40 gives 0.
					dc.PushOpacity(opacity);
					//一時的に画面を白くしてしまう
					dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, Program.WindowWidth, Program.WindowHeight));
					dc.Pop();
				}
				else
				{
					//* フェードアウトが終わった場合 *//

					//エンディングを表示するシーンに移行する
					Display.Instance.Scene = new EndingScene();
				}

			}



		}
		
	}
}
