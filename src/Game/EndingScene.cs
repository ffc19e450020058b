/*
 * Starts the ending music and, when end.dat exists, scrolls its lines up from below the window as
 * text. It returns to the title scene when the last line passes the top or the OK key is first
 * pressed. Without the file it goes to the title on the first tick.
 */
namespace WitchTravel4.Game
{
	using Gui;
	using Resource;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows;
	using System.Windows.Media;

	// エンディング内でのシーン
	sealed class EndingScene : Scene
	{
		// メッセージ本文ファイル
		private const string textFile = "end.dat";
		// メッセージ
		private readonly List<TextContent> message;

		/// <summary>新しくエンディングを作成します。</summary>
		public EndingScene()
		{
			// BGM再生
			BGMPlayer.Instance.Play(BGMList.Ending);

			// メッセージファイルがあるか
			if(File.Exists(textFile))
			{
				// メッセージ生成
				message = this.CreateMessage();
			}
		}

		/// <summary>
		/// Each line becomes a child text 20 units below the one before, starting at the window's
		/// bottom edge; the list keeps the same objects so scrolling can move them.
		/// </summary>
		private List<TextContent> CreateMessage()
		{
			// メッセージ取得
			string[] content = File.ReadAllLines(textFile);

			// メッセージに TextContent を追加しまくる
			var message = new List<TextContent>();
			for(int i = 0; i < content.Length; i++)
			{
				TextContent tc = new TextContent
				{
					Text = content[i],
					Offset = new Vector(10, (i * 20) + Program.WindowHeight),
					Size = 12,
					Brush = Brushes.Aqua
				};
				message.Add(tc);
				Children.Add(tc);
			}
			return message;
		}

		protected override void Tick()
		{
			// メッセージがあるか
			if(message != null)
			{
				// メッセージを1ドット上へ移動
				MessageRoll();
				// 飛ばすか
				this.Skip();
			}
			else
			{
				// 次のシーンへ
				NextScene();
			}
		}

		// メッセージスクロール
		private void MessageRoll()
		{
			foreach(var text in message)
			{
				text.Y -= 1;
			}
			
			// An empty file ends the scene at once; with 3 lines the last starts at WindowHeight +
			// 40 and drops below -20 after WindowHeight + 61 ticks.
			if(message.Count == 0 || message[message.Count - 1].Y < -20)
			{
				NextScene();
			}
		}


		// 飛ばすか
		private void Skip()
		{
			// シーンを切り替える
			if(KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
			{
				// 次のシーンへ
				NextScene();
			}
		}

		// 次のシーンへ
		private void NextScene()
		{
			// タイトルへ
			Root.Scene = new TitleScene();
		}
	}
}
