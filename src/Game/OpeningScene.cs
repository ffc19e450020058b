/*
 * Plays the opening music and scrolls the lines of a story text file up the screen. It moves to
 * TitleScene once the last line is past the top, or at the first OK press. If the file is absent,
 * message stays null and the first Tick goes straight to the title.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WitchTravel4.Game.Gui;
using System.IO;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game
{
    sealed class OpeningScene : Scene
    {
        /// <summary>
        /// A relative path, so it is resolved against the process's current directory.
        /// </summary>
        const string textFile = "ストーリー.txt";
        readonly List<TextContent> message;

        /// <summary>
        /// ストーリーコンストラクタ
        /// </summary>
        public OpeningScene()
        {
            BGMPlayer.Instance.Play(BGMList.Opening);
            if (File.Exists(textFile))
            {
                message = CreateMessage();
            }
        }

        /// <summary>
        /// テキストを１件ずつ作る
        /// </summary>
        /// <returns></returns>
        List<TextContent> CreateMessage()
        {
            // テキストを全て読み込む
            string[] strs = File.ReadAllLines(textFile);
            List<TextContent> list = new List<TextContent>();

            for (int i = 0; i < strs.Length; i++)
            {
                TextContent messageText = new TextContent()
                {
                    Text = strs[i],
                    Offset = new Vector(10, i * 20 + Program.WindowHeight),
                    Size = 12,
                    Brush = Brushes.Aqua
                };
                list.Add(messageText);

                this.Children.Add(messageText);
            }
            return list;
        }


        /// <summary>通常処理を行います。</summary>
        protected override void Tick()
        {
            // Scrolling runs before the skip test, so a skip takes effect after this frame's
            // one-pixel move.
            if (message != null)
            {
                MessageRoll();
                Skip();
            }
            else NextScene();
        }

        /// <summary>
        /// メッセージを上へスクロールする
        /// </summary>
        void MessageRoll()
        {
            foreach (TextContent item in message)
            {
                item.Y -= 1;
            }

            // The count test covers an empty file, which has no last line to index. Otherwise the
            // scene ends once the last line's Y drops below -20, after it has scrolled fully off
            // the top.
            if (message.Count == 0 || message[message.Count-1].Y < -20)
            {
                NextScene();
            }
        }


        /// <summary>
        /// スキップ処理
        /// </summary>
        void Skip()
        {
            // スキップ処理
            if (KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
            {
                NextScene();
            }
        }


        /// <summary>
        /// 次のシーン
        /// </summary>
        void NextScene()
        {
            Root.Scene = new TitleScene();
        }
    }
}
