/*
 * Runs the title screen: title music, the title image and a two-item menu. Each Tick reads the up
 * and down keys, wraps the selection, moves the cursor and runs the chosen item's action on an OK
 * press. A new game resets stage and player data, a load proceeds only when a save file exists,
 * and both open StageSelectScene.
 */
using System;
using System.Windows;
using System.Windows.Media;
using WitchTravel4.Game.Gui;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game
{
    sealed class TitleScene : Scene
    {
        const int newGame = 0;
        const int loadGame = 1;

        /// <summary>
        /// Static, so the highlighted item carries over between TitleScene instances.
        /// </summary>
        static int selectNum;
        int changeSelectNumDelay;   // 選択してる番号を変更するまでの間

        readonly BitmapContent title;
        readonly Content menuPanel;

        public TitleScene()
        {
            BGMPlayer.Instance.Play(BGMList.Title);
            title = CreateTitle();
            menuPanel = CreateMenuPanel();

            // Called once here so the cursor already sits on the remembered item before the first
            // Tick.
            ChangeSelectMenuColor();
        }



        BitmapContent CreateTitle()
        {
            BitmapContent content = new BitmapContent();
            content.Resource = BitmapResource.Dict[BitmapResourceList.Title];
            content.Offset = new Vector(80, 20);
            this.Children.Add(content);
            return content;
        }

        Content CreateMenuPanel()
        {
            var content = new Content();

            var list = content.Children;
            list.Add(CreateMenuListContent(newGame, "はじめから", () => { SelectNewGame(); }));
            list.Add(CreateMenuListContent(loadGame, "つづきから", () => { SelectLoadGame(); }));

            this.Children.Add(content);
            return content;
        }

        TitleMenu CreateMenuListContent(int num, string text, Action selectAct)
        {
            // Items are 120 px apart: newGame (0) at Y 180 and loadGame (1) at Y 300. They are
            // added in num order, so a child's index in menuPanel.Children equals its num, which
            // selectNum relies on.
            return new TitleMenu()
            {
                Brush = Brushes.Lime,
                X = 160,
                Y = 180 + num * 120,
                Size = 18,
                Text = text,
                SelectAct = selectAct
            };
        }

        /// <summary>通常処理を行います。</summary>
        protected override void Tick()
        {
            // Order matters: the selection is wrapped back into range before the cursor update and
            // MenuSelect use it as an index.
            MenuUpDownKeyPress();
            MenuUpDown();
            ChangeSelectMenuColor();
            MenuSelect();
        }

        void MenuUpDownKeyPress()
        {
            var keys = KeyEventRunner.Keys;

            // 選択している番号を変更するまでの間に
            // 〇フレーム有れば選択番号変更を受け付ける
            if (changeSelectNumDelay == 0)
            {
                if (keys[UseKey.UpKey].IsKeyDown())
                {
                    selectNum -= 1;
                    changeSelectNumDelay = 4;
                }
                else if (keys[UseKey.DownKey].IsKeyDown())
                {
                    selectNum += 1;
                    changeSelectNumDelay = 4;
                }
            }
            // With a key held, a move is taken every fourth frame. The frame that moves sets 4 and
            // drops it to 3, the next three frames reach 0, and the frame after that accepts input
            // again.
            changeSelectNumDelay -= 1;
            if (changeSelectNumDelay < 0) changeSelectNumDelay = 0;
        }

        void MenuUpDown()
        {
            int maxNum = menuPanel.Children.Count - 1;

            // Wraps both ways; with two items, pressing Up at 0 gives -1, which becomes 1.
            if (selectNum < 0)
            {
                selectNum = maxNum;
            }
            else if (selectNum > maxNum)
            {
                selectNum = 0;
            }
        }

        /// <summary>
        /// The cast works because every child added to menuPanel is a TitleMenu carrying its own
        /// action.
        /// </summary>
        void MenuSelect()
        {
            // プレイヤー決定キー
            if (KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
            {
                // メニューパネルからキャストし実蒔処理の参照元のインスタンスを取得
                ((TitleMenu)menuPanel.Children[selectNum]).SelectAct();
            }
        }

        void SelectNewGame()
        {
            StagePlayData.Instance.Reset();

            // 初期化処理
            PlayerState.Instance.AllReset();
            NextScene();
        }

        void SelectLoadGame()
        {
            // Stays on the title screen when no save file exists.
            if (SaveData.Load()) NextScene();
        }

        void NextScene()
        {
            Root.Scene = new StageSelectScene(true);
        }


        /// <summary>
        /// 選択中メニューのカーソルを表示する
        /// </summary>
        void ChangeSelectMenuColor()
        {
            for (int i = 0; i < menuPanel.Children.Count; i++)
            {
                TitleMenu items = (TitleMenu)menuPanel.Children[i];

                items.IsCursorVisible = selectNum == i;
            }
        }



        /// <summary>
        /// タイトルのメニューの実装
        /// </summary>
        sealed class TitleMenu : TextContent
        {
            /// <summary>
            /// メニューインスタンス内で行う処理
            /// </summary>
            public Action SelectAct;
        }
    }
}
