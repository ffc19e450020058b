/*
 * Holds the one player's state as a singleton: bounded HP, MP, life, invincibility and shot
 * counters, plus wind, auto-scroll and restart data. Action advances one step. It takes the full
 * move-and-attack path, or a movement-only path while invincibility is above 70, and then runs
 * healing, pause and fall-out checks. Draw reads the same counters to choose a sprite frame, blink
 * mask and snowboard, and resets the renderer once drawn. Each weapon is a trio: an Add method
 * that checks MP and registers a shot with its Draw and Action callbacks, which then move, time
 * out and remove that shot.
 */
namespace WitchTravel4.Game
{
	using System;
	using System.Collections.Generic;
	using WitchTravel4.Game.Gui;
	using System.Windows;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using WitchTravel4.Game.Resource;

	/// <summary>
	/// Only the static Instance exists because the constructor is private, so PlayerState.Instance
	/// and this, both used below, are the same object.
	/// </summary>
	sealed class PlayerState : StateBase
	{
		/// <summary>
		/// Limits shared by the setters, AllReset and Restart: a new game starts with 5 lives and
		/// HP and MP full.
		/// </summary>
		public static class Default
		{
			/// <summary>プレイヤーの初期 LIFE</summary>
			public const Int32 DefaultLife = 5;

			/// <summary>HP の上限</summary>
			public const Int32 MaxHp = 20;

			/// <summary>MP の上限</summary>
			public const Int32 MaxMp = 100;

			/// <summary>LIFE の上限</summary>
			public const Int32 MaxLife = 99;
		}

		/// <summary>プレイヤーの唯一のインスタンスを取得します。</summary>
		public static readonly PlayerState Instance = new PlayerState();

		#region プロパティ

		/// <summary>
		/// Frames of sliding left; every write passes through Range(0, 15) in the setter.
		/// </summary>
		Int32 slidingTime;
		/// <summary>ｽﾗｲﾃﾞｨﾝｸﾞ状態かどうかを表す値を取得、または設定します。 1 以上の場合、ｽﾗｲﾃﾞｨﾝｸﾞ状態にあると見なされます。</summary>
		public Int32 SlidingTime
		{
			get { return this.slidingTime; }
			set { this.slidingTime = value.Range(0, 15); }
		}

		/// <summary>状態の 1 つを取得、または設定します。</summary>
		public SlidingState SlidingState;

		/// <summary>状態の 1 つを取得、または設定します。</summary>
		public LadderCatchState LadderCatchState;

		/// <summary>
		/// Cooldown between attacks, lowered by one in each Action; ItemGetterAdd fires only when
		/// it reads 0 and then writes 999, which the setter passes through Range(0, 15).
		/// </summary>
		Int32 shotDelay;
		/// <summary>攻撃間隔を表す値を取得、または設定します。 1 以上の場合、攻撃状態にあると見なされます。</summary>
		public Int32 ShotDelay
		{
			get { return this.shotDelay; }
			set { this.shotDelay = value.Range(0, 15); }
		}

		/// <summary>攻撃タイプを取得、または設定します。</summary>
		public PlayerWeapon Weapon;


		/// <summary>
		/// Lives; Restart takes one away per death and IsGameOver tests for 0.
		/// </summary>
		Int32 life;
		/// <summary>LIFE を取得、または設定します。</summary>
		public Int32 Life
		{
			get { return this.life; }
			set { this.life = value.Range(0, Default.MaxLife); }
		}


		/// <summary>
		/// HP; reaching 0 makes IsDead true, which sends Action to DeadAction and Draw to the dead
		/// pose.
		/// </summary>
		Int32 hp;
		/// <summary>HP を取得、または設定します。</summary>
		public Int32 Hp
		{
			get { return this.hp; }
			set { this.hp = value.Range(0, Default.MaxHp); }
		}

		/// <summary>
		/// MP, spent by every weapon except NormalShot; CanUseMagic and CanNotUseMagic test it
		/// against 0.
		/// </summary>
		Int32 mp;
		/// <summary>MP を取得、または設定します。</summary>
		public Int32 Mp
		{
			get { return this.mp; }
			set { this.mp = value.Range(0, Default.MaxMp); }
		}

		/// <summary>
		/// Set by InitHeelItem from cleared stages whose secret item is the HP full heal, with
		/// writes bounded by Range(0, 2).
		/// </summary>
		Int32 hpHealItemCount;
		/// <summary>回復アイテムの HP の回復量を取得、または設定します。</summary>
		public Int32 HpHealItemCount
		{
			get { return this.hpHealItemCount; }
			set { this.hpHealItemCount = value.Range(0, 2); }
		}

		/// <summary>回復アイテムの HP の回復量がﾁｪｯｸ状態かどうかを取得します。</summary>
		public Boolean IsUseCheckHpHealItem { get { return this.HpHealItemCount > 0; } }

		/// <summary>HP 自動回復までの経過フレーム</summary>
		Int32 hpHeelDelay;

		/// <summary>
		/// Set by InitHeelItem from cleared stages whose secret item is the MP full heal, with
		/// writes bounded by Range(0, 2).
		/// </summary>
		Int32 mpHealItemCount;
		/// <summary>回復アイテムの MP の回復量を取得、または設定します。</summary>
		public Int32 MpHealItemCount
		{
			get { return this.mpHealItemCount; }
			set { this.mpHealItemCount = value.Range(0, 2); }
		}

		/// <summary>回復アイテムの MP の回復量がﾁｪｯｸ状態かどうかを取得します。</summary>
		public Boolean IsUseCheckMpHealItem { get { return this.MpHealItemCount > 0; } }

		/// <summary>MP 自動回復までの経過フレーム</summary>
		Int32 mpHeelDelay;

		/// <summary>自動回復量を HP を取得、または設定します。</summary>
		public Boolean IsHpAutoHeal;

		/// <summary>自動回復量を MP を取得、または設定します。</summary>
		public Boolean IsMpAutoHeal;

		/// <summary>現在いるエリア番号を取得、または設定します。</summary>
		public Int32 NowAreaNum;

		/// <summary>リスタート地点のエリア番号を取得、または設定します。</summary>
		public Int32 RestartAreaNum;

		/// <summary>リスタート地点の座標を取得、または設定します。</summary>
		public Vector RestartPoint;

		/// <summary>風状態を取得、または設定します。</summary>
		public Wind Wind;

		/// <summary>風向きを取得、または設定します。</summary>
		public Direction WindDirection;

		/// <summary>自動スクロール状態を取得、または設定します。</summary>
		public AutoScrollProperty AutoScrollProperty;

		/// <summary>自動スクロール速度を取得、または設定します。</summary>
		public Int32 AutoScrollSpeed;

		/// <summary>自動スクロール時のマップ端座標を取得、または設定します。</summary>
		public Int32 AutoScrollX;

		/// <summary>画面が止まっている終わり地点座標を取得、または設定します。</summary>
		public Vector ScrollEndPoint;

		/// <summary>
		/// A second renderer kept apart from the player's own, so drawing the snowboard never
		/// changes the player's frame, mask or point.
		/// </summary>
		readonly BitmapRenderer snowBoardRenderer = new BitmapRenderer();

		#endregion

		/// <summary>
		/// Starts from the same values as a new game.
		/// </summary>
		PlayerState()
		{
			this.AllReset();
		}

		/// <summary>プレイヤーの値を初期化する便利ﾒｿｯﾄﾞ</summary>
		public void AllReset()
		{
			// Resets only the lasting game values; per-stage states such as sliding, wind and
			// auto-scroll are set by InitStageStart instead.
			this.Life = Default.DefaultLife;
			this.Hp = Default.MaxHp;
			this.Mp = Default.MaxMp;
			this.NowAreaNum = 0;
			this.Point = new Vector(0d, 0d);
			this.RestartAreaNum = 0;
			this.RestartPoint = new Vector(0d, 0d);
			this.HpHealItemCount = 0;
			this.MpHealItemCount = 0;
			this.IsHpAutoHeal = false;
			this.IsMpAutoHeal = false;
			this.Weapon = PlayerWeapon.NormalShot;
			this.Direction = Direction.Left;
		}

		/// <summary>ステージ開始時のプレイヤーの値を初期化する便利ﾒｿｯﾄﾞ</summary>
		public void InitStageStart(Int32 startPointNum)
		{
			// Works on Instance, the same object as this; startPointNum indexes the map's
			// PlayerPosition, so it must be a valid index there.
			var ps = PlayerState.Instance;
			var map = MapData.Instance;
			ps.Direction = Direction.Right;
			ps.NowAreaNum = map.AreaNum;
			ps.Point = map.PlayerPosition[startPointNum];
			ps.SlidingTime = 0;
			ps.SlidingState = SlidingState.Not;
			ps.ShotDelay = 0;
			ps.LadderCatchState = LadderCatchState.Not;
			ps.Gravity = 0;
			ps.InvincibleTime = 0;
			ps.Wind = Wind.Not;
			ps.AutoScrollProperty = AutoScrollProperty.Not;
			ps.AutoScrollSpeed = 0;
			ps.AutoScrollX = 0;
			// Clears the snowboard travel counter used by DrawSnowBoardEnd, so the next board
			// starts from ScrollEndPoint.
			ps.snowBoardAutoMoveX = 0;
            this.ScrollEndPoint = new Vector(0d, 0d);
		}

		/// <summary>ゲーム開始時のHP回復と、MP回復の量を増加させるﾒｿｯﾄﾞ</summary>
		public void InitHeelItem()
		{
			// Counts restart from zero on each call, so calling again recounts rather than adding
			// to earlier totals.
			this.HpHealItemCount = 0;
			this.MpHealItemCount = 0;
			foreach (var state in StagePlayData.Instance.StageClearState)
			{
				//クリア状態
				var stageClearState = state.Value.IsStageClear && state.Value.IsGetSecretItem;

				// The scan stops at the first stage whose secret item name is not found, so later
				// stages are not counted. Example: two cleared HP full-heal stages before that
				// point give HpHealItemCount 2.
				if (!state.Key.GetSecretItemNameFind()) break;
				if (state.Key.GetSecretItem() == StageSecretItem.HPAllHeel && stageClearState) this.HpHealItemCount += 1;
				if (state.Key.GetSecretItem() == StageSecretItem.MPAllHeel && stageClearState) this.MpHealItemCount += 1;
			}
		}

		/// <summary>アイテムクリア時、自動回復状態にするﾒｿｯﾄﾞ</summary>
		public void InitAutoHeel()
		{
			// Unlike InitHeelItem, the flags are assigned rather than added and are not reset
			// first, so for each item kind the last matching stage reached decides the flag.
			foreach (var state in StagePlayData.Instance.StageClearState)
			{
				//クリア状態
				var stageClearState = state.Value.IsStageClear && state.Value.IsGetSecretItem;

				// Same early stop as InitHeelItem: entries after the first one without a secret
				// item name are ignored.
				if (!state.Key.GetSecretItemNameFind()) break;
				if (state.Key.GetSecretItem() == StageSecretItem.HPAutoHeel) this.IsHpAutoHeal = stageClearState;
				if (state.Key.GetSecretItem() == StageSecretItem.MPAutoHeel) this.IsMpAutoHeal = stageClearState;
			}
		}


		/// <summary>リスタート地点を記録するメソッド</summary>
		public void SetRestartPoint(Int32 areaNum, Vector point)
		{
			// Read back by Restart, which moves the player to this area and point after a death.
			this.RestartAreaNum = areaNum;
			this.RestartPoint = point;
		}

		/// <summary>プレイヤーの LIFE が 0 であるかどうかを取得します。</summary>
		public Boolean IsGameOver { get { return this.Life == 0; } }


		/// <summary>
		/// Invincibility frames; Action lowers it by one each step, writes pass through Range(0,
		/// 100), and values above 70 also mean the screen is stopped.
		/// </summary>
		Int32 invincibleTime;
		/// <summary>壁にぶつかった時の無敵時間を表す値を取得、または設定します。 1 以上の場合、無敵状態になります。</summary>
		public Int32 InvincibleTime
		{
			get { return this.invincibleTime; }
			set { this.invincibleTime = value.Range(0, 100); }
		}


		/// <summary>無敵時間が 70 を超えている間、画面停止状態であるかどうかを取得します。</summary>
		public Boolean IsStopTime { get { return this.InvincibleTime > (100 - 30); } }

		/// <summary>プレイヤーの HP が 0 かどうかを取得します。</summary>
		public Boolean IsDead { get { return this.Hp == 0; } }

		/// <summary>プレイヤーの HP が 0 よりも多いどうかを取得します。</summary>
		public Boolean IsLive { get { return this.Hp > 0; } }

		/// <summary>プレイヤーの MP が 1 以上であるかどうかを取得します。</summary>
		public Boolean CanUseMagic { get { return this.Mp > 0; } }

		/// <summary>プレイヤーの MP が 0 かどうかを取得します。</summary>
		public Boolean CanNotUseMagic { get { return this.Mp == 0; } }

		/// <summary>プレイヤーの中心を基準に 400x360 ピクセルで描画領域を取得します。</summary>
		public Point GetViewPoint()
		{
			// The view is 400 by 360 pixels centred on the body, then kept inside the map.
			// Example: a body centred at x 150 gives viewLeft 150 - 200 = -50, which Range(0.0,
			// MapWidth - 400) brings up to 0.
			var map = MapData.Instance;
			var rect = PlayerState.Instance.BodyRect;

			var viewLeft = RectEx.GetCenter(rect).X - (400 / 2);
			var viewTop = RectEx.GetCenter(rect).Y - (360 / 2);
			viewLeft = viewLeft.Range(0.0, map.MapWidth - 400);
			// The vertical edge still follows the player during auto-scroll; only the horizontal
			// edge is replaced by AutoScrollX, the same edge ScrollMapEndLine uses to hold the
			// player in view.
			viewTop = viewTop.Range(0.0, map.MapHeight - 360);

			//スクロール状態の時は自動スクロール位置に固定
			if (this.AutoScrollProperty == AutoScrollProperty.AutoScroll) viewLeft = AutoScrollX;

			return new Point(viewLeft, viewTop);
		}

		/// <summary>プレイヤーの中心を基準に 400x360 ピクセルで描画領域を取得します。</summary>
		public Rect GetViewRect()
		{
			// Same origin as GetViewPoint with the fixed 400 by 360 size.
			return new Rect(this.GetViewPoint(), new Size(400d, 360d));
		}

		/// <summary>
		/// ﾌﾟﾚｲﾔｰの状態を画面上に描写するためのﾒｿｯﾄﾞ
		/// </summary>
		/// <param name="dc">描画先</param>
		public override void Draw(DrawingContext dc)
		{
			// The shared renderer is reconfigured on every call: point and direction are copied
			// here, the helpers pick the frame, DrawDamageTime sets the mask, and after rendering
			// DrawEnd resets the frame to (0, 0) and the mask to off.
			var renderer = this.Renderer;
			if (this.IsLive)
			{
				//プレイヤーの描画
				renderer.Resource = BitmapResource.Dict[BitmapResourceList.Player];
				// Point is copied fresh each frame, so the 12-pixel shifts applied by the frame
				// helpers never accumulate.
				renderer.Point = this.Point;
				renderer.Direction = this.Direction;

				//プレイヤーの状態に応じて絵を決める。
				//プレイヤーの通常の状態
				if (!this.IsStopTime) this.DrawMoveTime();
				//画面停止時の状態
				else this.DrawStopTime();

				//プレイヤーのダメージ状態
				this.DrawDamageTime();


				//描画
				renderer.Render(dc);

				// Resetting here makes (0, 0) the default pose for the next frame. FrameWalk with
				// no key held, and the early return in DrawMoveTime, leave the frame untouched and
				// rely on it.
				this.DrawEnd();

				//雪原ステージのボード表示
				if (this.AutoScrollProperty == AutoScrollProperty.AutoScroll) this.DrawSnowBoard(dc);
				//ゴール付近のﾎﾞｰﾄﾞの描画
				else if (this.AutoScrollProperty == AutoScrollProperty.End)
				{
					// After auto-scroll ends the board keeps sliding away; DrawSnowBoardEnd
					// switches the state to Not once this counter reaches 50.
					this.snowBoardAutoMoveX++;
					this.DrawSnowBoardEnd(dc);
				}
			}
			else
			{
				// Dead pose (0, 2) with the mask off; while auto-scroll is still on, the board is
				// drawn from ScrollEndPoint, its counter advanced by DeadAction.
				DrawDead(dc);
				//死亡時かつスクロールモードだったら
				if (this.AutoScrollProperty == AutoScrollProperty.AutoScroll) this.DrawSnowBoardEnd(dc);
			}
		}

		/// <summary>プレイヤーが死んだ時に表示する描画メソッド</summary>
		void DrawDead(DrawingContext dc)
		{
			var renderer = this.Renderer;
			renderer.Resource = BitmapResource.Dict[BitmapResourceList.Player];
			renderer.FrameX = 0;
			renderer.FrameY = 2;
			renderer.IsUseMask = false;
			renderer.Render(dc);
		}

		/// <summary>雪原ステージのプレイヤー死亡時のスノーボード</summary>
		void DrawSnowBoardEnd(DrawingContext dc)
		{
			// The board sits at ScrollEndPoint plus 10 pixels right and 1 down per count. Example:
			// count 3 gives an offset of (30, 3); at 50 it is (500, 50) and the state turns to
			// Not.
			var renderer = this.snowBoardRenderer;
			renderer.Resource = BitmapResource.Dict[BitmapResourceList.Trap2];
			renderer.Point = this.ScrollEndPoint;
			renderer.Point.X += this.snowBoardAutoMoveX * 10;
			renderer.Point.Y += this.snowBoardAutoMoveX;
			renderer.Render(dc);

            // Switching to Not ends both snowboard branches in Draw, so the board disappears after
            // this frame.
            if (this.snowBoardAutoMoveX == 50) this.AutoScrollProperty = AutoScrollProperty.Not;
		}

		/// <summary>wind 以外のｱｸｼｮﾝの時に表示するプレーヤーの描画の状態の処理 </summary>
		void DrawMoveTime()
		{
			var renderer = this.Renderer;

			//スライディング状態にあれば、
			if (this.SlidingState != SlidingState.Not)
			{
				this.FrameSliding();
				// The sliding sprite is drawn 12 pixels higher, and DrawSnowBoard adds 12 only
				// when not sliding, so the board sits 12 pixels below the sprite in both poses.
				renderer.Point.Y -= 12;
			}
			//上り下り状態に合ったら
			else if (this.LadderCatchState != LadderCatchState.Not)
			{
				this.FrameLadderUpDown();
			}
			//はしごを掴んでいない時
			else
			{
				// If the body's bottom row lies below the map grid, the frame stays at DrawEnd's
				// (0, 0), and BackView is not indexed out of range on the next line.
				if (!(this.BodyRect.GetMassBottom() < MapData.Instance.BackView.GetLength(1))) return;

				//地面の上に立っている時は歩く絵にする
				if (
					this.Gravity == 0
					&& MapData.Instance.BackView[this.BodyRect.GetMassLeft(), this.BodyRect.GetMassBottom()].Property == BackViewProperty.Wall
					) this.FrameWalk();

				//空中にいる時
				else
				{
					// In the air: pose (3, 0), or (1, 1) while shotTime counts down the 10 attack
					// frames that each weapon's Add method sets.
					if (this.shotTime == 0)
					{
						//空中にいる状態
						renderer.FrameX = 3;
						renderer.FrameY = 0;
					}
					else
					{
						shotTime--;
						renderer.FrameX = 1;
						renderer.FrameY = 1;
					}
				}
			}
		}

		/// <summary>画面停止時の状態表示</summary>
		void DrawStopTime()
		{
			var renderer = this.Renderer;
			var rect = this.BodyRect;
			// Stop time shows the (0, 2) pose, raised 12 pixels when a wall is in the row above
			// the head; HitTestWall treats that row as empty when it is off the top of the map.
			renderer.FrameX = 0;
			renderer.FrameY = 2;
			if (MapData.Instance.BackView.HitTestWall(rect.GetMassLeft(), rect.GetMassTop() - 1))
			{
				renderer.Point.Y -= 12;
			}
		}

		/// <summary>無敵時間中の点滅の表示</summary>
		void DrawDamageTime()
		{
			var renderer = this.Renderer;
			//無敵中だったら画面をちらつかせる。
			if (this.InvincibleTime != 0)
			{
				// Blinks in 10-frame bands below 70: values 1-9, 20-29, 40-49 and 60-69 set the
				// mask, and 10-19, 30-39 and 50-59 clear it. From 70 up the mask keeps DrawEnd's
				// off value.
				if (this.InvincibleTime < 10) renderer.IsUseMask = true;
				else if (this.InvincibleTime < 20) renderer.IsUseMask = false;
				else if (this.InvincibleTime < 30) renderer.IsUseMask = true;
				else if (this.InvincibleTime < 40) renderer.IsUseMask = false;
				else if (this.InvincibleTime < 50) renderer.IsUseMask = true;
				else if (this.InvincibleTime < 60) renderer.IsUseMask = false;
				else if (this.InvincibleTime < 70) renderer.IsUseMask = true;
			}
		}

		/// <summary>描画が終わった後の処理</summary>
		void DrawEnd()
		{
			var renderer = this.Renderer;
			renderer.FrameX = 0;
			renderer.FrameY = 0;
			renderer.IsUseMask = false;
		}

		/// <summary>雪原ステージのオート中のスノーボードの表示</summary>
		void DrawSnowBoard(DrawingContext dc)
		{
			var renderer = this.snowBoardRenderer;
			renderer.Resource = BitmapResource.Dict[BitmapResourceList.Trap2];
			renderer.Point = this.Point;
			if (this.SlidingState == SlidingState.Not) renderer.Point.Y += 12;

			renderer.Render(dc);
		}

		/// <summary>プレイヤーのスライディング中の絵を表示します</summary>
		void FrameSliding()
		{
			var renderer = this.Renderer;
			renderer.FrameX = 4;
			renderer.FrameY = 0;
		}

		/// <summary>上下はしごのコマの移動を行う</summary>
		void FrameLadderUpDown()
		{
			var renderer = this.Renderer;
			// Shares the walk counter with FrameWalk. While up or down is held it cycles through 8
			// steps: counts 1-3 show (2, 1), counts 4-8 show (3, 1), and at 8 the counter returns
			// to 0.
			if (this.shotTime == 0)
			{
				//攻撃していない状態
				if (KeyEventRunner.Keys[UseKey.UpKey].IsKeyDown() || KeyEventRunner.Keys[UseKey.DownKey].IsKeyDown())
				{
					this.walk++;
					if (this.walk < 4)
					{
						//走っている状態
						renderer.FrameX = 2;
						renderer.FrameY = 1;
					}
					else if (this.walk < 8)
					{
						renderer.FrameX = 3;
						renderer.FrameY = 1;
					}
					else if (this.walk == 8)
					{
						//走っている状態
						renderer.FrameX = 3;
						renderer.FrameY = 1;
						this.walk = 0;
					}
				}
				else
				{
					//止まっている状態
					renderer.FrameX = 2;
					renderer.FrameY = 1;
				}
			}
			//攻撃している状態
			else
			{
				// The attack pose on a ladder is (4, 1) while shotTime runs down.
				this.shotTime--;
				renderer.FrameX = 4;
				renderer.FrameY = 1;
			}
		}


		/// <summary>歩いたときの状態のコマの移動を行う</summary>
		void FrameWalk()
		{
			var renderer = this.Renderer;
            // Same 8-step cycle as FrameLadderUpDown with frames (1, 0) and (2, 0); with no
            // horizontal key held the frame stays at (0, 0) from DrawEnd.
            if (this.shotTime == 0)
            {
                //攻撃していない状態
                if (KeyEventRunner.Keys[UseKey.RightKey].IsKeyDown() || KeyEventRunner.Keys[UseKey.LeftKey].IsKeyDown())
                {
                    //自動スクロールではない場合は歩く
                    if (this.AutoScrollProperty != AutoScrollProperty.AutoScroll)
                    {
                        walk++;

                        if (walk < 4)
                        {
                            //走っている状態
                            renderer.FrameX = 1;
                            renderer.FrameY = 0;
                        }
                        else if (walk < 8)
                        {
                            renderer.FrameX = 2;
                            renderer.FrameY = 0;
                        }
                        else if (walk == 8)
                        {
                            //走っている状態
                            renderer.FrameX = 2;
                            renderer.FrameY = 0;
                            this.walk = 0;
                        }
                    }

                    //自動スクロール中は走らない。
                    else
                    {
                        // While auto-scrolling the player rides the board, so a held key shows the
                        // standing pose (0, 0) and walk is not advanced.
                        renderer.FrameX = 0;
                        renderer.FrameY = 0;
                    }
                }
            }
            //攻撃している状態
            else
            {
                // The attack pose on the ground or a wall is (0, 1).
                shotTime--;
                renderer.FrameX = 0;
                renderer.FrameY = 1;
            }
		}

		#region アクションメソッド

		/// <summary>歩行アニメーションのカウンタ</summary>
		int walk;

		/// <summary>攻撃の絵を表示する残りフレーム</summary>
		int shotTime;

		/// <summary>プレイヤーのアクションを行います</summary>
		public override void Action()
		{
			// Timers drop first, so a value set to N during the previous step reads as N - 1 in
			// the checks below.
			this.InvincibleTime -= 1;
			this.ShotDelay -= 1;

			//画面停止中でなかったら、通常のアクションを実行します。
			if (!this.IsStopTime)
			{
				this.ActionNoStopTime();
				// DeadAction runs in the same step that HP reaches 0, including the crush set by
				// ScrollMapEndLine inside ActionNoStopTime.
				if (this.IsDead) this.DeadAction();
			}
			//画面停止中は移動だけを行います。
			else
			{
				// During stop time, input, shooting and area changes are skipped, but auto-scroll,
				// gravity and the scroll edge still apply, so the screen keeps scrolling.
				ActionAutoScrollMove();	//自動スクロール移動
				MapObjectAction.CharaGravity(this);	//重力による移動
				MapObjectAction.CharaUpdataPoint(this);	//移動を行う
				this.ScrollMapEndLine();  //マップの終わりの設定
			}

			// Healing and pause run only while alive; the fall-out check below runs in every
			// state.
			if (this.IsLive)
			{
				//回復
				AutoHeel();

				ShowPauseMenu();
			}

			//画面外落下ﾁｪｯｸﾒｿｯﾄﾞ
			MapObjectAction.CharaInDeadLine(this);
		}

		/// <summary>ポーズ中時の処理</summary>
		void ShowPauseMenu()
		{
			var key = KeyEventRunner.Keys[UseKey.PauseKey];
			// Pause fires only on the press frame, and player shots are cleared before the scene
			// switches.
			if (key.State == KeyPressState.StartPress)
			{
				//プレイヤーの弾を削除する
				ShotState.List.RemoveAll(shot => shot.ShotType == ShotType.Player);

				//ﾎﾟｰｽﾞ画面にする
				Display.Instance.Scene = new PauseScene();
			}
		}

		/// <summary>画面停止中でない時のアクションを行います</summary>
		void ActionNoStopTime()
		{
			// Order matters. Wind, jump, gravity, ladder, sliding and walking all add to the
			// pending movement, then the shot is spawned and auto-scroll adds its speed. Only then
			// does CharaUpdataPoint apply the movement, and ScrollMapEndLine bounds the new X
			// before the area-change check.
			this.ActionWindMove();
			MapObjectAction.PlayerJump(this);	//プレーヤーのジャンプ
			MapObjectAction.CharaGravity(this);	//重力による移動
			MapObjectAction.PlayerLadderUpDown(this);	//はしごを上り下りする
			// PlayerSliding returns the new sliding state, which is stored for Draw and for the
			// 12-pixel snowboard offsets.
			this.SlidingState = MapObjectAction.PlayerSliding(this);	//プレーヤーのスライディング
			MapObjectAction.PlayerWalk(this);	//左右への移動
			this.ShotAdd();	//弾の追加
			this.ActionAutoScrollMove();	//自動スクロール行う
            MapObjectAction.CharaUpdataPoint(this);	//移動を行う
            ScrollMapEndLine();  //マップの終わりの設定
            MapObjectAction.PlayerNextArea(this);	//次のエリアに行くときの処理
		}

        /// <summary>マップの自動移動の終わりのメソッド</summary>
        void ScrollMapEndLine()
        {
            if (this.AutoScrollProperty == AutoScrollProperty.AutoScroll)
            {
                // Keeps the player between the view's left edge and its right edge minus the body
                // width. Example: AutoScrollX 1000 and Width 20 allow X from 1000 to 1380.
                Int32 camera = this.AutoScrollX;
                Double right = this.AutoScrollX + 400 - this.Width;
                this.X = this.X.Range(camera, right);

                // The wall check is made only when the player is pinned to the left edge; each
                // mass row of the body height is tested in the column at the body's right side.
                if (camera == this.X)
                {
                    for (int i = 0; i < this.Size.GetMassHeight(); i++)
                    {
                        if (MapData.Instance.BackView.HitTestWall(this.BodyRect.GetMassRight(), this.BodyRect.GetMassTop() + i))
                        {
                            //Hit テストの位置(マップ端左)が画面の右端より小さいときのみ動作を行う。
                            var hit = this.BodyRect.GetMassRight() * 20;
                            // hit is that column's left pixel edge at 20 pixels per mass. If it
                            // lies left of the body's right edge, the wall overlaps the player,
                            // who is crushed by the scroll. Example: column 10 gives 200, which is
                            // less than a right edge of 205.
                            if (hit < this.BodyRect.Right)
                            {
                                // HP 0 makes Action call DeadAction, and ScrollEndPoint fixes
                                // where the board flies off from, shifted 12 down when standing to
                                // match DrawSnowBoard.
                                this.Hp = 0;
                                this.ScrollEndPoint = this.Point;
                                if (this.SlidingState == SlidingState.Not)
                                {
                                    this.ScrollEndPoint.Y += 12;
                                }
                            }
                        }
                    }
                }
            }
        }

		/// <summary>風による移動の処理</summary>
		void ActionWindMove()
		{
			// Wind is ignored on a ladder; weak wind adds 2 and strong wind 3 pixels per step,
			// with any direction other than Right pushing left.
			if (this.LadderCatchState == LadderCatchState.Not)
			{
				switch (this.Wind)
				{
					case Wind.Weak:
						if (this.WindDirection == Direction.Right) this.MoveX += 2;
						else this.MoveX -= 2;
						break;

					case Wind.Strong:
						if (this.WindDirection == Direction.Right) this.MoveX += 3;
						else this.MoveX -= 3;
						break;

					default:
						break;
				}
			}
		}

		void ActionAutoScrollMove()
		{
			// The player and the view move by the same speed, so the player keeps its place on
			// screen unless other movement is added.
			if (this.AutoScrollProperty == AutoScrollProperty.AutoScroll)
			{
				this.MoveX += AutoScrollSpeed;
				this.AutoScrollX += AutoScrollSpeed;
			}
		}

		/// <summary>自動回復の処理</summary>
		void AutoHeel()
		{
			//自動回復状態かつアイテムｸﾘｱ
			if (IsHpAutoHeal) hpHeelDelay++;
			// The delay counts only while the flag is on, and every 100 counted steps restore 1
			// point. Example: with IsHpAutoHeal set, HP 10 becomes 11 after 100 steps alive.
			if (hpHeelDelay == 100)
			{
				hpHeelDelay = 0;
				this.Hp += 1;
			}


			// Same timing for MP, with its own counter.
			if (IsMpAutoHeal) mpHeelDelay++;
			if (mpHeelDelay == 100)
			{
				mpHeelDelay = 0;
				this.Mp += 1;
			}
		}

		/// <summary>
		/// Steps spent dead; DeadAction restarts at 50.
		/// </summary>
		int deadTime;
		/// <summary>
		/// Snowboard travel counter, advanced by DeadAction while dead and by Draw after
		/// auto-scroll ends, and zeroed by Restart and InitStageStart.
		/// </summary>
		int snowBoardAutoMoveX;

		/// <summary>ゲームオーバー状態の時のｱｸｼｮﾝ</summary>
		public void DeadAction()
		{
			this.deadTime++;
			this.snowBoardAutoMoveX++;

			// Restarts after 50 dead steps, or earlier on the press frame of the OK key.
			if (deadTime == 50||
				KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress
				) Restart();
		}

		/// <summary>HPが 0 かつ フレームの時、再スタートするｱｸｼｮﾝ</summary>
		void Restart()
		{
			// Restores HP, the restart area and point, and the NormalShot weapon, then spends a
			// life. Example: Life 1 becomes 0, so the game-over scene is shown instead of a
			// reload.
			this.deadTime = 0;
			this.snowBoardAutoMoveX = 0;
			this.Hp = Default.MaxHp;
			this.NowAreaNum = this.RestartAreaNum;
			this.Point = this.RestartPoint;
			this.Weapon = PlayerWeapon.NormalShot;
			this.Life -= 1;
			this.InvincibleTime = 0;
			this.Wind = Wind.Not;
			this.AutoScrollProperty = AutoScrollProperty.Not;
			this.AutoScrollX = 0;
			this.AutoScrollSpeed = 0;
			//ゲームオーバーになっていなかったら、再開
			if (this.Life > 0)
			{
				// Clears shots and rebuilds the area and its enemy, trap and item lists before the
				// new stage scene starts.
				ShotState.List.Clear();
				MapData.Instance.Load(MapData.Instance.StageNum, this.NowAreaNum);
				EnemyState.InitList();
				TrapState.InitList();
				ItemState.InitList();
				Display.Instance.Scene = new StageScene(0, false);
			}

			//なってたらゲームオーバー画面
			else Display.Instance.Scene = new GameOverScene();
		}


		#region 攻撃生成

		/// <summary>弾を追加するメソッド</summary>
		void ShotAdd()
		{
			// Picks the Add method for the current weapon; a value with no case throws
			// InvalidOperationException.
			switch (this.Weapon)
			{
				case PlayerWeapon.NormalShot:	this.NormalShotAdd();	break;
				case PlayerWeapon.ItemGetter:	this.ItemGetterAdd();	break;
				case PlayerWeapon.MagicJet:	this.MagicJetAdd();	break;
				case PlayerWeapon.MagicLift:	this.MagicLiftAdd();	break;
				case PlayerWeapon.MetalBoomerang:	this.MetalBoomerangAdd();	break;
				case PlayerWeapon.PowerShot:	this.PowerShotAdd();	break;
				case PlayerWeapon.SlashKnife:	this.SlashKnifeAdd();	break;
				default:
					throw new InvalidOperationException();
			}
		}

		//メイドステージ
		void MagicJetAdd()
		{
			// MagicJet spends no MP on creation; MP is only checked here and is drained in
			// MagicJetAction on each step the player rides the shot.
			ShotState shot = null;

			if (this.Mp >= PlayerWeaponEx.GetUseMp(this.Weapon))
			{
				if (MapObjectAction.PlayerShotAdd(this, 0, 2, this.MagicJetDraw, this.MagicJetAction, out shot))
				{
					shot.X = this.X;
					shot.Y = this.Y;
					// Placed 20 pixels ahead when facing right, or 40 pixels left of X when facing
					// left, level with the player's Y.
					if (this.Direction == Direction.Right) shot.X += 20;
					else shot.X -= 40;
					shotTime = 10;
				}
			}
		}

		void MagicJetDraw(ShotState shot, DrawingContext dc)
		{
			// Each Draw callback sets its own sprite on the shot's renderer from the shot's
			// direction and point.
			shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.PlayerShot0];
			shot.Renderer.Direction = shot.Direction;
			shot.Renderer.Point = shot.Point;
			shot.Renderer.Render(dc);
		}

		void MagicJetAction(ShotState shot)
		{
			// Pattern[0] is 1 while ridden this step and 0 otherwise; Pattern[1] counts
			// consecutive steps without a rider.
			var ps = PlayerState.Instance;

			//弾の大きさ
			shot.Size = SizeEx.GetMassSize(2, 1);

			//弾の処理
			if (ps.Gravity > 0)
			{
				//ﾌﾟﾚｲﾔｰが下へ落下中の時
				//ﾌﾟﾚｲﾔｰと弾が当たっているか否か
				if (MapObjectAction.HitTestObject(shot, ps))
				{
					// A rider is caught only while falling: shot and player both move 5 pixels in
					// the shot's direction, the player is set on top of the shot with gravity
					// stopped, and the idle count resets.
					Int32 move = 0;
					if (shot.Direction == Direction.Left) move = -5;
					else move = +5;

					shot.X += move;
					ps.MoveX += move;
					ps.Y = shot.Y - ps.Height;
					ps.MoveY = 0;
					ps.Gravity = 0;
					shot.Pattern[0] = 1;
					shot.Pattern[1] = 0;
				}
				else shot.Pattern[0] = 0;
			}
			else shot.Pattern[0] = 0;

			//Pattern[0]==0 →乗っていない 1=ﾌﾟﾚｲﾔｰが乗っている
			if (shot.Pattern[0] == 1)
			{
				//乗っている間は MP を消費する
				this.Mp -= PlayerWeaponEx.GetUseMp(this.Weapon);
				// MP is spent on every ridden step, so the jet vanishes once MP reaches 0.
				if (this.Mp == 0) ShotState.List.Remove(shot);
			}
			//乗っていない時
			else
			{
				shot.Pattern[1]++;
				// Fifty steps in a row without a rider remove the shot.
				if (shot.Pattern[1] == 50)
				{
					//50 フレーム経ったら
					ShotState.List.Remove(shot);
				}
			}

			//小道限界ﾁｪｯｸ
			MapObjectAction.ShotInDeleteLine(shot);
		}

		void MagicLiftAdd()
		{
			ShotState shot = null;

			// Unlike MagicJet, the lift pays its MP once, when it is created.
			if (this.Mp >= PlayerWeaponEx.GetUseMp(this.Weapon))
			{
				if (MapObjectAction.PlayerShotAdd(this, 0, 1, this.MagicLiftDraw, this.MagicLiftAction, out shot))
				{
					shot.X = this.X;
					shot.Y = this.Y;
					if (this.Direction == Direction.Right) shot.X += 20;
					else shot.X -= 20;
					//弾が追加されたら MP 消費する。
					this.Mp -= PlayerWeaponEx.GetUseMp(this.Weapon);
					shotTime = 10;
				}
			}
		}

		void MagicLiftDraw(ShotState shot, DrawingContext dc)
		{
			shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.PlayerShot1];
			shot.Renderer.Direction = shot.Direction;
			shot.Renderer.Point = shot.Point;
			shot.Renderer.Render(dc);
		}

		void MagicLiftAction(ShotState shot)
		{
			var ps = PlayerState.Instance;

			//弾の大きさ
			shot.Size = SizeEx.GetMassSize(1, 1);

			//弾の処理
			if (ps.Gravity > 0)
			{
				//Player が下へ落下中の時
				//Player と弾が当たっているか否か
				if (MapObjectAction.HitTestObject(shot, ps))
				{
					//当たっていたら Player を弾の上に乗せる
					ps.Y = shot.Y - ps.Height;
					// Only a falling player is caught; standing on the lift cancels gravity on
					// each step, so the player stays on it.
					ps.MoveY = 0;
					ps.Gravity = 0;
				}
			}

			//使っていると、ancPattern を増やす
			shot.Pattern[0]++;
			// The lift lasts 100 steps whether or not it is used.
			if (shot.Pattern[0] == 100)
			{
				//ancPattern が 100 になったら弾消しているよ。
				ShotState.List.Remove(shot);
			}

			//小道限界ﾁｪｯｸ
			MapObjectAction.ShotInDeleteLine(shot);
		}

		void ItemGetterAdd()
		{
			// Creates an item instead of a shot, only on the cancel key's press frame and only
			// when ShotDelay is 0.
			if (this.Mp >= PlayerWeaponEx.GetUseMp(this.Weapon))
			{
				var key = KeyEventRunner.Keys[UseKey.CancelKey];
				if (key.State == KeyPressState.StartPress && this.ShotDelay == 0)
				{
					ItemState item = null;
					// Each case from 0 to 2 creates one of three items.
					switch (Randomizer.Instance.Next(0, 3))
					{
						case 0: item = ItemState.Create(ItemList.HpHeel); break;
						case 1: item = ItemState.Create(ItemList.MpHeel); break;
						case 2: item = ItemState.Create(ItemList.OneUp); break;
					}

					// The item appears 40 pixels ahead of the player in the facing direction.
					item.X = this.X;
					item.Y = this.Y;
					//X方向は１文字分進んだ先。
					if (this.Direction == Direction.Left) item.X -= 40;
					else item.X += 40;

					ItemState.List.Add(item);
					//弾が追加されたら MP 消費する。
					this.Mp -= PlayerWeaponEx.GetUseMp(this.Weapon);
					shotTime = 10;
					// Blocks another item until ShotDelay, after the setter's Range(0, 15), counts
					// back down to 0.
					this.ShotDelay = 999;
				}
			}
		}


		void MetalBoomerangAdd()
		{
			ShotState shot = null;

			if (this.Mp >= PlayerWeaponEx.GetUseMp(this.Weapon))
			{
				// PlayerShotAdd returns true with the new shot only when it makes one, so MP is
				// charged only for shots actually created.
				if (MapObjectAction.PlayerShotAdd(this, 1, 1, this.MetalBoomerangDraw, this.MetalBoomerangAction, out shot))
				{
					//弾が追加されたら MP 消費する。
					this.Mp -= PlayerWeaponEx.GetUseMp(this.Weapon);
					shotTime = 10;
				}
			}
		}

		void MetalBoomerangDraw(ShotState shot, DrawingContext dc)
		{
			shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.PlayerShot2];
			shot.Renderer.Direction = shot.Direction;
			shot.Renderer.Point = shot.Point;
			shot.Renderer.Render(dc);
		}

		void MetalBoomerangAction(ShotState shot)
		{
			// Moves 5 pixels per step and turns back after the 20th step, so it goes about 100
			// pixels out before returning.
			shot.Size = SizeEx.GetMassSize(1, 1);

            //移動を行う
			if (shot.Direction == Direction.Right) shot.X += 5;
			else shot.X -= 5;

			//弾の移動
			shot.Pattern[0]++;
			if (shot.Pattern[0] == 20)
			{
				//移動の向きを反転する
				if (shot.Direction == Direction.Right) shot.Direction = Direction.Left;
				else shot.Direction = Direction.Right;
			}

			//小道限界ﾁｪｯｸ
			MapObjectAction.ShotInDeleteLine(shot);
		}


		void SlashKnifeAdd()
		{
			ShotState shot = null;
			if (this.Mp >= PlayerWeaponEx.GetUseMp(this.Weapon))
			{
				if (MapObjectAction.PlayerShotAdd(this, 3, 1, this.SlashKnifeDraw, this.SlashKnifeAction, out shot))
				{
					//弾が追加されたら MP 消費する。
					this.Mp -= PlayerWeaponEx.GetUseMp(this.Weapon);
					shotTime = 10;
				}
			}
		}

		void SlashKnifeDraw(ShotState shot, DrawingContext dc)
		{
			shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.PlayerShot3];
			shot.Renderer.Direction = shot.Direction;
			shot.Renderer.Point = shot.Point;
			shot.Renderer.Render(dc);
		}

		void SlashKnifeAction(ShotState shot)
		{
			var ps = PlayerState.Instance;
			// A 10 by 24 hitbox kept beside the player on every step, 10 pixels to the left or 20
			// to the right depending on facing, and removed on the 10th step.
			shot.Size = new Size(10,24);

            //移動の内容を指示
			shot.X = ps.X;
			shot.Y = ps.Y;
			if (ps.Direction == Direction.Left) shot.X -= 10;
			else shot.X += 20;

			//弾の移動
			shot.Pattern[0]++;
			if (shot.Pattern[0] == 10)
			{
				//ﾌﾟﾚｲﾔｰ攻撃中形態を解く
				ShotState.List.Remove(shot);
			}

			//小道限界ﾁｪｯｸ
			MapObjectAction.ShotInDeleteLine(shot);
		}


		//ｽﾀﾝﾀﾞｰﾄ弾
		/// <summary>通常ｼｮｯﾄの追加</summary>
		void NormalShotAdd()
		{
			ShotState shot = null;
			// The normal shot has no MP check or cost; only PlayerShotAdd decides whether a shot
			// is made.
			if (MapObjectAction.PlayerShotAdd(this, 1, 0, this.NormalShotDraw, this.NormalShotAction, out shot))
			{
				shotTime = 10;
			}
		}

		/// <summary>通常ｼｮｯﾄの描画</summary>
		void NormalShotDraw(ShotState shot, DrawingContext dc)
		{
			shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.PlayerShot4];
			shot.Renderer.Direction = shot.Direction;
			shot.Renderer.Point = shot.Point;
			shot.Renderer.Render(dc);
		}

		/// <summary>通常ｼｮｯﾄのｱｸｼｮﾝ</summary>
		void NormalShotAction(ShotState shot)
		{
			// Moves 5 pixels per step in its direction until ShotInDeleteLine removes it.
			shot.Size = SizeEx.GetMassSize(1, 1);

			//弾の移動
			if (shot.Direction == Direction.Right) shot.X += 5;
			else shot.X -= 5;

			//小道限界ﾁｪｯｸ
			MapObjectAction.ShotInDeleteLine(shot);
		}

		//つよいｼｮｯﾄ
		void PowerShotAdd()
		{
			ShotState shot = null;
			if (this.Mp >= PlayerWeaponEx.GetUseMp(this.Weapon))
			{
				if (MapObjectAction.PlayerShotAdd(this, 2, 1, this.PowerShotDraw, this.PowerShotAction, out shot))
				{
					//弾が追加されたら MP 消費する。
					this.Mp -= PlayerWeaponEx.GetUseMp(this.Weapon);
					// Apart from its MP cost, sprite and this flag, the power shot moves like the
					// normal shot, 5 pixels per step.
					shot.IsPowerShot = true;
					shotTime = 10;
				}
			}
		}

		void PowerShotDraw(ShotState shot, DrawingContext dc)
		{
			shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.PlayerShot5];
			shot.Renderer.Direction = shot.Direction;
			shot.Renderer.Point = shot.Point;
			shot.Renderer.Render(dc);
		}

		void PowerShotAction(ShotState shot)
		{
			shot.Size = SizeEx.GetMassSize(1, 1);
			if (shot.Direction == Direction.Right) shot.X += 5;
			else shot.X -= 5;

			//小道限界ﾁｪｯｸ
			MapObjectAction.ShotInDeleteLine(shot);
		}
		#endregion

		#endregion
	}
}
