/*
 * Defines the map's traps: a static factory builds one nested subclass per TrapList value, and
 * InitList fills the shared List from MapData's trap entries, copying each entry's point and
 * direction. Each trap overrides Draw and Action. In Action, most traps set their hit size and
 * then test overlap with the PlayerState singleton or with player shots in ShotState.List. Some
 * traps write Wall or Back into MapData's BackView cells to become solid or passable, and others
 * change player fields such as auto scroll, wind, movement and gravity. A few spawn ShotState
 * objects whose Draw and Action delegates point back into the trap, and timed behaviour runs on
 * per-object counters advanced once per Action call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WitchTravel4.Game.Gui;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game
{
    /// <summary>
    /// Base for every trap; the subclasses are nested without an access modifier, so they are
    /// private and outside code reaches them only through Create and the shared List.
    /// </summary>
    internal abstract class TrapState : StateBase
    {
        /// <summary>
        /// Holds the traps of the loaded map; InitList empties and refills it.
        /// </summary>
        public static readonly List<TrapState> List = new List<TrapState>();
        /// <summary>
        /// トラップリストを初期化します。
        /// </summary>
        public static void InitList()
        {
            // Clearing first means a second InitList call replaces the previous map's traps
            // instead of appending to them.
            List.Clear();
            MapData m = MapData.Instance;
            foreach (TrapProperty trap in m.Traps)
            {
                // Create picks the subclass from the entry's ID and throws
                // InvalidOperationException for an ID it has no case for.
                TrapState s = Create(trap.ID);
                // Only direction and point come from the map entry; each trap sets its own size in
                // Action, and its counters start at their field initial values.
                s.Direction = trap.Direction;
                s.Point = trap.Point;
                List.Add(s);
            }
        }
        private TrapList id;
        /// <summary>
        /// Assigned by Create after the constructor has run, so it still holds its default value
        /// inside any constructor.
        /// </summary>
        public TrapList ID { get { return this.id; } protected set { this.id = value; } }
        /// <summary>
        /// 指定したIDのトラップクラスのオブジェクトを生成します。
        /// </summary>
        /// <param name="id">トラップクラス</param>
        /// <returns>作られたトラップのオブジェクト</returns>
        public static TrapState Create(TrapList id)
        {
            TrapState trap = null;
            switch (id)
            {
                case TrapList.BeatupWall:
                    trap = new BeatupWall();
                    break;
                case TrapList.Needle:
                    trap = new Needle();
                    break;
                case TrapList.SnowBoardRide:
                    trap = new SnowBoardRide();
                    break;
                case TrapList.SnowBoardSpeedUp:
                    trap = new SnowBoardSpeedUp();
                    break;
                case TrapList.SnowBoardDelete:
                    trap = new SnowBoardDelete();
                    break;
                case TrapList.JumpSign:
                    trap = new JumpSign();
                    break;
                case TrapList.SlidingSign:
                    trap = new SlidingSign();
                    break;
                case TrapList.StarLift:
                    trap = new StarLift();
                    break;
                case TrapList.BreakStarLift:
                    trap = new BreakStarLift();
                    break;
                case TrapList.BeltConveyer:
                    trap = new BeltConveyer();
                    break;
                case TrapList.IronBall:
                    trap = new IronBall();
                    break;
                case TrapList.GhostLift1:
                    trap = new GhostLift1();
                    break;
                case TrapList.GhostLift2:
                    trap = new GhostLift2();
                    break;
                case TrapList.GhostLift3:
                    trap = new GhostLift3();
                    break;
                case TrapList.WindWeak:
                    trap = new WindWeak();
                    break;
                case TrapList.WindStrong:
                    trap = new WindStrong();
                    break;
                case TrapList.BurningCannon:
                    trap = new BurningCannon();
                    break;
                case TrapList.IceWall:
                    trap = new IceWall();
                    break;
                default:
                    // Any TrapList value without a case above lands here.
                    throw new InvalidOperationException();
            }
            // Storing the requested value keeps ID matching the case that built the object.
            trap.ID = id;
            return trap;
        }
        /// <summary>
        /// Breakable wall two masses tall. While intact it marks its column of BackView cells as
        /// Wall. Only an overlapping player power shot breaks it; after that it is no longer drawn
        /// and its cells are set to Back.
        /// </summary>
        class BeatupWall : TrapState
        {
            /// <summary>
            /// Never reset once true, so a broken wall stays broken for the life of the object.
            /// </summary>
            bool isBreaked;
            public override void Draw(DrawingContext dc)
            {
                if (!isBreaked)
                {
                    BitmapRenderer r = this.Renderer;
                    r.Resource = BitmapResource.Dict[BitmapResourceList.Trap0];
                    r.Point = this.Point;
                    r.Direction = this.Direction;
                    r.Render(dc);
                }
            }
            public override void Action()
            {
                // Size is set before SetWall reads BodyRect, so the cells written are the ones
                // under the 1×2 body.
                this.Size = SizeEx.GetMassSize(1, 2);
                // SetWall runs before Break, so on the call that breaks the wall its cells stay
                // Wall until the next Action call writes Back.
                SetWall();
                Break();
            }
            private void SetWall()
            {
                MapMassState[,] bView = MapData.Instance.BackView;
                Rect r = this.BodyRect;
                // m is the single mass column under the body; the loop walks GetMassHeight rows
                // down from row n, two rows for this trap.
                int m = RectEx.GetMassLeft(r);
                int n = RectEx.GetMassTop(r);
                if (!isBreaked)
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Wall;
                else
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Back;
            }

            private void Break()
            {
                if (!isBreaked)
                    foreach (ShotState shot in ShotState.List)
                    {
                        if (shot.ShotType != ShotType.Player)
                            continue;
                        // Ordinary player shots pass through; only those with IsPowerShot set can
                        // break the wall.
                        if (!shot.IsPowerShot)
                            continue;
                        if (MapObjectAction.HitTestObject(this, shot))
                        {
                            isBreaked = true;
                            ShotState.List.Remove(shot);
                            break;
                        }
                    }
            }
        }
        /// <summary>
        /// Fixed one-mass spike that calls PlayerGiveDamage with 2 on every Action call in which
        /// the player overlaps it.
        /// </summary>
        class Needle : TrapState
        {
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap1];
                r.Point = this.Point;
                r.Direction = this.Direction;
                r.Render(dc);
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                PlayerHit();
            }

            private void PlayerHit()
            {
                if (MapObjectAction.HitTestObject(this, PlayerState.Instance))
                {
                    MapObjectAction.PlayerGiveDamage(PlayerState.Instance, 2);
                }
            }
        }
        /// <summary>
        /// Trigger column one mass wide. The first time the player overlaps it, the player's auto
        /// scroll is switched on at speed 1 and the board sprite stops being drawn.
        /// </summary>
        class SnowBoardRide : TrapState
        {
            bool isPlayerHit;
            /// <summary>
            /// Caches the drawing Y found by the downward scan in Draw; null means the scan has not
            /// yet run or has found no wall.
            /// </summary>
            double? drawPointY;
            public override void Draw(DrawingContext dc)
            {
                if (!isPlayerHit)
                {
                    BitmapRenderer r = this.Renderer;
                    MapMassState[,] bView = MapData.Instance.BackView;
                    r.Resource = BitmapResource.Dict[BitmapResourceList.Trap2];
                    r.Point = this.Point;
                    if (!drawPointY.HasValue)
                    {
                        // Scans down the trap's mass column from its own row to the first Wall
                        // cell and draws the board one mass above it. For example, a Wall at row
                        // 10 gives (10 - 1) * 12 = 108. The code needs a Wall below the trap in
                        // that column, because drawPointY.Value is read right after the scan.
                        for (int y = PointEx.GetMassY(r.Point); y < bView.GetLength(1); y++)
                        {
                            if (bView[PointEx.GetMassX(r.Point), y].Property == BackViewProperty.Wall)
                            {
                                drawPointY = (y - 1) * 12;
                                break;
                            }
                        }
                    }
                    r.Point.Y = drawPointY.Value;
                    r.Render(dc);
                }
            }
            public override void Action()
            {
                // The body is as many masses tall as BackView has rows, and it is set on every
                // call before the hit test.
                this.Size = SizeEx.GetMassSize(1, MapData.Instance.BackView.GetLength(1));
                if (!isPlayerHit)
                {
                    PlayerState player = PlayerState.Instance;
                    if (MapObjectAction.HitTestObject(this, player))
                    {
                        // isPlayerHit makes the trigger one-shot, so later overlaps do nothing.
                        isPlayerHit = true;
                        PlayerHitAct();
                    }
                }
            }

            private void PlayerHitAct()
            {
                PlayerState player = PlayerState.Instance;
                // Speed 1 is the starting value that each SnowBoardSpeedUp trigger raises by one.
                player.AutoScrollProperty = AutoScrollProperty.AutoScroll;
                player.AutoScrollSpeed = 1;
            }
        }
        /// <summary>
        /// Undrawn one-shot trigger column that raises the player's AutoScrollSpeed by one. For
        /// example, 1 after SnowBoardRide becomes 2; each placed instance adds once.
        /// </summary>
        class SnowBoardSpeedUp : TrapState
        {
            bool isPlayerHit;
            public override void Draw(DrawingContext dc)
            {
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, MapData.Instance.BackView.GetLength(1));
                if (!isPlayerHit)
                {
                    PlayerState player = PlayerState.Instance;
                    if (MapObjectAction.HitTestObject(this, player))
                    {
                        isPlayerHit = true;
                        PlayerHitAct();
                    }
                }
            }

            private void PlayerHitAct()
            {
                PlayerState player = PlayerState.Instance;
                player.AutoScrollSpeed++;
            }
        }
        /// <summary>
        /// Undrawn one-shot trigger column that stops the ride. It sets AutoScrollProperty to End,
        /// zeroes AutoScrollSpeed and AutoScrollX, and records where the scroll ended.
        /// </summary>
        class SnowBoardDelete : TrapState
        {
            bool isPlayerHit;
            public override void Draw(DrawingContext dc)
            {
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, MapData.Instance.BackView.GetLength(1));
                if (!isPlayerHit)
                {
                    PlayerState player = PlayerState.Instance;
                    if (MapObjectAction.HitTestObject(this, player))
                    {
                        isPlayerHit = true;
                        PlayerHitAct();
                    }
                }
            }

            private void PlayerHitAct()
            {
                PlayerState player = PlayerState.Instance;
                player.AutoScrollProperty = AutoScrollProperty.End;
                player.AutoScrollSpeed = 0;
                player.AutoScrollX = 0;
                // ScrollEndPoint takes the player's current point. When SlidingState is Not, it is
                // moved down by 12 units, the same per-mass step used by the drawing and beam code
                // in this file.
                player.ScrollEndPoint = player.Point;
                if (player.SlidingState == SlidingState.Not)
                    player.ScrollEndPoint.Y += 12;
            }
        }
        /// <summary>
        /// Undrawn one-shot trigger column. On the first player overlap it spawns a sign as an
        /// enemy-type ShotState, whose drawing and motion are supplied by SignDraw and SignAction.
        /// </summary>
        class JumpSign : TrapState
        {
            bool isHit;
            public override void Draw(DrawingContext dc)
            {
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, MapData.Instance.BackView.GetLength(1));
                if (!isHit)
                {
                    if (MapObjectAction.HitTestObject(this, PlayerState.Instance))
                    {
                        isHit = true;
                        ShowSign();
                    }
                }
            }
            private void ShowSign()
            {
                // The X passed here is overwritten on the first SignAction call; Y stays at 100
                // because SignAction changes only X.
                ShotState shot = new ShotState(2, 0, ShotType.Enemy, Gui.Direction.Left, PlayerState.Instance.X, 100);
                shot.Draw = SignDraw;
                shot.Action = SignAction;
                ShotState.List.Add(shot);
            }
            private void SignDraw(ShotState shot, DrawingContext dc)
            {
                BitmapRenderer r = shot.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.JumpSign];
                r.Point = shot.Point;
                r.Render(dc);
            }
            /// <summary>
            /// Pattern[0] counts calls and Pattern[1] is the horizontal offset. If both start at
            /// zero, calls 0–14 subtract 5 each, reaching -75 so that X = view X + 325. Calls 15–59
            /// hold that position, calls 60–74 add 5 back up to 0, and call 75 removes the shot
            /// from ShotState.List.
            /// </summary>
            private void SignAction(ShotState shot)
            {
                if (shot.Pattern[0] < 15)
                    shot.Pattern[1] -= 5;
                else if (shot.Pattern[0] >= 60 && shot.Pattern[0] < 75)
                    shot.Pattern[1] += 5;
                else if (shot.Pattern[0] == 75)
                    ShotState.List.Remove(shot);
                // X is recomputed from the player's view point on every call, so the sign stays at
                // a fixed place on screen instead of a fixed map position.
                shot.X = PlayerState.Instance.GetViewPoint().X + 400;
                shot.X += shot.Pattern[1];
                shot.Pattern[0]++;
            }
        }
        /// <summary>
        /// Uses the same one-shot trigger and slide-in timing as JumpSign, but draws the
        /// SlidingSign bitmap instead.
        /// </summary>
        class SlidingSign : TrapState
        {
            bool isHit;
            public override void Draw(DrawingContext dc)
            {
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, MapData.Instance.BackView.GetLength(1));
                if (!isHit)
                {
                    if (MapObjectAction.HitTestObject(this, PlayerState.Instance))
                    {
                        isHit = true;
                        ShowSign();
                    }
                }
            }
            private void ShowSign()
            {
                ShotState shot = new ShotState(2, 0, ShotType.Enemy, Gui.Direction.Left, PlayerState.Instance.X, 100);
                shot.Draw = SignDraw;
                shot.Action = SignAction;
                ShotState.List.Add(shot);
            }
            private void SignDraw(ShotState shot, DrawingContext dc)
            {
                BitmapRenderer r = shot.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.SlidingSign];
                r.Point = shot.Point;
                r.Render(dc);
            }
            /// <summary>
            /// Timing matches JumpSign's SignAction step for step: 15 calls sliding in, 45 held, 15
            /// sliding out, and removal at call 75.
            /// </summary>
            private void SignAction(ShotState shot)
            {
                if (shot.Pattern[0] < 15)
                    shot.Pattern[1]-=5;
                else if (shot.Pattern[0] >= 60 && shot.Pattern[0] < 75)
                    shot.Pattern[1]+=5;
                else if (shot.Pattern[0] == 75)
                    ShotState.List.Remove(shot);
                shot.X = PlayerState.Instance.GetViewPoint().X+400;
                shot.X += shot.Pattern[1];
                shot.Pattern[0]++;
            }
        }
        /// <summary>
        /// Undrawn emitter that spawns a moving one-mass lift every 60 Action calls. Each lift is a
        /// ShotState whose Action carries the player sideways.
        /// </summary>
        class StarLift : TrapState
        {
            int frame;
            public override void Draw(DrawingContext dc)
            {
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                AddPlayerLift();
            }

            private void AddPlayerLift()
            {
                // frame runs from 1 to 60 and resets at 60, so the first lift appears on the 60th
                // call and another follows every 60 calls.
                frame++;
                if (frame == 60)
                {
                    ShotState shot = new ShotState(0, 0, ShotType.Enemy, this.Direction, this.X, this.Y);
                    shot.Action = PlayerLiftAction;
                    shot.Draw = PlayerLiftDraw;
                    ShotState.List.Add(shot);
                    frame = 0;
                }
            }
            private void PlayerLiftAction(ShotState shot)
            {
                PlayerState player = PlayerState.Instance;
                int speed = 0;
                // Size is set on every call because the hit test below uses the shot's body.
                shot.Size = SizeEx.GetMassSize(1, 1);
                // Only Left moves the lift at -2 per call; any other direction moves it at +2.
                if (shot.Direction == Gui.Direction.Left)
                    speed = -2;
                else
                    speed = 2;
                shot.X += speed;
                // Landing is tested only while the player's Gravity is positive. A caught player
                // then has Gravity and MoveY zeroed.
                if (player.Gravity > 0)
                {
                    if (MapObjectAction.HitTestObject(shot, player))
                    {
                        // Adding the lift's speed to MoveX carries the player 2 units per call in
                        // the lift's direction.
                        player.MoveX += speed;
                        // Uses the emitter's Y, which equals the lift's Y because the lift is
                        // created at this.Y and only its X changes.
                        player.Y = this.Y - player.Height;
                        player.MoveY = 0;
                        player.Gravity = 0;
                    }
                }
            }
            private void PlayerLiftDraw(ShotState shot, DrawingContext dc)
            {
                BitmapRenderer r = shot.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap3];
                r.Point = shot.Point;
                r.Render(dc);
            }

        }
        /// <summary>
        /// One-mass lift that sinks 2 units on every Action call once the player has landed on it;
        /// isRide is never reset, so the sinking never stops.
        /// </summary>
        class BreakStarLift : TrapState
        {
            bool isRide;
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap4];
                r.Point = this.Point;
                r.Render(dc);
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                PlayerLift();
            }

            private void PlayerLift()
            {
                PlayerState player = PlayerState.Instance;
                if (isRide)
                {
                    // The sink is applied before the landing test, so on the call where the player
                    // first lands, the lift has not moved yet.
                    this.Y += 2;
                }
                if (player.Gravity > 0)
                {
                    if (MapObjectAction.HitTestObject(this, player))
                    {
                        isRide = true;
                        // The +2 puts the player's bottom 2 units below the lift's top edge
                        // instead of exactly on it.
                        player.Y = this.Y - player.Height + 2;
                        player.MoveY = 0;
                        player.Gravity = 0;
                    }
                }
            }
        }
        /// <summary>
        /// One-mass belt that animates and pushes the player 2 units per call along its direction
        /// whenever they overlap while Gravity is positive.
        /// </summary>
        class BeltConveyer : TrapState
        {
            int spriteFrame;
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap5];
                r.Point = this.Point;
                r.Direction = this.Direction;
                // spriteFrame cycles 0..19 in Action. Values below 10 show frame 0 and the rest
                // show frame 1, so the sprite alternates every 10 calls.
                if (spriteFrame < 10)
                    r.FrameX = 0;
                else
                    r.FrameX = 1;
                r.Render(dc);
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                spriteFrame++;
                if (spriteFrame == 20)
                    spriteFrame = 0;
                PlayerAutoMove();
            }
            private void PlayerAutoMove()
            {
                PlayerState player = PlayerState.Instance;
                if (player.Gravity > 0)
                {
                    if (MapObjectAction.HitTestObject(this, player))
                    {
                        player.Y = this.Y - player.Height;
                        player.MoveY = 0;
                        player.Gravity = 0;
                        // Only Right pushes in the positive direction; every other direction
                        // pushes by -2.
                        if (this.Direction == Gui.Direction.Right)
                            player.MoveX += 2;
                        else
                            player.MoveX -= 2;
                    }
                }
            }
        }
        /// <summary>
        /// Dropping ball with three states held in pattern: 0 waits for the player to come under
        /// it, 1 falls and 2 rises. It damages an overlapping player by 2 in every state.
        /// </summary>
        class IronBall : TrapState
        {
            int pattern;
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap6];
                r.Point = this.Point;
                r.Direction = this.Direction;
                r.Render(dc);
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                if (pattern == 0)
                    Wait();
                else if (pattern == 1)
                    Down();
                else if (pattern == 2)
                    Up();
                PlayerHit();
            }
            private void Wait()
            {
                PlayerState player = PlayerState.Instance;
                // Rect is a struct, so stretching r to MapHeight tests a tall area from the ball's
                // top downward without changing the ball's own body.
                Rect r = this.BodyRect;
                r.Height = MapData.Instance.MapHeight;
                if (player.BodyRect.IntersectsWith(r))
                    pattern = 1;
            }
            private void Down()
            {
                // The old Y is compared after CharaUpdataPoint. If the point did not change, the
                // movement was blocked and the state advances. Falling adds 6 to MoveY per call
                // and rising subtracts 3, so the ball climbs back more slowly than it drops.
                double y = this.Y;
                this.MoveY += 6;
                MapObjectAction.CharaUpdataPoint(this);
                if (y == this.Y)
                    pattern = 2;
            }
            private void Up()
            {
                double y = this.Y;
                this.MoveY-=3;
                MapObjectAction.CharaUpdataPoint(this);
                if (y == this.Y)
                    pattern = 0;
            }
            private void PlayerHit()
            {
                if (MapObjectAction.HitTestObject(this, PlayerState.Instance))
                {
                    MapObjectAction.PlayerGiveDamage(PlayerState.Instance, 2);
                }
            }
        }
        /// <summary>
        /// One-mass platform that turns solid and visible on a 150-call cycle. GhostLift2 and
        /// GhostLift3 differ only in their starting frameCount, which delays them by 50 and 100
        /// calls.
        /// </summary>
        class GhostLift1 : TrapState
        {
            bool isShow;
            int frameCount=0;
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap7];
                r.Point = this.Point;
                r.Direction = this.Direction;
                if (isShow)
                    r.FrameX = 1;
                else
                    r.FrameX = 0;
                r.Render(dc);
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                // SetWall reads isShow before ChangeShow updates it, so the cells written follow
                // the previous call's state; on the first call they are set to Back.
                SetWall();
                ChangeShow();
            }
            private void SetWall()
            {
                MapMassState[,] bView = MapData.Instance.BackView;
                Rect r = this.BodyRect;
                int m = RectEx.GetMassLeft(r);
                int n = RectEx.GetMassTop(r);
                if (isShow)
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Wall;
                else
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Back;
            }
            private void ChangeShow()
            {
                // Counting up from 0, counts 1–100 show the lift and 101–150 hide it. At 150 the
                // count returns to 0, so each cycle is 100 calls solid and 50 calls passable.
                frameCount++;
                if (frameCount >= 0 && frameCount <= 100)
                    isShow = true;
                else 
                    isShow = false;
                if(frameCount==150)
                    frameCount=0;
            }
        }
        class GhostLift2 : TrapState
        {
            bool isShow;
            /// <summary>
            /// Starting at -50, the lift stays hidden for its first 49 calls and shows once the
            /// count reaches 0.
            /// </summary>
            int frameCount=-50;
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap7];
                r.Point = this.Point;
                r.Direction = this.Direction;
                if (isShow )
                    r.FrameX = 1;
                else
                    r.FrameX = 0;
                r.Render(dc);
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                SetWall();
                ChangeShow();
            }
            private void SetWall()
            {
                MapMassState[,] bView = MapData.Instance.BackView;
                Rect r = this.BodyRect;
                int m = RectEx.GetMassLeft(r);
                int n = RectEx.GetMassTop(r);
                if (isShow )
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Wall;
                else
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Back;
            }
            private void ChangeShow()
            {
                frameCount++;
                if (frameCount >= 0 && frameCount <= 100)
                    isShow = true;
                else
                    isShow = false;
                if (frameCount == 150)
                    frameCount = 0;
            }
        }
        class GhostLift3 : TrapState
        {
            bool isShow;
            /// <summary>
            /// Starting at -100, the lift stays hidden for 99 calls before its first show, 50 calls
            /// after GhostLift2's.
            /// </summary>
            int frameCount=-100;
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap7];
                r.Point = this.Point;
                r.Direction = this.Direction;
                if (isShow )
                    r.FrameX = 1;
                else
                    r.FrameX = 0;
                r.Render(dc);
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                SetWall();
                ChangeShow();
            }
            private void SetWall()
            {
                MapMassState[,] bView = MapData.Instance.BackView;
                Rect r = this.BodyRect;
                int m = RectEx.GetMassLeft(r);
                int n = RectEx.GetMassTop(r);
                if (isShow)
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Wall;
                else
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Back;
            }
            private void ChangeShow()
            {
                frameCount++;
                if (frameCount >= 0 && frameCount <= 100)
                    isShow = true;
                else
                    isShow = false;
                if (frameCount == 150)
                    frameCount = 0;
            }
        }
        /// <summary>
        /// Undrawn one-shot trigger column that sets the player's Wind to Weak, blowing in the
        /// trap's direction.
        /// </summary>
        class WindWeak : TrapState
        {
            bool isPlayerHit;
            public override void Draw(DrawingContext dc)
            {
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, MapData.Instance.BackView.GetLength(1));
                if (!isPlayerHit)
                {
                    PlayerState player = PlayerState.Instance;
                    if (MapObjectAction.HitTestObject(this, player))
                    {
                        isPlayerHit = true;
                        player.Wind = Wind.Weak;
                        player.WindDirection = this.Direction;
                    }
                }
            }
        }
        /// <summary>
        /// Works like WindWeak but sets Wind.Strong, so the wind trigger the player crosses last
        /// decides Wind and WindDirection.
        /// </summary>
        class WindStrong : TrapState
        {
            bool isPlayerHit;
            public override void Draw(DrawingContext dc)
            {
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, MapData.Instance.BackView.GetLength(1));
                if (!isPlayerHit)
                {
                    PlayerState player = PlayerState.Instance;
                    if (MapObjectAction.HitTestObject(this, player))
                    {
                        isPlayerHit = true;
                        player.Wind = Wind.Strong;
                        player.WindDirection = this.Direction;
                    }
                }
            }
        }
        /// <summary>
        /// Cannon on a 110-call cycle. It blinks between sprite frames over calls 51–79 and fires a
        /// beam on call 90.
        /// </summary>
        class BurningCannon : TrapState
        {
            int frame;
            public override void Draw(DrawingContext dc)
            {
                BitmapRenderer r = this.Renderer;
                r.Resource = BitmapResource.Dict[BitmapResourceList.Trap8];
                r.Point = this.Point;
                r.Direction = this.Direction;
                // Calls 51–59 and 70–79 show frame 1 and calls 60–69 show frame 0; from 80 onward
                // this branch assigns no FrameX.
                if (frame > 50)
                {
                    if (frame < 60)
                        r.FrameX = 1;
                    else if (frame < 70)
                        r.FrameX = 0;
                    else if (frame < 80)
                        r.FrameX = 1;
                }
                else
                    r.FrameX = 0;
                r.Render(dc);
            }
            public override void Action()
            {
                frame++;
                if (frame == 90)
                {
                    // The beam starts 12 units below the cannon's point; its length is set each
                    // call by BeamAction, not by movement.
                    ShotState shot = new ShotState(1,10, ShotType.Enemy, Gui.Direction.Left, this.X, this.Y + 12);
                    shot.Draw = BeamDraw;
                    shot.Action = BeamAction;
                    ShotState.List.Add(shot);
                }
                else if (frame == 110)
                    frame = 0;
            }
            private void BeamDraw(ShotState shot, DrawingContext dc)
            {
                dc.DrawRectangle(Brushes.OrangeRed, null, shot.BodyRect);
            }
            /// <summary>
            /// Each call measures the beam afresh by scanning down the shot's mass column for the
            /// first Wall. The size becomes 20 wide by 12 per free mass; for example, a Wall 5 rows
            /// below gives a height of 60. If no Wall is found, the previous size is kept. The
            /// player takes shot.Power damage on any overlapping call, and the shot is removed once
            /// Pattern[0] reaches 20.
            /// </summary>
            private void BeamAction(ShotState shot)
            {
                MapMassState[,] bView = MapData.Instance.BackView;
                for (int y = 0; PointEx.GetMassY(shot.Point) + y < bView.GetLength(1); y++)
                {
                    if (bView[PointEx.GetMassX(shot.Point), PointEx.GetMassY(shot.Point) + y].Property == BackViewProperty.Wall)
                    {
                        shot.Size = new Size(20, 12 * y);
                        break;
                    }
                }
                if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
                    MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
                if (shot.Pattern[0] == 20)
                {
                    ShotState.List.Remove(shot);
                }
                shot.Pattern[0]++;
            }
        }
        /// <summary>
        /// One-mass wall broken by any player shot, with no power requirement. In frame 0 it is
        /// intact, in frame 1 it is cracked for 7 calls, and in frame 2 it is gone and no longer
        /// drawn.
        /// </summary>
        class IceWall : TrapState
        {
            int frame;
            int crashTime;
            public override void Draw(DrawingContext dc)
            {
                if (frame < 2)
                {
                    BitmapRenderer r = this.Renderer;
                    r.Resource = BitmapResource.Dict[BitmapResourceList.Trap9];
                    r.Point = this.Point;
                    r.Direction = this.Direction;
                    if (frame == 0)
                        r.FrameX = 0;
                    else
                        r.FrameX = 1;
                    r.Render(dc);
                }
            }
            public override void Action()
            {
                this.Size = SizeEx.GetMassSize(1, 1);
                SetWall();
                Break();
            }
            private void SetWall()
            {
                MapMassState[,] bView = MapData.Instance.BackView;
                Rect r = this.BodyRect;
                int m = RectEx.GetMassLeft(r);
                int n = RectEx.GetMassTop(r);
                // Cells are Wall only while frame is 0; from frame 1 on they are Back, so the wall
                // is passable while the crack is still shown.
                if (frame==0)
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Wall;
                else
                    for (int i = 0; i < RectEx.GetMassHeight(r); i++)
                        bView[m, n + i].Property = BackViewProperty.Back;
            }
            private void Break()
            {
                if (frame == 0)
                    foreach (ShotState shot in ShotState.List)
                    {
                        if (shot.ShotType != ShotType.Player)
                            continue;
                        if (MapObjectAction.HitTestObject(this, shot))
                        {
                            frame = 1;
                            // As in BeatupWall, break follows the removal straight away, so the
                            // enumerator is not advanced after the list changes.
                            ShotState.List.Remove(shot);
                            break;
                        }
                    }
                else if (frame == 1)
                {
                    crashTime++;
                    // crashTime counts calls spent in frame 1; on the 7th call the wall moves to
                    // frame 2 and Draw stops rendering it.
                    if (crashTime == 7)
                        frame = 2;
                }
            }
        }
    }
}
