/*
 * Stage select screen: a 3 by 3 grid of cells, each possibly holding a stage, plus a message line
 * about the highlighted one. The constructor restores HP and MP, starts the select music and
 * builds the grid for the current progress tier. Each Tick moves the cursor with the arrow keys,
 * wrapping at the edges, and refreshes the highlight and the message. On an OK press it loads the
 * chosen stage and switches the display to StageScene. The cursor position is static, so it
 * survives when a new scene is created with selectNumReset false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using WitchTravel4.Game.Resource;
using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game
{
    sealed class StageSelectScene : Scene
    {
        /// <summary>
        /// Cursor column and row, each 0 to 2, static so they persist across instances of this
        /// scene.
        /// </summary>
        static int selectNumX;
        static int selectNumY;
        /// <summary>
        /// Frames to wait before another arrow press is accepted, shared by horizontal and vertical
        /// movement.
        /// </summary>
        int changeSelectNumDelay;

        readonly Content menuRect;
        readonly TextContent message;

        public StageSelectScene(bool selectNumReset = true)
        {
            if (selectNumReset)
            {
                // Column 1, row 1 is the centre cell, index 4.
                selectNumX = 1;
                selectNumY = 1;
            }

            // Entering the select screen always refills HP and MP to their default maximums.
            PlayerState.Instance.Hp = PlayerState.Default.MaxHp;
            PlayerState.Instance.Mp = PlayerState.Default.MaxMp;
            BGMPlayer.Instance.Play(BGMList.StageSelect);

            // The message must exist before ChangeMessageText runs, and menuRect before both calls
            // below, because they read its children.
            this.message = CreateMessage();
            this.menuRect = CreateMenuRect();
            this.ChangeMenuCursor();
            this.ChangeMessageText();
        }

        /// <summary>
        /// メッセージウインドウを生成します。
        /// </summary>
        /// <returns></returns>
        TextContent CreateMessage()
        {
            TextContent text = new TextContent
            {
                Offset = new Vector(30, 280),
                Size = 14,
                Brush = Brushes.Aqua
            };
            Children.Add(text);
            return text;
        }

        /// <summary>
        /// 表示するメニューを生成します。
        /// </summary>
        /// <returns></returns>
        Content CreateMenuRect()
        {
            var result = new Content();
            var children = result.Children;

            // All nine cells are created first, and only the current tier's stages are then
            // assigned, so cells outside that tier keep a null List and show nothing.
            this.InitStageView(children);

            // 順番にステージを解放していく
            switch(StagePlayData.Instance.GetProgress())
            {
                case StageClassification.First:
                    this.SetFirstStageView(children);
                    break;
                case StageClassification.Second:
                    this.SetSecondStageView(children);
                    break;
                case StageClassification.Last1:
                    this.SetLast1StageView(children);
                    break;
                case StageClassification.Last2:
                    this.SetLast2StageView(children);
                    break;
                case StageClassification.Last3:
                    this.SetLast3StageView(children);
                    break;
                case StageClassification.Last4:
                    this.SetLast4StageView(children);
                    break;
                default:
                    throw new InvalidOperationException();
            }

            Children.Add(result);

            return result;
        }

        SelectMenuRect CreateMenuRectContent(double x, double y) {
            return new SelectMenuRect 
            {
                Offset = new Vector(x, y),
                Resource = BitmapResource.Dict[BitmapResourceList.StageSelectMass]
            };
        }

        /// <summary>
        /// Cells are added row by row on an 80-pixel pitch, so a child's index equals column plus
        /// row times 3, matching SelectRectNumber.
        /// </summary>
        void InitStageView(VisualCollection children)
        {
            children.Add(CreateMenuRectContent(30, 30));
            children.Add(CreateMenuRectContent(110, 30));
            children.Add(CreateMenuRectContent(190, 30));

            children.Add(CreateMenuRectContent(30, 110));
            children.Add(CreateMenuRectContent(110, 110));
            children.Add(CreateMenuRectContent(190, 110));

            children.Add(CreateMenuRectContent(30, 190));
            children.Add(CreateMenuRectContent(110, 190));
            children.Add(CreateMenuRectContent(190, 190));
        }

        /// <summary>
        /// Cell 4, the centre, stays empty in the first tier; the Last tiers use only that cell.
        /// </summary>
        void SetFirstStageView(VisualCollection children)
        {
            ((SelectMenuRect)children[0]).SetImage(StageList.MaidStage);
            ((SelectMenuRect)children[1]).SetImage(StageList.LieStage);
            ((SelectMenuRect)children[2]).SetImage(StageList.StarStage);

            ((SelectMenuRect)children[3]).SetImage(StageList.HorrorStage);
            ((SelectMenuRect)children[5]).SetImage(StageList.MachineStage);

            ((SelectMenuRect)children[6]).SetImage(StageList.QueenStage);
            ((SelectMenuRect)children[7]).SetImage(StageList.BurningStage);
            ((SelectMenuRect)children[8]).SetImage(StageList.BlizzardStage);
        }

        /// <summary>
        /// Only the four corners are filled, so the first tier's stages are no longer shown once
        /// this tier is reached.
        /// </summary>
        void SetSecondStageView(VisualCollection children)
        {
            ((SelectMenuRect)children[0]).SetImage(StageList.SantaStage);
            ((SelectMenuRect)children[2]).SetImage(StageList.AstroStage);

            ((SelectMenuRect)children[6]).SetImage(StageList.PhobiaStage);
            ((SelectMenuRect)children[8]).SetImage(StageList.WitchStage);
        }

        void SetLast1StageView(VisualCollection children)
        {
            ((SelectMenuRect)children[4]).SetImage(StageList.LastStage1);
        }

        void SetLast2StageView(VisualCollection children)
        {
            ((SelectMenuRect)children[4]).SetImage(StageList.LastStage2);
        }

        void SetLast3StageView(VisualCollection children)
        {
            ((SelectMenuRect)children[4]).SetImage(StageList.LastStage3);
        }

        void SetLast4StageView(VisualCollection children)
        {
            ((SelectMenuRect)children[4]).SetImage(StageList.LastStage4);
        }

        /// <summary>
        /// Cursor movement runs before the OK check, so the stage chosen is the one under the
        /// cursor after this frame's move.
        /// </summary>
        protected override void Tick()
        {
            this.MenuSelectAct();
            this.OkayKeyPressEvent();
        }

        /// <summary>
        /// ステージ選択画面のルート
        /// </summary>
        void MenuSelectAct()
        {
            MenuLeftRightKeyPress();
            MenuLeftRight();
            MenuUpDownKeyPress();
            MenuUpDown();
            ChangeMenuCursor();
            ChangeMessageText();
        }

        void OkayKeyPressEvent()
        {
            if (KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
            {
                var selectMenuRect = ((SelectMenuRect)menuRect.Children[SelectRectNumber]);
                var playerState = PlayerState.Instance;

                // Empty cells, and stages that IsCanPlay rejects such as cleared ones, ignore the
                // press.
                if (selectMenuRect.List.HasValue && StagePlayData.Instance.IsCanPlay(selectMenuRect.List.Value))
                {
                    // Shots left over from an earlier stage are discarded before the new stage
                    // starts.
                    ShotState.List.Clear();
                    this.LoadingStageData(selectMenuRect.List.Value);

                    // Player setup runs after LoadingStageData, which has already set the restart
                    // point from the loaded map.
                    playerState.InitStageStart(0);
                    playerState.InitHeelItem();
                    playerState.InitAutoHeel();
                    playerState.Weapon = PlayerWeapon.NormalShot;

                    // Replacing the display's scene ends this screen.
                    Display.Instance.Scene = new StageScene(0, true);
                }
            }
        }

        void LoadingStageData(StageList list)
        {
            this.StartLoad(list, 0);
        }

        void StartLoad(StageList list, int startAreaNum)
        {
            var mapData = MapData.Instance;
            // The StageList value doubles as the map number, and the restart point uses the loaded
            // area and the first entry of PlayerPosition.
            mapData.Load((int)list, startAreaNum);

            PlayerState.Instance.SetRestartPoint(mapData.AreaNum, mapData.PlayerPosition[0]);
        }

        void MenuLeftRightKeyPress()
        {
            var keys = KeyEventRunner.Keys;

            if (this.changeSelectNumDelay == 0)
            {
                if (keys[UseKey.LeftKey].IsKeyDown())
                {
                    selectNumX--;
                    this.changeSelectNumDelay = 5;
                }
                else if (keys[UseKey.RightKey].IsKeyDown())
                {
                    selectNumX++;
                    this.changeSelectNumDelay = 5;
                }
            }
            // The counter is shared, and both key handlers decrement it each tick, so it drops by
            // two per frame. Example: a left press sets 5 and leaves 3 after both handlers; a
            // vertical press can be taken two ticks later and another horizontal one three ticks
            // later.
            this.changeSelectNumDelay--;
            // Clamped so the counter never goes below 0, which the == 0 check above relies on.
            if (this.changeSelectNumDelay < 0) this.changeSelectNumDelay = 0;
        }

        void MenuLeftRight()
        {
            // Wraps around: moving left from column 0 gives -1, which becomes 2, and moving right
            // from 2 gives 3, which becomes 0.
            if (selectNumX < 0)
            {
                selectNumX = 2;
            }
            else if (selectNumX > 2)
            {
                selectNumX = 0;
            }
        }

        /// <summary>
        /// 押し込みで連続しないように
        /// </summary>
        void MenuUpDownKeyPress()
        {
            var keys = KeyEventRunner.Keys;

            if (this.changeSelectNumDelay == 0)
            {
                if(keys[UseKey.UpKey].IsKeyDown())
                {
                    selectNumY--;
                    this.changeSelectNumDelay = 5;
                }
                else if (keys[UseKey.DownKey].IsKeyDown())
                {
                    selectNumY++;
                    this.changeSelectNumDelay = 5;
                }
            }
            this.changeSelectNumDelay--;
            if (this.changeSelectNumDelay < 0) this.changeSelectNumDelay = 0;
        }

        void MenuUpDown()
        {
            // Wraps the row the same way as the column.
            if (selectNumY < 0)
            {
                selectNumY = 2;
            }
            else if (selectNumY > 2)
            {
                selectNumY = 0;
            }
        }

        void ChangeMenuCursor()
        {
            // Example: column 2, row 1 gives 2 + 3 = 5, the right middle cell.
            var selectNum = selectNumX + (selectNumY * 3);

            for (int i = 0; i < this.menuRect.Children.Count; i++)
            {
                var rect = this.menuRect.Children[i] as SelectMenuRect;
                // Only the cell under the cursor gets FrameX 1, and every other cell is reset to
                // 0.
                if (i == selectNum) rect.FrameX = 1;
                else rect.FrameX = 0;
            }
        }

        void ChangeMessageText()
        {
            var selectMenuRect = ((SelectMenuRect)menuRect.Children[SelectRectNumber]);
            var list = selectMenuRect.List;
            var text = this.message;

            // An empty cell clears the text.
            if (list.HasValue)
            {
                text.Text = this.GetMessageText(list.Value);
            }
            else text.Text = null;
        }

        string GetMessageText(StageList stage)
        {
            var text = "";
            var clearInfo = StagePlayData.Instance.StageClearState[stage];

            // GetStageName keeps a placeholder name for LieStage until it is cleared; three line
            // breaks separate the name from the item line.
            text = "・" + stage.GetStageName(clearInfo.IsStageClear) + "ステージ\n\n\n";

            if (stage.GetSecretItemNameFind())
            {
                text = text + "・隠しアイテム　";
                text = text + stage.GetSecretItem().GetName() + "\n";

                if (clearInfo.IsGetSecretItem)
                {
                    text = text + "取得しました";
                }
                else
                {
                    // Before the stage is cleared, the item line shows only the item name, with
                    // neither the obtained nor the not-obtained note.
                    if (clearInfo.IsStageClear) text = text + "取得してません";
                }
            }
            return text;
        }

        /// <summary>
        /// One grid cell: an optional stage, the stage image drawn as a child when the stage is
        /// playable, and a red cross when a stage is set but not playable.
        /// </summary>
        sealed class SelectMenuRect : BitmapContent
        {
            public StageList? List;

            public SelectMenuRect()
            { }

            public void SetImage(StageList? list)
            {
                this.List = list;

                // Locked or cleared stages get no image, and RenderLine marks them instead.
                if (list.HasValue && StagePlayData.Instance.IsCanPlay(List.Value))
                {
                    var rect = new BitmapContent();
                    rect.Resource = BitmapResource.Dict[StageListEx.GetImageResouce(list.Value)];
                    rect.Offset = new Vector(20, 18);

                    Children.Add(rect);
                }
            }

            protected override void Render(DrawingContext dc)
            {
                base.Render(dc);

                this.RenderLine(dc);
            }

            void RenderLine(DrawingContext dc)
            {
                if (List.HasValue && !StagePlayData.Instance.IsCanPlay(List.Value))
                {
                    var pen = new Pen(Brushes.Red, 2);
                    // Two 60-pixel diagonals from the cell's top-left corner form the cross.
                    dc.DrawLine(pen, new Point(), new Point(60, 60));
                    dc.DrawLine(pen, new Point(60, 0), new Point(0, 60));
                }
            }
        }

        /// <summary>
        /// Row-major index of the cursor into menuRect.Children, from 0 to 8.
        /// </summary>
        int SelectRectNumber
        {
            get
            {
                return selectNumX + selectNumY * 3;
            }
        }
    }
}
