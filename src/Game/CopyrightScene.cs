/*
 * Shows a two-line credit that slides in from both sides, holds, slides back out and then hands
 * over to OpeningScene. The OK key's first press skips to OpeningScene at once. The constructor
 * stops the background music and adds both texts to Children. Each Tick runs the animation step
 * and then the skip check.
 */
using WitchTravel4.Game.Gui;
using System.Windows.Media;
using WitchTravel4.Game.Resource;
using System.Windows;

namespace WitchTravel4.Game
{
    sealed class CopyrightScene : Scene
    {
        // 著作権
        int animation;
        readonly TextContent name;
        readonly TextContent author;
        /// <summary>
        /// Hold countdown. It starts at 30 and drops once per frame from animation 140 on. While it
        /// is 0 or more the texts stay still, so they begin leaving at animation 171.
        /// </summary>
        int stopTime = 30;

        /// <summary>
        /// スタッフロールクレジットのコンストラクタ
        /// </summary>
        public CopyrightScene()
        {
            BGMPlayer.Instance.Stop();
            name = CreateNameText();
            author = CreateAuthorText();
        }

        /// <summary>
        /// 名前コンテンツを作る
        /// </summary>
        /// <returns></returns>
        TextContent CreateNameText()
        {
            // 著作名字
            TextContent nameText = new TextContent()
            {
                Text = Program.Name,
                Offset = new Vector(432, 120),
                Size = 15,
                Brush = Brushes.Aqua
            };
            this.Children.Add(nameText);
            return nameText;
        }

        /// <summary>
        /// 著作者コンテンツを作る
        /// </summary>
        /// <returns></returns>
        TextContent CreateAuthorText()
        {
            TextContent authorText = new TextContent()
            {
                Text = "(C) 2015 さくらもち",
                Offset = new Vector(-132, 200),
                Size = 15,
                Brush = Brushes.Aqua
            };

            this.Children.Add(authorText);
            return authorText;
        }

        /// <summary>通常処理を行います。</summary>
        protected override void Tick()
        {
            TextAnimation();
            SkipCheck();
        }

        /// <summary>
        /// Frames 0–79 move the name 4 px left per frame (320 px in all), and frames 80–139 move
        /// the author 4 px right (240 px). Frames 140–259 hold and then push both back out, and
        /// from 260 on every Tick switches scene.
        /// </summary>
        void TextAnimation()
        {
            // 文章を左右から中央に移動
            if (animation < 80) name.X -= 4;
            else if (animation < 140) author.X += 4;
            else if (animation < 260)
            {
                if (stopTime < 0)
                {
                    name.X -= 4;
                    author.X += 4;
                }

                stopTime--;
            }
            else NextScene();
            animation++;

        }



        /// <summary>
        /// スキップの確認
        /// </summary>
        void SkipCheck()
        {
            // スキップ処理
            if (KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
            {
                NextScene();
            }
        }

        void NextScene()
        {
            Root.Scene = new OpeningScene();
        }
    }
}
