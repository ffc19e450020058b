/*
 * Enemy model for the game. An abstract base keeps clamped hit points and invincibility ticks, a
 * shared static list of enemy objects, and a factory that turns an EnemyList value into one of the
 * private nested enemy classes. Each nested class overrides Action, run once per tick, and Draw,
 * which picks a sprite frame from counters that Action keeps. A living enemy moves and runs
 * contact and player-shot hit checks through MapObjectAction. Many also push ShotState objects
 * into ShotState.List and supply those shots' Draw and Action delegates. Dead enemies mostly just
 * fall under gravity. InitList rebuilds the list from MapData.Instance.Enemies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WitchTravel4.Game.Gui;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game
{
	/// <summary>
	/// Every enemy derives from this class. Point, X, Y, Direction, Size, Width, BodyRect,
	/// Renderer, MoveX, MoveY and Gravity are not declared here, so they come from StateBase.
	/// Subclasses override Action for per-tick logic and Draw for rendering. Each Action below
	/// starts by resetting Size and counting InvincibleTime down by one.
	/// </summary>
	abstract class EnemyState : StateBase
	{
		/// <summary>
		/// Shared list of enemy objects. InitList clears and refills it. Enemies append their own
		/// spawns to it during Action: PumpkinMan, EyeMushroom, MeteorMaker and several bosses. A
		/// landed Meteor removes itself. BossQueen and BossPhobia read Count to limit how many
		/// enemies they summon.
		/// </summary>
		public static readonly List<EnemyState> List = new List<EnemyState>();

		/// <summary>
		/// Backing field for Hp. Only the Hp setter writes it, so it stays within 0 to 100.
		/// </summary>
		private int hp;

		/// <summary>
		/// Backing field for InvincibleTime. Only its setter writes it, which keeps it within 0 to
		/// 5.
		/// </summary>
		private int invincibleTime;

		/// <summary>
		/// Enemy kind, assigned by Create right after the object is built.
		/// </summary>
		private EnemyList id;

		/// <summary>
		/// Set once by Create. It is false for enemies placed by InitList and for the heads and
		/// mushrooms released by PumpkinMan and EyeMushroom. It is true for the meteors and summons
		/// spawned by MeteorMaker, BossStar, BossQueen and BossPhobia.
		/// </summary>
		private bool defeatDelete;

		/// <summary>
		/// The setter is protected, but in this code only Create assigns the ID.
		/// </summary>
		public EnemyList ID
		{
			get => id;
			protected set => id = value;
		}

		public int Hp
		{
			get
			{
				return hp;
			}
			set
			{
				// Every write is clamped to 0..100. Setting 120 stores 100 and setting -3 stores
				// 0, so damage larger than the remaining hit points still lands exactly on zero.
				hp = NumberEx.Range(value, 0, 100);
			}
		}

		/// <summary>
		/// True only at zero hit points. Because the Hp setter clamps, any overkill still makes
		/// this true. Every Action and Draw branches on it to switch to dead behaviour and dead
		/// frames.
		/// </summary>
		public bool IsDead
		{
			get
			{
				return Hp == 0;
			}
		}

		/// <summary>
		/// Read-only outside the class; Create is the only writer.
		/// </summary>
		public bool IsDefeatDelete
		{
			get => defeatDelete;
			private set => defeatDelete = value;
		}

		public int InvincibleTime
		{
			get
			{
				return invincibleTime;
			}
			set
			{
				// Clamped to 0..5, so setting 10 stores 5. The `-= 1` at the top of every Action
				// therefore stops at 0 instead of going negative. Draw methods turn the renderer
				// mask on while this value is above zero.
				invincibleTime = NumberEx.Range(value, 0, 5);
			}
		}

		/// <summary>
		/// Rebuilds the enemy list from the map. It creates one enemy per MapData.Instance.Enemies
		/// entry, in the same order, with the map's direction and point and a false delete flag.
		/// The Clear first drops everything left from before, including summons.
		/// </summary>
		public static void InitList()
		{
			List.Clear();

			EnemyState state;

			foreach (EnemyProperty i in MapData.Instance.Enemies)
			{
				// Create supplies ID and starting Hp but not facing or position, so those are
				// copied from the map entry afterwards.
				state = Create(i.ID, false);
				state.Direction = i.Direction;
				state.Point = i.Point;
				List.Add(state);
			}
		}

		/// <summary>
		/// Factory used by InitList and by enemies that spawn other enemies. It builds the subclass
		/// for id, then sets ID, Hp from EnemyListEx.GetHp, and the delete flag. Subclass field
		/// initializers, such as BossLie's random turn timer, have already run by then.
		/// </summary>
		public static EnemyState Create(EnemyList id, bool isDefeatDelete)
		{
			EnemyState enemy = null;

			switch (id)
			{
				case EnemyList.Bat:
				{
					enemy = new Bat();
					break;
				}

				case EnemyList.PumpkinMan:
				{
					enemy = new PumpkinMan();
					break;
				}

				case EnemyList.PumplinHead:
				{
					enemy = new PumplinHead();
					break;
				}

				case EnemyList.CannonCake:
				{
					enemy = new CannonCake();
					break;
				}

				case EnemyList.ChocolateKnight:
				{
					enemy = new ChocolateKnight();
					break;
				}

				case EnemyList.BoundBallRed:
				{
					enemy = new BoundBallRed();
					break;
				}

				case EnemyList.BoundBallBlue:
				{
					enemy = new BoundBallBlue();
					break;
				}

				case EnemyList.Condor:
				{
					enemy = new Condor();
					break;
				}

				case EnemyList.Mimic:
				{
					enemy = new Mimic();
					break;
				}

				case EnemyList.Meteor:
				{
					enemy = new Meteor();
					break;
				}

				case EnemyList.MeteorMaker:
				{
					enemy = new MeteorMaker();
					break;
				}

				case EnemyList.UFOBlue:
				{
					enemy = new UFOBlue();
					break;
				}

				case EnemyList.UFORed:
				{
					enemy = new UFORed();
					break;
				}

				case EnemyList.MiniFortress:
				{
					enemy = new MiniFortress();
					break;
				}

				case EnemyList.Mutant:
				{
					enemy = new Mutant();
					break;
				}

				case EnemyList.WallSticker:
				{
					enemy = new WallSticker();
					break;
				}

				case EnemyList.MetalRabit:
				{
					enemy = new MetalRabit();
					break;
				}

				case EnemyList.Zombie:
				{
					enemy = new Zombie();
					break;
				}

				case EnemyList.Mushroom:
				{
					enemy = new Mushroom();
					break;
				}

				case EnemyList.EyeMushroom:
				{
					enemy = new EyeMushroom();
					break;
				}

				case EnemyList.Skelton:
				{
					enemy = new Skelton();
					break;
				}

				case EnemyList.WormMan:
				{
					enemy = new WormMan();
					break;
				}

				case EnemyList.PinkGirl:
				{
					enemy = new PinkGirl();
					break;
				}

				case EnemyList.LadyKnightRage:
				{
					enemy = new LadyKnightRage();
					break;
				}

				case EnemyList.PillarKnight:
				{
					enemy = new PillarKnight();
					break;
				}

				case EnemyList.MegaBurner:
				{
					enemy = new MegaBurner();
					break;
				}

				case EnemyList.FlameTower:
				{
					enemy = new FlameTower();
					break;
				}

				case EnemyList.RedSlime:
				{
					enemy = new RedSlime();
					break;
				}

				case EnemyList.FlameMaker:
				{
					enemy = new FlameMaker();
					break;
				}

				case EnemyList.Sherbet:
				{
					enemy = new Sherbet();
					break;
				}

				case EnemyList.Icicle:
				{
					enemy = new Icicle();
					break;
				}

				case EnemyList.BlueSlime:
				{
					enemy = new BlueSlime();
					break;
				}

				case EnemyList.Gigantes:
				{
					enemy = new Gigantes();
					break;
				}

				case EnemyList.Cannon:
				{
					enemy = new Cannon();
					break;
				}

				case EnemyList.SnowMan:
				{
					enemy = new SnowMan();
					break;
				}

				case EnemyList.Satellite:
				{
					enemy = new Satellite();
					break;
				}

				case EnemyList.Vomitor:
				{
					enemy = new Vomitor();
					break;
				}

				case EnemyList.CrazyCloud:
				{
					enemy = new CrazyCloud();
					break;
				}

				case EnemyList.BossMaid:
				{
					enemy = new BossMaid();
					break;
				}

				case EnemyList.BossLie:
				{
					enemy = new BossLie();
					break;
				}

				case EnemyList.BossStar:
				{
					enemy = new BossStar();
					break;
				}

				case EnemyList.BossMachine:
				{
					enemy = new BossMachine();
					break;
				}

				case EnemyList.BossHorror:
				{
					enemy = new BossHorror();
					break;
				}

				case EnemyList.BossQueen:
				{
					enemy = new BossQueen();
					break;
				}

				case EnemyList.BossBurning:
				{
					enemy = new BossBurning();
					break;
				}

				case EnemyList.BossBlizzard:
				{
					enemy = new BossBlizzard();
					break;
				}

				case EnemyList.BossSanta:
				{
					enemy = new BossSanta();
					break;
				}

				case EnemyList.BossAstro:
				{
					enemy = new BossAstro();
					break;
				}

				case EnemyList.BossPhobia:
				{
					enemy = new BossPhobia();
					break;
				}

				case EnemyList.BossWitch:
				{
					enemy = new BossWitch();
					break;
				}

				case EnemyList.BossSylpeedLisa:
				{
					enemy = new BossSylpeedLisa();
					break;
				}

				case EnemyList.BossThunderCola:
				{
					enemy = new BossThunderCola();
					break;
				}

				case EnemyList.BossCokarnBussas:
				{
					enemy = new BossCokarnBussas();
					break;
				}

				case EnemyList.FinalBossProtectZero:
				{
					enemy = new FinalBossProtectZero();
					break;
				}

				default:
				{
					// An EnemyList value without a case here raises InvalidOperationException
					// instead of returning null.
					throw new InvalidOperationException();
				}
			}

			enemy.ID = id;
			// Starting hit points pass through the Hp clamp, so a table value above 100 is stored
			// as 100.
			enemy.Hp = EnemyListEx.GetHp(id);
			enemy.IsDefeatDelete = isDefeatDelete;
			return enemy;
		}

		/// <summary>
		/// Perches without moving until EnemyUnderPlayerCheck first succeeds, then chases for the
		/// rest of its life. Contact damage is 2.
		/// </summary>
		private sealed class Bat : EnemyState
		{
			/// <summary>
			/// One-way latch: set the first time EnemyUnderPlayerCheck succeeds and never cleared.
			/// </summary>
			private bool isFlying;

			/// <summary>
			/// Counts Draw calls, not ticks, so the flap speed follows the draw rate. Every fifth
			/// draw it swaps FrameX between 1 and 2.
			/// </summary>
			private int wingPattern;

			/// <summary>
			/// Each call resets the renderer: sprite sheet, position and facing are reassigned and
			/// the mask is switched off, so an old invincibility mask never carries over. The alive
			/// frame then depends on isFlying; the dead frame is 3. Most Draw methods below follow
			/// this same order.
			/// </summary>
			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy0];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (isFlying)
					{
						wingPattern++;

						if (wingPattern == 5)
						{
							wingPattern = 0;
							// Coming from the perched frame 0, the first swap goes to 1 because
							// FrameX is not 1.
							if (br.FrameX == 1)
							{
								br.FrameX = 2;
							}
							else
							{
								br.FrameX = 1;
							}
						}
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				// Size is reassigned every tick to one map cell. The same per-tick reset appears
				// in every Action below, each with its own cell counts.
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (isFlying)
					{
						// EnemyChase runs before CharaUpdataPoint so the position update sees its
						// changes. No gravity call is made while flying.
						MapObjectAction.EnemyChase(this);
						MapObjectAction.CharaUpdataPoint(this);
					}
					else
					{
						if (MapObjectAction.EnemyUnderPlayerCheck(this))
						{
							isFlying = true;
						}
					}
					// Contact damage 2 with no extra condition. The player-shot check follows, so
					// both run on the same tick.
					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//죽음
				{
					// Once dead, only gravity and the position update run, so the body falls. No
					// further hit checks are made.
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Walker that steps MoveX by 3 per tick and turns at holes and walls. Contact damage is 3.
		/// On death it leaves a PumplinHead behind.
		/// </summary>
		private sealed class PumpkinMan : EnemyState
		{
			/// <summary>
			/// Makes sure the head is spawned on the first dead tick only.
			/// </summary>
			private bool isDefeated;

			/// <summary>
			/// Draw-call counter. When it reaches 8, the walk frame toggles between 1 and 2 and the
			/// count restarts.
			/// </summary>
			private int walk;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy1];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (walk == 8)
					{
						if (br.FrameX == 1)
						{
							br.FrameX = 2;
						}
						else
						{
							br.FrameX = 1;
						}
						walk = 0;
					}
					walk++;
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			/// <summary>
			/// X from the previous tick. FindNearWallTurn receives it to compare against the X
			/// after this tick's movement. It starts at -10, so the first tick compares against
			/// that value rather than a real position.
			/// </summary>
			double oldX = -10;

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임

					if (Direction == Direction.Left)
					{
						// MoveX is adjusted here; CharaGravity and CharaUpdataPoint below then act
						// on it.
						MoveX -= 3;
					}
					else
					{
						MoveX += 3;
					}

					//지면체크, 포인트이동, 데미지
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
					MapObjectAction.EnemyAndPlayerHit(this, 3, null);
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					//AI
					MapObjectAction.FindNearHoleTurn(this);

					//AI
					MapObjectAction.FindNearWallTurn(this, oldX);
					// Stored after the wall check so the next tick compares against this tick's
					// position.
					oldX = X;
				}
				else//쓰러짐
				{
					if (!isDefeated)
					{
						// The head starts at the body's point with a false delete flag and acts on
						// its own from then on.
						EnemyState p = Create(EnemyList.PumplinHead, false);
						p.Point = Point;
						List.Add(p);

						isDefeated = true;
					}

					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Head that calls EnemyChase and CharaUpdataPoint every tick with no gravity while alive.
		/// Contact damage is 2.
		/// </summary>
		private sealed class PumplinHead : EnemyState
		{
			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy2];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;
				}
				else
				{
					br.FrameX = 1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션

					MapObjectAction.EnemyChase(this);
					MapObjectAction.CharaUpdataPoint(this);
					// FindPlayer runs after the position update, so the facing is based on where
					// the head ended up this tick.
					MapObjectAction.FindPlayer(this);
					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Stationary cannon 1 by 4 cells tall. It stands under gravity, calls FindPlayer every
		/// tick, and fires a horizontal ball every 70 ticks, the first on tick 71. Contact damage
		/// is 2.
		/// </summary>
		private sealed class CannonCake : EnemyState
		{
			/// <summary>
			/// Three extra renderers for the body segments drawn below the head. They are reused on
			/// every draw.
			/// </summary>
			BitmapRenderer[] bodyRenderers = new BitmapRenderer[]
			{
				new BitmapRenderer(),
				new BitmapRenderer(),
				new BitmapRenderer()
			};

			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy3];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// DrawBodyArray fills the segment renderers, and the lambda places segment i
					// at (i + 1) * 12 below Y: i = 0 gives Y + 12, i = 2 gives Y + 36. The
					// segments render before the head, so the head is drawn over them.
					MapObjectAction.DrawBodyArray(this, 1, 0, bodyRenderers, i => new Vector(X, Y + ((i + 1) * 12)));

					for (int i = 0; i < bodyRenderers.Length; i++)
					{
						bodyRenderers[i].Render(dc);
					}
				}
				else
				{
					// A dead cannon skips the body segments and draws only its head renderer, with
					// FrameX -1.
					br.FrameX = -1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 4);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					MapObjectAction.FindPlayer(this);

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					// frame counts 1..70 between shots. ShotAdd resets it to 0 and the increment
					// below makes it 1, so the next shot comes 70 ticks later.
					if (frame == 70)
					{
						ShotAdd();
					}
					frame++;

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			/// <summary>
			/// Spawns one ball 20 px ahead on the facing side, level with Y. ShotDraw and ShotAct
			/// are handed to the shot as its delegates, so the ball keeps running from
			/// ShotState.List after this method returns.
			/// </summary>
			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = -20;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 2, ShotType.Enemy, Direction, X + x, Y);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);

				frame = 0;
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot0];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				// The hit box is reset to 10 by 10 on every tick.
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					// 3 px per tick in the direction the cannon faced when it fired.
					shot.X -= 3;
				}
				else
				{
					shot.X += 3;
				}


				// Every tick of overlap calls PlayerGiveDamage with the shot's Power. This handler
				// does not remove the shot.
				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Knight on a 110-tick loop. Counter values 0..69 call FindPlayer and pass a guard
		/// condition to both hit checks. At 90 it swings a short-lived slash, and at 110 the loop
		/// restarts. Contact damage is 3.
		/// </summary>
		private sealed class ChocolateKnight : EnemyState
		{
			/// <summary>
			/// Loop position. Draw maps 0..69 to FrameX 0, 70..89 to 1 and 90..109 to 2.
			/// </summary>
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy4];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (frame < 70)
					{
						br.FrameX = 0;
					}
					else if (frame < 90)
					{
						br.FrameX = 1;
					}
					else if (frame < 110)
					{
						br.FrameX = 2;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적

				if (!IsDead)
				{
					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					//액션

					if (frame < 70)
					{
						// FindPlayer is called only in the first 70 ticks, so the knight keeps its
						// facing through the wind-up and the swing.
						MapObjectAction.FindPlayer(this);
					}
					else if (frame == 90)
					{
						// Fires when the counter reads 90, before the increment below.
						ShotAdd();
					}
					else if (frame == 110)
					{
						// Reset to 0; the increment below then makes it 1.
						frame = 0;
					}
					frame++;

					// The condition is true only in the first 70 ticks and only when the player's
					// Direction differs from the knight's. The shot check uses the same test with
					// the shot's Direction. What a true result changes is decided inside
					// MapObjectAction.
					MapObjectAction.EnemyAndPlayerHit(this, 3, () => frame < 70 && PlayerState.Instance.Direction != Direction);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, shot => frame < 70 && shot.Direction != Direction);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = -20;
				}
				else
				{
					x = 20;
				}

				// The slash appears 20 px ahead on the facing side and never moves; it only counts
				// its lifetime.
				ss = new ShotState(1, 4, ShotType.Enemy, Direction, X + x, Y);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot1];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 24);

				// Pattern[0] counts this slash's ticks from its initial value. When it reaches 10
				// the slash removes itself from ShotState.List, but the hit test below still runs
				// on that last tick.
				shot.Pattern[0]++;
				if (shot.Pattern[0] == 10)
				{
					ShotState.List.Remove(shot);
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Bouncing ball. While frame is 0 it steps MoveX by 2 and jumps. On landing it switches to
		/// frame 1 for a short squash pause, then hops again. Contact damage is 2.
		/// </summary>
		private sealed class BoundBallRed : EnemyState
		{
			/// <summary>
			/// oldX and oldY hold the previous tick's position for FindNearWallTurn, CharaJump and
			/// CheckFloor. Both start at -10.
			/// </summary>
			double oldX = -10;

			double oldY = -10;
			private int frame;

			/// <summary>
			/// Counts the landing pause. Draw uses it for the squash: 0..3 shows FrameX 1, 4..7
			/// FrameX 2, 8..11 FrameX 1.
			/// </summary>
			private int wait;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy5];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (frame == 0)
					{
						br.FrameX = 0;
					}
					else
					{
						if (wait < 4)
						{
							br.FrameX = 1;
						}
						else if (wait < 8)
						{
							br.FrameX = 2;
						}
						else if (wait < 12)
						{
							br.FrameX = 1;
						}
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime--;//무적
				if (!IsDead)
				{
					//액션
					if (frame == 0)
					{
						if (Direction == Direction.Left)
						{
							MoveX -= 2;
						}
						else
						{
							MoveX += 2;
						}

						//지면체크, 포인트이동
						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);

						// CharaJump gets the value -12 and the previous Y. MetalRabit passes -8
						// and Gigantes -13.
						MapObjectAction.CharaJump(this, -12, oldY);

						//AI
						MapObjectAction.FindNearWallTurn(this, oldX);

						// CheckFloor compares with the previous Y. A landing switches the ball to
						// the pause state.
						if (MapObjectAction.CheckFloor(this, oldY))
						{
							frame = 1;
						}

						// Saved last so the next tick's checks see this tick's position.
						oldX = X;
						oldY = Y;
					}
					else if (frame == 1)
					{
						// When wait reaches 12 the ball hops again. The increment comes after the
						// reset, so wait restarts at 1 and every later pause is one tick shorter
						// than the first (12 ticks instead of 13).
						if (wait == 12)
						{
							wait = 0;
							frame = 0;
						}
						wait++;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Same hop-and-pause cycle as BoundBallRed, except that during each landing pause it calls
		/// FindPlayer every tick.
		/// </summary>
		private sealed class BoundBallBlue : EnemyState
		{
			double oldX = -10;
			double oldY = -10;
			private int frame;

			private int wait;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy6];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (frame == 0)
					{
						br.FrameX = 0;
					}
					else
					{
						if (wait < 4)
						{
							br.FrameX = 1;
						}
						else if (wait < 8)
						{
							br.FrameX = 2;
						}
						else if (wait < 12)
						{
							br.FrameX = 1;
						}
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime--;//무적
				if (!IsDead)
				{
					//액션
					if (frame == 0)
					{
						if (Direction == Direction.Left)
						{
							MoveX -= 2;
						}
						else
						{
							MoveX += 2;
						}

						//지면체크, 포인트이동
						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);

						MapObjectAction.CharaJump(this, -12, oldY);

						//AI
						MapObjectAction.FindNearWallTurn(this, oldX);

						if (MapObjectAction.CheckFloor(this, oldY))
						{
							frame = 1;
						}

						oldX = X;
						oldY = Y;
					}
					else if (frame == 1)
					{
						// This FindPlayer call is the only difference in behaviour from
						// BoundBallRed.
						MapObjectAction.FindPlayer(this);

						if (wait == 12)
						{
							wait = 0;
							frame = 0;
						}
						wait++;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Flies straight at 4 px per tick with a bomb drawn under it. The first time
		/// EnemyUnderPlayerCheck succeeds, it releases that bomb once as a falling shot. Contact
		/// damage is 2.
		/// </summary>
		private sealed class Condor : EnemyState
		{
			/// <summary>
			/// Separate renderer for the carried bomb, so drawing it does not disturb the body
			/// renderer's frame.
			/// </summary>
			BitmapRenderer shotR = new BitmapRenderer();

			private bool isDrop;

			private int walk;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy7];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (!isDrop)
					{
						shotR.Direction = Direction;
						shotR.Point = Point;
						// The bomb is drawn 12 px below the body, matching the Y + 12 in ShotAdd,
						// so the dropped bomb starts exactly where the carried one was drawn.
						shotR.Point.Y += 12;
						shotR.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot2];
						shotR.Render(dc);
					}

					if (walk == 8)
					{
						if (br.FrameX == 0)
						{
							br.FrameX = 1;
						}
						else
						{
							br.FrameX = 0;
						}

						walk = 0;
					}
					walk++;
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션

					if (Direction == Direction.Left)
					{
						// X is changed directly instead of through MoveX, so no gravity or
						// CharaUpdataPoint step is involved while alive.
						X -= 4;
					}
					else
					{
						X += 4;
					}

					//액션
					if (!isDrop)
					{
						// isDrop latches after the single drop; later passes do nothing.
						if (MapObjectAction.EnemyUnderPlayerCheck(this))
						{
							isDrop = true;

							ShotAdd();
						}
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(1, 2, ShotType.Enemy, Direction, X, Y + 12);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot2];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 20);

				// Pattern[0] is the fall speed. The bomb moves down by it, and then it grows by
				// one up to a cap of 5. Starting from 0 that gives 0, 1, 2, 3, 4, 5, 5, ... px per
				// tick.
				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;

				if (shot.Pattern[0] > 5)
				{
					shot.Pattern[0] = 5;
				}


				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		private sealed class Mimic : EnemyState
		{
			/// <summary>
			/// True while NearPlayerCheck succeeds. While false the enemy is drawn with the Item0
			/// sprite instead of its own sheet.
			/// </summary>
			private bool isVisible;

			/// <summary>
			/// Reveal animation counter, capped at 15. Draw maps 0..4 to FrameX 0, 5..9 to 1 and
			/// 10..14 to 2; at 15 no branch matches, so FrameX 2 is kept.
			/// </summary>
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					// No invincibility mask is ever switched on for this enemy. It takes and gives
					// hits (contact damage 2) both hidden and revealed.
					if (!isVisible)
					{
						br.Resource = BitmapResource.Dict[BitmapResourceList.Item0];
						br.FrameX = 0;
					}
					else
					{
						br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy8];

						if (frame < 5)
						{
							br.FrameX = 0;
						}
						else if (frame < 10)
						{
							br.FrameX = 1;
						}
						else if (frame < 15)
						{
							br.FrameX = 2;
						}
					}
				}
				else
				{
					br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy8];
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (isVisible)
					{
						frame++;
						if (frame > 15)
						{
							frame = 15;
						}

						//액션
						MapObjectAction.FindPlayer(this);

						// Gravity and movement run only while revealed; while hidden the mimic
						// stays in place.
						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);

						//감지영역에서 벗어나면
						if (!MapObjectAction.NearPlayerCheck(this))
						{
							isVisible = false;
							// Reset so the next reveal plays from the first frame.
							frame = 0;
						}
					}
					else
					{
						MapObjectAction.FindPlayer(this);

						//감지영역에 들어오면
						if (MapObjectAction.NearPlayerCheck(this))
						{
							isVisible = true;
						}
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Falls at a fixed speed until CheckFloor reports the floor, then plays a short impact and
		/// removes itself from the enemy list. Both hit checks get a condition that is true only
		/// after impact.
		/// </summary>
		private sealed class Meteor : EnemyState
		{
			private bool isWallHit;

			/// <summary>
			/// Previous Y for CheckFloor. Unlike the -10 used in other classes, it starts at 0.
			/// </summary>
			private double oldY;

			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy9];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (!isWallHit)
					{
						br.FrameX = 0;
					}
					else
					{
						if (frame < 4)
						{
							br.FrameX = 1;
						}
						else if (frame < 8)
						{
							br.FrameX = 2;
						}
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적

				if (!IsDead)
				{
					//액션
					if (!isWallHit)
					{
						// MoveY is assigned, not added to, and no gravity call is made, so every
						// tick uses the same 4.
						MoveY = 4;

						MapObjectAction.CharaUpdataPoint(this);

						if (MapObjectAction.CheckFloor(this, oldY))
						{
							isWallHit = true;
						}
						oldY = Y;
					}
					else
					{
						// frame counts 0..12 after impact. Draw shows FrameX 1 for 0..3 and FrameX
						// 2 from 4 on. On the 13th tick the meteor removes itself from List; the
						// rest of this Action still runs on that tick.
						if (frame == 12)
						{
							List.Remove(this);
						}

						frame++;
					}

					// Contact damage 3, gated by isWallHit; the shot check uses the same flag.
					MapObjectAction.EnemyAndPlayerHit(this, 3, () => isWallHit);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, shot => isWallHit);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Flying spawner that moves 4 px per tick horizontally and drops a Meteor 12 px below
		/// itself every 20 ticks. Contact damage is 3.
		/// </summary>
		private sealed class MeteorMaker : EnemyState
		{
			private int delay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy10];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;
				}
				else//쓰러짐
				{
					br.FrameX = 1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (Direction == Direction.Left)
					{
						X -= 4.0;
					}
					else
					{
						X += 4.0;
					}

					// Increment first, then compare, so meteors appear on ticks 20, 40, 60 and so
					// on.
					delay++;
					if (delay == 20)
					{
						EnemyAdd();
						delay = 0;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void EnemyAdd()
			{
				// Spawned meteors carry a true delete flag, unlike map-placed enemies.
				EnemyState e = Create(EnemyList.Meteor, true);
				e.Point = Point;
				e.Point.Y += 12;
				List.Add(e);
			}
		}

		/// <summary>
		/// Flies straight at 2 px per tick by changing X directly, with no gravity or wall check.
		/// Contact damage is 2.
		/// </summary>
		private sealed class UFOBlue : EnemyState
		{
			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy11];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					br.FrameX = 0;
				}
				else
				{
					br.FrameX = 1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임

					if (Direction == Direction.Left)
					{
						X -= 2.0;
					}
					else
					{
						X += 2.0;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Sinks 2 px per tick by changing Y directly, with no gravity or floor check, and calls
		/// FindPlayer each tick. Contact damage is 2.
		/// </summary>
		private sealed class UFORed : EnemyState
		{
			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy12];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					br.FrameX = 0;
				}
				else
				{
					br.FrameX = 1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					Y += 2;

					MapObjectAction.FindPlayer(this);

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Stationary turret on an 80-tick loop that fires one shot rising 2 px per tick. Contact
		/// damage is 3.
		/// </summary>
		private sealed class MiniFortress : EnemyState
		{
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy13];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// FrameX 1 shows while the counter is 70 or more, which covers the ticks after
					// the shot.
					if (frame < 70)
					{
						br.FrameX = 0;
					}
					else
					{
						br.FrameX = 1;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					MapObjectAction.FindPlayer(this);

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					// Fires at 70. At 80 the counter resets and the increment makes it 1, so shots
					// are 80 ticks apart.
					if (frame == 70)
					{
						ShotAdd();
					}
					else if (frame == 80)
					{
						frame = 0;
					}
					frame++;

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = null;

				// The shot starts 5 px right of X and 12 px above Y; ShotAct then moves it
				// straight up.
				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + 5, Y - 12);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot0];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				shot.Y -= 2;

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Walker that steps MoveX by 2 and turns at holes and walls. Its contact damage of 5 is
		/// the highest among the non-boss enemies.
		/// </summary>
		private sealed class Mutant : EnemyState
		{
			double oldX = -10;

			private int walk;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy14];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (walk == 8)
					{
						if (br.FrameX == 0)
						{
							br.FrameX = 1;
						}
						else
						{
							br.FrameX = 0;
						}

						walk = 0;
					}
					walk++;
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임

					if (Direction == Direction.Left)
					{
						MoveX -= 2;
					}
					else
					{
						MoveX += 2;
					}

					//지면체크, 포인트이동, 데미지
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 5, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					//AI
					MapObjectAction.FindNearHoleTurn(this);
					MapObjectAction.FindNearWallTurn(this, oldX);
					oldX = X;
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Crawls around a fixed rectangle at 1 px per tick without gravity: sideways, down 24,
		/// back, then up 24. Facing Right it starts toward +X; facing Left it starts toward -X.
		/// Contact damage is 2.
		/// </summary>
		private sealed class WallSticker : EnemyState
		{
			/// <summary>
			/// Lap position. It is incremented before use, so the first lap covers 1..107. At 108
			/// it jumps to -21.
			/// </summary>
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy15];
				br.Point = Point;
				br.IsUseMask = false;

				if (!IsDead)
				{
					// While going out and down (frame below 44) the sprite faces opposite to
					// Direction with FrameX 0. On the return and climb it faces Direction with
					// FrameX 1. Negative values on later laps also fall into the first branch.
					if (frame < 20)
					{
						br.FrameX = 0;

						if (Direction == Direction.Left)
						{
							br.Direction = Direction.Right;
						}
						else
						{
							br.Direction = Direction.Left;
						}
					}
					else if (frame < 44)
					{
						br.FrameX = 0;

						if (Direction == Direction.Left)
						{
							br.Direction = Direction.Right;
						}
						else
						{
							br.Direction = Direction.Left;
						}
					}
					else if (frame < 84)
					{
						br.FrameX = 1;

						if (Direction == Direction.Left)
						{
							br.Direction = Direction.Left;
						}
						else
						{
							br.Direction = Direction.Right;
						}
					}
					else if (frame < 108)
					{
						br.FrameX = 1;

						if (Direction == Direction.Left)
						{
							br.Direction = Direction.Left;
						}
						else
						{
							br.Direction = Direction.Right;
						}
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (Direction == Direction.Right)
					{
						frame++;

						// Leg lengths: on the first lap, frames 1..19 move 19 px sideways, 20..43
						// move 24 px down, 44..83 move 40 px back and 84..107 move 24 px up. Later
						// laps restart at -20, so the first leg becomes -20..19, 40 px, and the
						// rectangle closes.
						if (frame < 20)
						{
							X += 1;
						}
						else if (frame < 44)
						{
							Y += 1;
						}
						else if (frame < 84)
						{
							X -= 1;
						}
						else if (frame < 108)
						{
							Y -= 1;
						}
						else if (frame == 108)
						{
							// -21 plus the next tick's increment gives -20, the start of the
							// 40-tick sideways leg.
							frame = -21;
						}
					}
					else
					{
						frame++;

						if (frame < 20)
						{
							X -= 1;
						}
						else if (frame < 44)
						{
							Y += 1;
						}
						else if (frame < 84)
						{
							X += 1;
						}
						else if (frame < 108)
						{
							Y -= 1;
						}
						else if (frame == 108)
						{
							frame = -21;
						}
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Large hopper (2 by 3 cells). It steps MoveX by 4, uses a jump value of -8, and pauses
		/// after each landing. Draw shows FrameX 1 while hopping and 0 while paused.
		/// </summary>
		private sealed class MetalRabit : EnemyState
		{
			double oldX = -10;

			double oldY = -10;

			private int frame;

			private int wait;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy16];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (frame == 0)
					{
						br.FrameX = 1;
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(2, 3);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (frame == 0)
					{
						if (Direction == Direction.Left)
						{
							MoveX -= 4;
						}
						else
						{
							MoveX += 4;
						}

						//지면체크, 포인트이동
						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);

						MapObjectAction.CharaJump(this, -8, oldY);

						//AI
						MapObjectAction.FindNearWallTurn(this, oldX);

						if (MapObjectAction.CheckFloor(this, oldY))
						{
							frame = 1;
						}

						oldX = X;
						oldY = Y;
					}
					else
					{
						// Same pause counter as the bouncing balls, but it ends at 5.
						if (wait == 5)
						{
							frame = 0;
							wait = 0;
						}
						wait++;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Slow walker that steps MoveX by 1 and calls FindPlayer after each move instead of
		/// checking walls or holes. Contact damage is 4.
		/// </summary>
		private sealed class Zombie : EnemyState
		{
			private int walk;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy17];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (walk == 8)
					{
						if (br.FrameX == 0)
						{
							br.FrameX = 1;
						}
						else
						{
							br.FrameX = 0;
						}

						walk = 0;
					}
					walk++;
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임
					if (Direction == Direction.Left)
					{
						MoveX -= 1;
					}
					else
					{
						MoveX += 1;
					}

					//지면체크, 포인트이동, 데미지
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 4, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					//AI
					MapObjectAction.FindPlayer(this);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Steps MoveX by 3 until its first landing, then stands still for good and lobs an arcing
		/// spore every 80 ticks. Contact damage is 2.
		/// </summary>
		private sealed class Mushroom : EnemyState
		{
			double oldY = -10;

			/// <summary>
			/// Set on the first landing and never cleared; it stops all further MoveX changes.
			/// </summary>
			bool isStopX;

			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy18];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// Frames follow the 80-tick loop: idle below 50, then FrameX 1, 2 and 1 in
					// 10-tick steps, with the spore leaving at 70.
					if (frame < 50)
					{
						br.FrameX = 0;
					}
					else if (frame < 60)
					{
						br.FrameX = 1;
					}
					else if (frame < 70)
					{
						br.FrameX = 2;
					}
					else if (frame < 80)
					{
						br.FrameX = 1;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (!isStopX)
					{
						if (Direction == Direction.Left)
						{
							MoveX -= 3;
						}
						else
						{
							MoveX += 3;
						}
					}

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					if (MapObjectAction.CheckFloor(this, oldY))
					{
						isStopX = true;
					}
					oldY = Y;

					//AI
					MapObjectAction.FindPlayer(this);

					// Increment first, so the spore fires when frame reaches 70 and the loop
					// resets at 80.
					frame++;

					if (frame == 70)
					{
						ShotAdd();
					}
					else if (frame == 80)
					{
						frame = 0;
					}
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(1, 2, ShotType.Enemy, Direction, X, Y);
				// Initial vertical speed is -8. Each tick Y changes by it and then it grows by one
				// up to a cap of 5, so the spore rises 8+7+...+1 = 36 px over eight ticks before
				// it falls.
				ss.Pattern[0] = -8;
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot10];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 3;
				}
				else
				{
					shot.X += 3;
				}
				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;
				if (shot.Pattern[0] > 5)
				{
					shot.Pattern[0] = 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Hangs until EnemyUnderPlayerCheck succeeds, then drops. After landing it steps MoveX by
		/// 3 and turns at walls. On death it releases a Mushroom once. Contact damage is 4.
		/// </summary>
		private sealed class EyeMushroom : EnemyState
		{
			double oldY = -10;
			double oldX = -10;

			/// <summary>
			/// Makes sure the Mushroom is spawned on the first dead tick only.
			/// </summary>
			bool isDefeat;

			bool isDrop;

			/// <summary>
			/// Set on landing. While walking, Draw shows FrameX 2 for walk 0..4 and FrameX 3 for
			/// 5..9.
			/// </summary>
			bool isWalk;

			private int walk;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy19];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (!isDrop)
					{
						br.FrameX = 0;
					}
					else
					{
						if (isWalk)
						{
							if (walk < 5)
							{
								br.FrameX = 2;
							}
							else if (walk < 10)
							{
								br.FrameX = 3;
							}
						}
						else
						{
							br.FrameX = 1;
						}
					}
				}
				else
				{
					br.FrameX = 4;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (isDrop)
					{
						// While falling, CheckFloor runs before this tick's gravity step and uses
						// the Y saved on the previous tick.
						if (!isWalk)
						{
							//AI
							if (MapObjectAction.CheckFloor(this, oldY))
							{
								isWalk = true;
							}
							oldY = Y;

							MapObjectAction.CharaGravity(this);
							MapObjectAction.CharaUpdataPoint(this);
						}
						else
						{
							if (Direction == Direction.Left)
							{
								MoveX -= 3;
							}
							else
							{
								MoveX += 3;
							}

							//지면체크, 포인트이동
							MapObjectAction.CharaGravity(this);
							MapObjectAction.CharaUpdataPoint(this);

							//AI
							MapObjectAction.FindNearWallTurn(this, oldX);
							oldX = X;

							walk++;

							// walk cycles through 0..9 and drives the walking frames in Draw.
							if (walk == 10)
							{
								walk = 0;
							}
						}
					}
					else
					{
						if (MapObjectAction.EnemyUnderPlayerCheck(this))
						{
							isDrop = true;
						}
					}

					MapObjectAction.EnemyAndPlayerHit(this, 4, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					if (!isDefeat)
					{
						EnemyState e = Create(EnemyList.Mushroom, false);
						e.Point = Point;
						// The released Mushroom starts at this enemy's point with Gravity set to
						// -8 and a false delete flag.
						e.Gravity = -8;
						List.Add(e);

						isDefeat = true;
					}

					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Stands under gravity and draws no invincibility mask. Contact damage is 2. On death it
		/// throws a single bone in an arc.
		/// </summary>
		private sealed class Skelton : EnemyState
		{
			bool isDefeat;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy20];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.FrameX = 0;
				}
				else
				{
					br.FrameX = 1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					if (!isDefeat)
					{
						ShotAdd();
						isDefeat = true;
					}

					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(1, 2, ShotType.Enemy, Direction, X + 5, Y);
				// Vertical start speed is -7, so the bone rises 7+6+...+1 = 28 px over seven
				// ticks, then falls up to 5 px per tick while moving 3 px per tick sideways.
				ss.Pattern[0] = -7;
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot3];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 3;
				}
				else
				{
					shot.X += 3;
				}
				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;
				if (shot.Pattern[0] > 5)
				{
					shot.Pattern[0] = 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Tall walker drawn as a head plus three body segments. It steps MoveX by 1 and turns at
		/// walls. Contact damage is 3.
		/// </summary>
		private sealed class WormMan : EnemyState
		{
			double oldX = -10;

			BitmapRenderer[] bodyRenderers = new BitmapRenderer[]
			{
				new BitmapRenderer(),
				new BitmapRenderer(),
				new BitmapRenderer()
			};

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy21];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					MapObjectAction.DrawBodyArray(this, 0, 0, bodyRenderers, i => new Vector(X, Y + ((i + 1) * 12)));
					// The segments are laid out as in CannonCake, but DrawBodyArray gets different
					// numeric arguments and the top segment is then forced to FrameX 1.
					bodyRenderers[0].FrameX = 1;

					for (int i = 0; i < bodyRenderers.Length; i++)
					{
						bodyRenderers[i].Render(dc);
					}
				}
				else
				{
					br.FrameX = -1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 4);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임
					if (Direction == Direction.Left)
					{
						MoveX -= 1;
					}
					else
					{
						MoveX += 1;
					}

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					//AI
					MapObjectAction.FindNearWallTurn(this, oldX);
					oldX = X;
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Stands under gravity, calls FindPlayer each tick, and throws a low arc every 80 ticks.
		/// Contact damage is 2.
		/// </summary>
		private sealed class PinkGirl : EnemyState
		{
			double oldY = -10;

			bool isStopX;

			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy22];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (frame < 50)
					{
						br.FrameX = 0;
					}
					else if (frame < 60)
					{
						br.FrameX = 1;
					}
					else if (frame < 70)
					{
						br.FrameX = 2;
					}
				}
				else
				{
					br.FrameX = -1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					if (MapObjectAction.CheckFloor(this, oldY))
					{
						isStopX = true;
					}
					oldY = Y;

					//AI
					MapObjectAction.FindPlayer(this);

					// Increment first, so the throw happens at 70 and the loop restarts at 80.
					frame++;

					if (frame == 70)
					{
						ShotAdd();
					}
					else if (frame == 80)
					{
						frame = 0;
					}
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(1, 2, ShotType.Enemy, Direction, X, Y + 12);
				// Vertical start speed is -4 and the shot moves 5 px per tick sideways. It rises
				// 4+3+2+1 = 10 px, then drops at up to 5 px per tick.
				ss.Pattern[0] = -4;
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot4];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}
				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;
				if (shot.Pattern[0] > 5)
				{
					shot.Pattern[0] = 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Stationary gunner that calls FindPlayer each tick. ShotAdd resets the counter, so it
		/// fires every 70 ticks starting on tick 71. BossQueen summons this class. Contact damage
		/// is 3.
		/// </summary>
		private sealed class LadyKnightRage : EnemyState
		{
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy23];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// Switches to FrameX 2 once the counter passes 60 and keeps it until the shot
					// resets the counter.
					if (frame < 60)
					{
						br.FrameX = 0;
					}
					else
					{
						br.FrameX = 2;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					MapObjectAction.FindPlayer(this);

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					if (frame == 70)
					{
						ShotAdd();
					}
					frame++;

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = -20;
				}
				else
				{
					x = 20;
				}

				// The shot starts 20 px ahead and 6 px below Y, then flies 3 px per tick.
				ss = new ShotState(0, 2, ShotType.Enemy, Direction, X + x, Y + 6);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);

				frame = 0;
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot5];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 3;
				}
				else
				{
					shot.X += 3;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Walker 3 cells tall that steps MoveX by 4 and turns at holes and walls. Contact damage
		/// is 4.
		/// </summary>
		private sealed class PillarKnight : EnemyState
		{
			double oldX = -10;

			private int walk;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy24];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (walk == 8)
					{
						if (br.FrameX == 1)
						{
							br.FrameX = 0;
						}
						else
						{
							br.FrameX = 1;
						}

						walk = 0;
					}
					walk++;
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 3);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임

					if (Direction == Direction.Left)
					{
						MoveX -= 4;
					}
					else
					{
						MoveX += 4;
					}

					//지면체크, 포인트이동, 데미지
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					// Both hit checks get a condition that compares the player's or the shot's
					// Direction with the knight's. It is true when they differ.
					MapObjectAction.EnemyAndPlayerHit(this, 4, () => PlayerState.Instance.Direction != Direction);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, shot => shot.Direction != Direction);

					//AI
					MapObjectAction.FindNearHoleTurn(this);
					MapObjectAction.FindNearWallTurn(this, oldX);
					oldX = X;
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Floats up and down by MoveY steps of 2 and reverses whenever CharaUpdataPoint leaves Y
		/// unchanged. Fires a horizontal shot every 80 ticks. Contact damage is 3.
		/// </summary>
		private sealed class MegaBurner : EnemyState
		{
			/// <summary>
			/// Starts by moving up. Draw shows FrameX 0 while rising and 1 while sinking.
			/// </summary>
			bool isUpMove = true;

			double oldY;

			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy25];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					if (isUpMove)
					{
						br.FrameX = 0;
					}
					else
					{
						br.FrameX = 1;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임
					if (!isUpMove)
					{
						MoveY += 2;
					}
					else
					{
						MoveY -= 2;
					}

					MapObjectAction.CharaUpdataPoint(this);
					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					// If this tick's update left Y where it was, for instance because the move was
					// blocked, the vertical direction flips on this tick.
					if (Y == oldY)
					{
						isUpMove = !isUpMove;
					}
					oldY = Y;

					MapObjectAction.FindPlayer(this);

					frame++;

					// Increment first, so the shot comes at 80 and the counter restarts from 0.
					// ShotAdd also zeroes it.
					if (frame == 80)
					{
						ShotAdd();
						frame = 0;
					}
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					// Facing left, the shot starts at X; facing right, it starts 20 px further.
					// Shots move 2 px per tick.
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 2, ShotType.Enemy, Direction, X + x, Y + 6);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);

				frame = 0;
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot5];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 2;
				}
				else
				{
					shot.X += 2;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Segmented walker like WormMan that steps MoveX by 1 and turns at walls. Contact damage
		/// is 3. On death it flings two flames, one to each side.
		/// </summary>
		private sealed class FlameTower : EnemyState
		{
			double oldX = -10;

			BitmapRenderer[] bodyRenderers = new BitmapRenderer[]
			{
				new BitmapRenderer(),
				new BitmapRenderer(),
				new BitmapRenderer()
			};

			/// <summary>
			/// Limits the death flames to a single pair.
			/// </summary>
			bool isDefeat;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy26];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					MapObjectAction.DrawBodyArray(this, 0, 0, bodyRenderers, i => new Vector(X, Y + ((i + 1) * 12)));
					bodyRenderers[0].FrameX = 1;

					for (int i = 0; i < bodyRenderers.Length; i++)
					{
						bodyRenderers[i].Render(dc);
					}
				}
				else
				{
					br.FrameX = -1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 4);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//움직임
					if (Direction == Direction.Left)
					{
						MoveX -= 1;
					}
					else
					{
						MoveX += 1;
					}

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					//AI
					MapObjectAction.FindNearWallTurn(this, oldX);
					oldX = X;
				}
				else//쓰러짐
				{
					if (!isDefeat)
					{
						isDefeat = true;

						ShotAdd(Direction.Left);
						ShotAdd(Direction.Right);
					}

					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd(Direction dir)
			{
				// Each flame starts 12 px below Y with vertical speed -4, so it rises 10 px before
				// falling, and moves 5 px per tick sideways.
				ShotState ss = new ShotState(1, 3, ShotType.Enemy, dir, X, Y + 12);
				ss.Pattern[0] = -4;
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				BitmapRenderer br = shot.Renderer;
				// Flames reuse the tower's own sprite sheet. Only the sheet and position are set,
				// so FrameX and facing stay whatever the shot renderer already holds.
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy26];
				br.Point = shot.Point;
				br.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				// The hit box is one map cell, larger than most shots' 10 by 10.
				shot.Size = SizeEx.GetMassSize(1, 1);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}
				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;
				if (shot.Pattern[0] > 5)
				{
					shot.Pattern[0] = 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// 90-tick loop. Counter values 1..69 crawl with MoveX steps of 1 and wall turns, but no
		/// gravity call. Values 70..89 stand still, 75 drops a shot straight down, and 90 restarts.
		/// Contact damage is 2.
		/// </summary>
		private sealed class RedSlime : EnemyState
		{
			double oldX = -10;

			private int walk;

			private int delay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy27];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// Walking frames play only while crawling; FrameX 2 shows while standing.
					if (delay < 70)
					{
						if (walk == 8)
						{
							if (br.FrameX == 1)
							{
								br.FrameX = 0;
							}
							else
							{
								br.FrameX = 1;
							}
							walk = 0;
						}
						walk++;
					}
					else
					{
						br.FrameX = 2;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					delay++;

					if (delay < 70)
					{
						//움직임
						if (Direction == Direction.Left)
						{
							MoveX -= 1;
						}
						else
						{
							MoveX += 1;
						}

						MapObjectAction.CharaUpdataPoint(this);

						//AI
						MapObjectAction.FindNearWallTurn(this, oldX);
						oldX = X;
					}
					else if (delay == 75)
					{
						ShotAdd();
					}
					else if (delay == 90)
					{
						delay = 0;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				// The shot starts at X + 6, Y + 12 and falls 4 px per tick.
				ShotState ss = new ShotState(0, 2, ShotType.Enemy, Direction, X + 6, Y + 12);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot5];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				shot.Y += 4;

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Stands under gravity and calls FindPlayer each tick. Once NearPlayerCheck succeeds it
		/// runs a 70-tick burst with one arcing flame at tick 10, then waits for the check again.
		/// Contact damage is 2.
		/// </summary>
		private sealed class FlameMaker : EnemyState
		{
			double oldY = -10;

			bool isStopX;

			/// <summary>
			/// Set on detection and cleared when the burst ends at 70, so a burst always runs to
			/// the end.
			/// </summary>
			bool isPlayerNear;

			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy28];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// During a burst Draw shows FrameX 1, 2 and 3 for counter values 0..29, then
					// 0.
					if (isPlayerNear)
					{
						if (frame < 0)
						{
							br.FrameX = 0;
						}
						else if (frame < 10)
						{
							br.FrameX = 1;
						}
						else if (frame < 20)
						{
							br.FrameX = 2;
						}
						else if (frame < 30)
						{
							br.FrameX = 3;
						}
						else if (frame < 40)
						{
							br.FrameX = 0;
						}
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 4;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);

					if (MapObjectAction.CheckFloor(this, oldY))
					{
						isStopX = true;
					}
					oldY = Y;

					//AI
					MapObjectAction.FindPlayer(this);
					if (MapObjectAction.NearPlayerCheck(this))
					{
						isPlayerNear = true;
					}

					if (isPlayerNear)
					{
						frame++;

						if (frame == 10)
						{
							ShotAdd();
						}
						else if (frame == 70)
						{
							frame = 0;
							isPlayerNear = false;
						}
					}
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(1, 2, ShotType.Enemy, Direction, X + 5, Y);
				// Vertical start speed is -4, so the flame rises 10 px, then drops at up to 5 px
				// per tick while moving 5 px per tick sideways.
				ss.Pattern[0] = -4;
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot5];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}
				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;
				if (shot.Pattern[0] > 5)
				{
					shot.Pattern[0] = 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Stationary enemy that calls FindPlayer each tick and fires one shot to each side every
		/// 80 ticks, the first pair on tick 71. Contact damage is 2.
		/// </summary>
		private sealed class Sherbet : EnemyState
		{
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy29];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (frame < 60)
					{
						br.FrameX = 0;
					}
					else
					{
						br.FrameX = 1;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					MapObjectAction.FindPlayer(this);

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					if (frame == 70)
					{
						ShotAdd();
					}
					else if (frame == 80)
					{
						frame = 0;
					}
					frame++;

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = null;

				// The left shot starts at X and the right shot at X + 20. Both move 3 px per tick,
				// whatever the enemy's Direction.
				ss = new ShotState(0, 2, ShotType.Enemy, Direction.Left, X, Y);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);

				ss = new ShotState(0, 2, ShotType.Enemy, Direction.Right, X + 20, Y);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot6];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 3;
				}
				else
				{
					shot.X += 3;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Hangs until EnemyUnderPlayerCheck succeeds, then falls under gravity. Once CheckFloor
		/// reports a landing, it stops updating its position and shows FrameX 1. Contact damage is
		/// 2.
		/// </summary>
		private sealed class Icicle : EnemyState
		{
			double oldY = -10;

			bool isDrop;

			bool isHit;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy30];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (isHit)
					{
						br.FrameX = 1;
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = -1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					if (isDrop)
					{
						// Movement stops for good after landing, but the hit checks below keep
						// running.
						if (!isHit)
						{
							if (MapObjectAction.CheckFloor(this, oldY))
							{
								isHit = true;
							}
							oldY = Y;

							//지면체크, 포인트이동
							MapObjectAction.CharaGravity(this);
							MapObjectAction.CharaUpdataPoint(this);
						}
					}
					else
					{
						if (MapObjectAction.EnemyUnderPlayerCheck(this))
						{
							isDrop = true;
						}
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Like RedSlime, but it applies gravity and hole turns while crawling, and its shot is
		/// tossed straight up. Between counter values 70 and 90, gravity runs only at 75 and 90.
		/// </summary>
		private sealed class BlueSlime : EnemyState
		{
			double oldX = -10;

			private int walk;

			private int delay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy31];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (delay < 70)
					{
						if (walk == 8)
						{
							if (br.FrameX == 1)
							{
								br.FrameX = 0;
							}
							else
							{
								br.FrameX = 1;
							}
							walk = 0;
						}
						walk++;
					}
					else
					{
						br.FrameX = 2;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					delay++;

					if (delay < 70)
					{
						//움직임
						if (Direction == Direction.Left)
						{
							MoveX -= 1;
						}
						else
						{
							MoveX += 1;
						}

						//지면체크, 포인트이동
						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);

						//AI
						MapObjectAction.FindNearWallTurn(this, oldX);
						//AI
						MapObjectAction.FindNearHoleTurn(this);
						oldX = X;
					}
					else if (delay == 75)
					{
						ShotAdd();

						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);
					}
					else if (delay == 90)
					{
						delay = 0;

						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(1, 2, ShotType.Enemy, Direction, X + 6, Y + 12);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				// Vertical start speed is -10, with a cap of 3 on the way down. The shot climbs
				// 10+9+...+1 = 55 px over ten ticks, then falls 3 px per tick.
				ss.Pattern[0] = -10;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot6];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;
				if (shot.Pattern[0] > 3)
				{
					shot.Pattern[0] = 3;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Largest hopper (2 by 4 cells). It steps MoveX by 2, uses a jump value of -13, calls
		/// FindPlayer on each landing, and pauses five ticks. Contact damage is 5.
		/// </summary>
		private sealed class Gigantes : EnemyState
		{
			double oldY = -10;

			double oldX = -10;

			private int frame;

			private int wait;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy32];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (frame == 0)
					{
						br.FrameX = 1;
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(2, 4);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//액션
					if (frame == 0)
					{
						if (Direction == Direction.Left)
						{
							MoveX -= 2;
						}
						else
						{
							MoveX += 2;
						}

						//지면체크, 포인트이동
						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);

						MapObjectAction.CharaJump(this, -13, oldY);

						//AI
						MapObjectAction.FindNearWallTurn(this, oldX);

						if (MapObjectAction.CheckFloor(this, oldY))
						{
							frame = 1;

							// FindPlayer runs on landing, so the next hop's direction is set from
							// where the player was at that moment.
							MapObjectAction.FindPlayer(this);
						}

						oldX = X;
						oldY = Y;
					}
					else
					{
						if (wait == 5)
						{
							frame = 0;
							wait = 0;
						}
						wait++;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 5, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Wide stationary gun (3 by 1 cells) that calls FindPlayer every tick and fires every 70
		/// ticks from tick 71. Its balls fly 5 px per tick.
		/// </summary>
		private sealed class Cannon : EnemyState
		{
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy33];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					br.FrameX = 0;
				}
				else
				{
					br.FrameX = 1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(3, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					MapObjectAction.FindPlayer(this);

					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					if (frame == 70)
					{
						ShotAdd();
						frame = 0;
					}
					frame++;

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					// Facing right, the ball starts 40 px right of X; facing left, it starts at X.
					x = 40;
				}

				ss = new ShotState(0, 2, ShotType.Enemy, Direction, X + x, Y);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot0];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}


				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Stands under gravity and calls FindPlayer each tick. It has no shots and no
		/// invincibility mask. Contact damage is 2.
		/// </summary>
		private sealed class SnowMan : EnemyState
		{
			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy34];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.FrameX = 0;
				}
				else
				{
					br.FrameX = 1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					//지면체크, 포인트이동
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);

					MapObjectAction.FindPlayer(this);

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}
		}

		/// <summary>
		/// Fixed in place. On a 90-tick loop it fires at counter value 80, aiming along one of
		/// eight directions. Contact damage is 2.
		/// </summary>
		private sealed class Satellite : EnemyState
		{
			private int frame;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy35];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					if (frame < 70)
					{
						br.FrameX = 0;
					}
					else
					{
						br.FrameX = 1;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					frame++;
					if (frame == 80)
					{
						ShotAdd();
					}
					else if (frame == 90)
					{
						frame = 0;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				// Aiming compares body rectangles rather than points.
				Rect pr = PlayerState.Instance.BodyRect;
				Rect er = BodyRect;

				ShotState ss = new ShotState(2, 2, ShotType.Enemy, Direction, X + 5, Y + 1);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;

				// A column 40 px wide and the map's full height, starting 10 px left of the
				// satellite. If the player is outside it, the shot gets horizontal speed 4 toward
				// the player; inside, Pattern[0] keeps its initial value.
				if (!new Rect(er.X - 10, 0d, 40d, MapData.Instance.MapHeight).IntersectsWith(pr))
				{
					if (RectEx.GetCenter(er).X >
						RectEx.GetCenter(pr).X)
					{
						ss.Pattern[0] = -4;
					}
					else
					{
						ss.Pattern[0] = 4;
					}
				}

				// The same test on a band 40 px tall and the map's full width gives the vertical
				// speed. For example, a player far to the left and below gives (-4, 4), a diagonal
				// down-left.
				if (!new Rect(0, er.Y - 10, MapData.Instance.MapWidth, 40d).IntersectsWith(pr))
				{
					if (RectEx.GetCenter(er).Y >
						RectEx.GetCenter(pr).Y)
					{
						ss.Pattern[1] = -4;
					}
					else
					{
						ss.Pattern[1] = 4;
					}
				}

				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot5];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);
				// Moves by Pattern[0] and Pattern[1] each tick; both were fixed when the shot was
				// made.
				shot.X += shot.Pattern[0];
				shot.Y += shot.Pattern[1];


				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Walks by MoveX steps of 1 with wall and hole turns. While EnemyUnderPlayerCheck succeeds
		/// it stops and vomits a falling shot every 30 ticks. Contact damage is 3.
		/// </summary>
		private sealed class Vomitor : EnemyState
		{
			double oldX = -10;

			private int walk;

			/// <summary>
			/// True while EnemyUnderPlayerCheck holds; cleared on the first tick it fails.
			/// </summary>
			private bool isShot;

			private int shotDelay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy36];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (!isShot)
					{
						if (walk < 5)
						{
							br.FrameX = 0;
						}
						else
						{
							br.FrameX = 1;
						}
						walk++;
						if (walk == 10)
						{
							walk = 0;
						}
					}
					else
					{
						br.FrameX = 2;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(2, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					if (!isShot)
					{
						//움직임
						if (Direction == Direction.Left)
						{
							MoveX -= 1;
						}
						else
						{
							MoveX += 1;
						}

						//AI
						MapObjectAction.FindNearWallTurn(this, oldX);

						//AI
						MapObjectAction.FindNearHoleTurn(this);
						oldX = X;

						if (MapObjectAction.EnemyUnderPlayerCheck(this))
						{
							isShot = true;
						}

						//지면체크, 포인트이동
						MapObjectAction.CharaGravity(this);
						MapObjectAction.CharaUpdataPoint(this);

						// Contact and shot checks run only while walking; neither is called in the
						// vomiting state.
						MapObjectAction.EnemyAndPlayerHit(this, 3, null);

						//총맞기
						MapObjectAction.EnemyAndPlayerShotHit(this, null);
					}
					else
					{
						if (!MapObjectAction.EnemyUnderPlayerCheck(this))
						{
							isShot = false;
						}

						// shotDelay is not reset when walking resumes, so the next stop can fire
						// in fewer than 30 ticks.
						shotDelay++;
						if (shotDelay == 30)
						{
							ShotAdd();
							shotDelay = 0;
						}
					}
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(0, 2, ShotType.Enemy, Direction, X, Y + 20);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);

				// The X offset is applied after the shot is already in the list: 10 px when facing
				// left, 16 px when facing right.
				if (Direction == Direction.Left)
				{
					ss.X += 10;
				}
				else
				{
					ss.X += 16;
				}
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot5];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				shot.Y += 4;

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// 70-tick loop. Counter values 1..49 drift 3 px per tick, 50..69 hang still, and at 60 it
		/// drops a shot that falls 3 px per tick. Contact damage is 2.
		/// </summary>
		private sealed class CrazyCloud : EnemyState
		{
			int delay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy37];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (delay < 50)
					{
						br.FrameX = 0;
					}
					else
					{
						br.FrameX = 1;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 1);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					delay++;

					if (delay < 50)
					{
						//움직임
						if (Direction == Direction.Left)
						{
							X -= 3;
						}
						else
						{
							X += 3;
						}
					}
					else if (delay == 60)
					{
						ShotAdd();
					}
					else if (delay == 70)
					{
						delay = 0;
					}

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			void ShotAdd()
			{
				ShotState ss = new ShotState(0, 2, ShotType.Enemy, Direction, X + 5, Y + 12);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot7];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				shot.Y += 3.0;


				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Twelve-step loop. Each even step dashes back and forth, and the odd step after it is a
		/// jump (1, 3, 7), a slide (5, 9) or a knife throw (11). After the throw it returns to step
		/// 0. Contact damage is 3.
		/// </summary>
		private sealed class BossMaid : EnemyState
		{
			/// <summary>
			/// Draw-call counter for the dash animation.
			/// </summary>
			int walk;

			int pattern;

			/// <summary>
			/// Shared timer. It holds the vertical speed during a jump and counts ticks during the
			/// knife throw.
			/// </summary>
			int delay;

			/// <summary>
			/// Horizontal speed per tick during a jump, or the remaining distance during a slide.
			/// </summary>
			double moveX;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss0];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// Even steps animate as walking; the other steps show a fixed pose for their
					// action.
					switch (pattern)
					{
						case 0:
							DrawWalk();
							break;
						case 1:
							DrawJump();
							break;
						case 2:
							DrawWalk();
							break;
						case 3:
							DrawJump();
							break;
						case 4:
							DrawWalk();
							break;
						case 5:
							DrawSliding();
							break;
						case 6:
							DrawWalk();
							break;
						case 7:
							DrawJump();
							break;
						case 8:
							DrawWalk();
							break;
						case 9:
							DrawSliding();
							break;
						case 10:
							DrawWalk();
							break;
						case 11:
							DrawShot();
							break;
					}
				}
				else
				{
					br.FrameX = 3;
					br.FrameY = 1;
				}

				br.Render(dc);
			}

			private void DrawSliding()
			{
				BitmapRenderer br = Renderer;
				br.FrameX = 1;
				br.FrameY = 1;
			}

			private void DrawJump()
			{
				BitmapRenderer br = Renderer;
				br.FrameX = 0;
				br.FrameY = 1;
			}

			private void DrawWalk()
			{
				BitmapRenderer br = Renderer;

				// walk 1..2 shows FrameX 1 and 3..6 show FrameX 2. At 6 the count also restarts,
				// so one cycle takes six draws.
				walk++;
				if (walk < 3)
				{
					br.FrameX = 1;
				}
				else if (walk < 6)
				{
					br.FrameX = 2;
				}
				else if (walk == 6)
				{
					br.FrameX = 2;
					walk = 0;
				}

				br.FrameY = 0;
			}

			private void DrawShot()
			{
				BitmapRenderer br = Renderer;
				br.FrameX = 2;
				br.FrameY = 1;
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						DashTime(1, InitJumpState);
						break;
					case 1:
						JumpAttack(2);
						break;
					case 2:
						DashTime(3, InitJumpState);
						break;
					case 3:
						JumpAttack(4);
						break;
					case 4:
						DashTime(5, InitSlidingState);
						break;
					case 5:
						Sliding(6);
						break;
					case 6:
						DashTime(7, InitJumpState);
						break;
					case 7:
						JumpAttack(8);
						break;
					case 8:
						DashTime(9, InitSlidingState);
						break;
					case 9:
						Sliding(10);
						break;
					case 10:
						DashTime(11, InitShotState);
						break;
					case 11:
						KnifeShot(0);
						break;
				}
			}

			/// <summary>
			/// A dash step lasts until the cancel key's state reads StartPress. On that tick the
			/// boss calls FindPlayer, moves to the next step and runs that step's set-up.
			/// </summary>
			private void DashTime(int nextPattern, Action init)
			{
				if (KeyEventRunner.Keys[UseKey.CancelKey].State == KeyPressState.StartPress)
				{
					MapObjectAction.FindPlayer(this);

					pattern = nextPattern;

					// init is InitJumpState, InitSlidingState or InitShotState, as chosen by
					// BossAction.
					init();
				}
				else
				{
					Dash();
				}

			}

			/// <summary>
			/// moveX holds the signed distance still to cover, and each tick uses up 10 px of it.
			/// For example, -35 becomes -25, -15, -5 and then 5, ending after four ticks and 40 px
			/// to the left. X is not clamped here.
			/// </summary>
			private void Sliding(int nextPattern)
			{
				if (moveX < 0)
				{
					moveX += 10;
					X -= 10;

					if (moveX >= 0)
					{
						pattern = nextPattern;
						MapObjectAction.FindPlayer(this);
					}
				}
				else
				{
					moveX -= 10;
					X += 10;

					if (moveX <= 0)
					{
						pattern = nextPattern;
						MapObjectAction.FindPlayer(this);
					}
				}
			}

			/// <summary>
			/// InitShotState zeroed delay, so the knife leaves on tick 4. On tick 8 the boss calls
			/// FindPlayer and returns to step 0.
			/// </summary>
			private void KnifeShot(int nextPattern)
			{
				delay++;

				if (delay == 4)
				{
					ShotAdd();
				}
				else if (delay == 8)
				{
					MapObjectAction.FindPlayer(this);
					pattern = nextPattern;
				}
			}

			/// <summary>
			/// delay starts at -8 from InitJumpState and is added to Y each tick, giving -8, -7,
			/// ..., 8. These sum to zero, so the boss lands at its starting height after 17 ticks,
			/// when delay reaches 9.
			/// </summary>
			private void JumpAttack(int nextPattern)
			{
				Y += delay;
				X += moveX;
				// Keeps the jump inside the 400 px wide arena.
				X = NumberEx.Range(X, 0, 400d - Width);

				delay++;
				if (delay == 9)
				{
					delay = 0;
					pattern = nextPattern;
				}
			}

			private void InitSlidingState()
			{
				// The slide distance is the full gap between the player's centre and the boss's
				// centre.
				moveX = RectEx.GetCenter(PlayerState.Instance.BodyRect).X -
					RectEx.GetCenter(BodyRect).X;
			}

			private void InitJumpState()
			{
				// The jump step is a sixteenth of the centre gap, limited to ±10. Over the 17-tick
				// jump this covers slightly more than the gap: a 48 px gap gives 3 per tick, 51 px
				// in total, and a 300 px gap is capped at 10 per tick, 170 px.
				moveX = (RectEx.GetCenter(PlayerState.Instance.BodyRect).X -
					RectEx.GetCenter(BodyRect).X) / 16d;
				moveX = NumberEx.Range(moveX, -10, 10);

				delay = -8;
			}

			private void InitShotState()
			{
				delay = 0;
			}

			/// <summary>
			/// Moves 5 px per tick and turns at either arena edge, 0 or 400 minus Width.
			/// </summary>
			private void Dash()
			{
				double mx = 0;
				double xl = 400d - Width;

				if (Direction == Direction.Left)
				{
					X -= 5;
					if (X < mx)
					{
						X = mx;
						Direction = Direction.Right;
					}
				}
				else
				{
					X += 5;
					if (X > xl)
					{
						X = xl;
						Direction = Direction.Left;
					}
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				// The knife leaves at Y + 8, from X when facing left or X + 20 when facing right,
				// and flies 9 px per tick.
				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + x, Y + 8);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot8];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 9;
				}
				else
				{
					shot.X += 9;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// 200-tick loop. Counter values 1..99 walk 2 px per tick and call FindPlayer at random
		/// intervals. Values 100..199 stand still and throw three items, at 110, 140 and 170.
		/// Contact damage is 3.
		/// </summary>
		private sealed class BossLie : EnemyState
		{
			int walk;

			/// <summary>
			/// Ticks until the next FindPlayer call; Turn draws a new value each time it runs out.
			/// </summary>
			int turnTime = Randomizer.Instance.Next(0, 70);

			int pattern = 0;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss1];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// Walking frames while pattern is below 100; FrameX 3 while throwing.
					if (pattern < 100)
					{
						walk++;
						if (walk < 5)
						{
							br.FrameX = 1;
						}
						else if (walk < 10)
						{
							br.FrameX = 2;
						}
						else if (walk == 10)
						{
							walk = 0;
						}
					}
					else
					{
						br.FrameX = 3;
					}
				}
				else
				{
					br.FrameX = 4;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				pattern++;

				if (pattern < 100)
				{
					Walk();
					Turn();
				}
				else if (pattern == 110)
				{
					MapObjectAction.FindPlayer(this);

					ShotAdd();
				}
				else if (pattern == 140)
				{
					MapObjectAction.FindPlayer(this);

					ShotAdd();
				}
				else if (pattern == 170)
				{
					MapObjectAction.FindPlayer(this);

					ShotAdd();
				}
				else if (pattern == 200)
				{
					MapObjectAction.FindPlayer(this);

					pattern = 0;
				}
			}

			private void Walk()
			{
				double mx = 0;
				double xl = 400d - Width;

				if (Direction == Direction.Left)
				{
					X -= 2;
					if (X < mx)
					{
						X = mx;
						Direction = Direction.Right;
					}
				}
				else
				{
					X += 2;
					if (X > xl)
					{
						X = xl;
						Direction = Direction.Left;
					}
				}
			}

			private void Turn()
			{
				// Counts down once per walking tick. When it goes below zero it is rerolled and
				// FindPlayer is called.
				turnTime--;
				if (turnTime < 0)
				{
					turnTime = Randomizer.Instance.Next(0, 70);

					MapObjectAction.FindPlayer(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(2, 3, ShotType.Enemy, Direction, X + x, Y + 8);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				// A roll below 20 from Randomizer.Instance.Next(0, 100) marks the throw 0. ShotAct
				// heals the player by 5 when a throw marked 0 touches them, and damages them for
				// every other throw. Both kinds are drawn with the Item0 sprite.
				if (Randomizer.Instance.Next(0, 100) < 20)
				{
					ss.Pattern[0] = 0;
				}
				else
				{
					ss.Pattern[0] = 1;
				}
				ss.Pattern[1] = 0;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				BitmapRenderer br = shot.Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Item0];
				br.Point = shot.Point;
				br.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = SizeEx.GetMassSize(1, 1);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 4;
				}
				else
				{
					shot.X += 4;
				}
				ShotUpDown(shot);

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					if (shot.Pattern[0] == 0)
					{
						PlayerState.Instance.Hp += 5;
					}
					else
					{
						MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
					}

					// In both cases the throw is removed after touching the player, so it acts
					// only once.
					ShotState.List.Remove(shot);
				}
			}

			/// <summary>
			/// Pattern[1] drives a bob: values 0..7 move down 3 px, 8..23 move up 3 px, 24..31 move
			/// down 3 px, and 32 resets without moving. The first wave goes down 24, up 48 and down
			/// 24.
			/// </summary>
			private void ShotUpDown(ShotState shot)
			{
				if (shot.Pattern[1] < 8)
				{
					shot.Y += 3;
				}
				else if (shot.Pattern[1] < 24)
				{
					shot.Y -= 3;
				}
				else if (shot.Pattern[1] < 32)
				{
					shot.Y += 3;
				}
				else if (shot.Pattern[1] == 32)
				{
					shot.Pattern[1] = 0;
				}
				shot.Pattern[1]++;
			}
		}

		/// <summary>
		/// Three-step loop: rise while walking and fire once, walk at the top while dropping seven
		/// meteors, then sink back to Y 276. Contact damage is 3.
		/// </summary>
		private sealed class BossStar : EnemyState
		{
			int pattern;

			/// <summary>
			/// Step timer. Drop tests it before incrementing, so after Hover sets it to -1 the
			/// first Drop tick sees -1.
			/// </summary>
			int time;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss2];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (pattern == 0)
					{
						br.FrameX = 0;
						// FrameX 1 for hover timer values 8..27, the ticks around the single shot
						// at 18.
						if (time < 28 && time >= 8)
						{
							br.FrameX = 1;
						}
					}
					else if (pattern == 1)
					{
						br.FrameX = 2;
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 3;
				}
				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				if (pattern == 0)
				{
					Hover();
				}
				else if (pattern == 1)
				{
					Drop();
				}
				else if (pattern == 2)
				{
					EndHover();
				}
			}

			private void Drop()
			{
				Walk();
				// Meteors fall at timer 30, 60, 90 and 120, in groups of 1, 2, 1 and 3. At 150 the
				// boss starts sinking.
				if (time == 30)
				{
					EnemyAdd(1);
				}
				else if (time == 60)
				{
					EnemyAdd(2);
				}
				else if (time == 90)
				{
					EnemyAdd(1);
				}
				else if (time == 120)
				{
					EnemyAdd(3);
				}
				else if (time == 150)
				{
					time = -1;
					pattern = 2;
				}
				time++;
			}

			private void Hover()
			{
				time++;
				// For the first 15 ticks of each hover the boss stays in place. After that it
				// walks and climbs 2 px per tick.
				if (time > 15)
				{
					Walk();

					Y -= 2;
					if (time == 18)
					{
						ShotAdd();
					}

					// Y 100 is the top of the climb. Reaching it calls FindPlayer and starts the
					// meteor step.
					if (Y < 100)
					{
						Y = 100;
						pattern = 1;

						MapObjectAction.FindPlayer(this);
						time = -1;
					}
				}
			}

			private void EndHover()
			{
				Y += 2;

				// 276 is this boss's ground height. Landing calls FindPlayer and restarts the
				// hover, whose timer Drop already left at 0.
				if (Y > 276)
				{
					Y = 276;
					pattern = 0;
					MapObjectAction.FindPlayer(this);
				}
			}

			private void Walk()
			{
				double mx = 0;
				double xl = 400d - Width;

				if (Direction == Direction.Left)
				{
					X -= 2;
					if (X < mx)
					{
						X = mx;
						Direction = Direction.Right;
					}
				}
				else
				{
					X += 2;
					if (X > xl)
					{
						X = xl;
						Direction = Direction.Left;
					}
				}
			}

			private void EnemyAdd(int length)
			{
				for (int i = 0; i < length; i++)
				{
					EnemyState es = EnemyState.Create(EnemyList.Meteor, true);
					// Each meteor starts at the top of the screen (Y 0) at a random X from
					// Randomizer.Instance.Next(0, 380), with the delete flag set.
					es.Point.X = Randomizer.Instance.Next(0, 380);
					es.Point.Y = 0;
					EnemyState.List.Add(es);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + x, Y + 8);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot7];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Five-step loop: two slow shots, a dash to where the player stood, a 100-tick walk that
		/// calls FindPlayer every tick, a wait of about 50 ticks, then five quick shots. Contact
		/// damage is 3.
		/// </summary>
		private sealed class BossMachine : EnemyState
		{
			int walk;

			int pattern;

			int time;

			/// <summary>
			/// Target X for the dash, taken from the player's X when the dash begins.
			/// </summary>
			double dashEndX;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss3];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// Walking frames during the dash and the walk; FrameX 2 while waiting and
					// firing.
					if (pattern == 1 || pattern == 2)
					{
						walk++;
						if (walk < 5)
						{
							br.FrameX = 0;
						}
						else if (walk < 10)
						{
							br.FrameX = 1;
						}
						else if (walk == 10)
						{
							walk = 0;
						}
					}
					else if (pattern == 3 || pattern == 4)
					{
						br.FrameX = 2;
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 3;
				}
				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						SlowShotTime();
						break;
					case 1:
						Dash();
						break;
					case 2:
						Walk();
						break;
					case 3:
						Wait();
						break;
					case 4:
						LaserShotTime();
						break;
				}
			}

			private void SlowShotTime()
			{
				// Slow shots at ticks 5 and 80. At 100 the boss calls FindPlayer and records the
				// dash target.
				time++;

				if (time == 5)
				{
					SlowShotAdd();
				}
				else if (time == 80)
				{
					SlowShotAdd();
				}
				else if (time == 100)
				{
					pattern = 1;
					// Set to -1 so that the next step's first increment yields 0.
					time = -1;
					MapObjectAction.FindPlayer(this);
					dashEndX = PlayerState.Instance.X;
				}
			}

			/// <summary>
			/// Moves 7 px per tick until X passes dashEndX on the facing side, then the walk step
			/// starts. X is clamped to the arena after every move.
			/// </summary>
			private void Dash()
			{
				if (Direction == Direction.Left)
				{
					X -= 7;
					if (X < dashEndX)
					{
						pattern = 2;
						MapObjectAction.FindPlayer(this);
					}
				}
				else if (Direction == Direction.Right)
				{
					X += 7;
					if (X > dashEndX)
					{
						pattern = 2;
						MapObjectAction.FindPlayer(this);
					}
				}
				X = NumberEx.Range(X, 0, 400d - Width);
			}

			private void Walk()
			{
				time++;
				// Dash leaves time at -1, so ticks 0..99 each step 2 px and call FindPlayer. On
				// 100 the wait begins.
				if (time < 100)
				{
					if (Direction == Direction.Left)
					{
						X -= 2;
					}
					else
					{
						X += 2;
					}
					X = NumberEx.Range(X, 0, 400d - Width);

					MapObjectAction.FindPlayer(this);
				}
				else if (time == 100)
				{
					pattern = 3;
					time = -1;
				}
			}

			private void Wait()
			{
				time++;
				if (time == 50)
				{
					pattern = 4;
					time = -1;
				}
			}

			private void LaserShotTime()
			{
				// Wait leaves time at -1, so shots leave at 0, 6, 12, 18 and 24, five in total. At
				// 50 the loop returns to slow shots.
				time++;

				if (time == 0)
				{
					LaserShotAdd();
				}
				else if (time == 6)
				{
					LaserShotAdd();
				}
				else if (time == 12)
				{
					LaserShotAdd();
				}
				else if (time == 18)
				{
					LaserShotAdd();
				}
				else if (time == 24)
				{
					LaserShotAdd();
				}
				else if (time == 50)
				{
					time = -1;
					pattern = 0;
					MapObjectAction.FindPlayer(this);
				}
			}

			void SlowShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + x, Y + 8);
				ss.Draw = SlowShotDraw;
				ss.Action = SlowShotAct;
				ShotState.List.Add(ss);
			}

			void SlowShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot0];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			/// <summary>
			/// The slow shot moves only 1 px per tick.
			/// </summary>
			void SlowShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 1;
				}
				else
				{
					shot.X += 1;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			void LaserShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 2, ShotType.Enemy, Direction, X + x, Y);
				ss.Draw = LaserShotDraw;
				ss.Action = LaserShotAct;
				ShotState.List.Add(ss);
			}

			void LaserShotDraw(ShotState shot, DrawingContext dc)
			{
				// Drawn as a plain black rectangle over the hit box, with no sprite.
				dc.DrawRectangle(Brushes.Black, null, shot.BodyRect);
			}

			void LaserShotAct(ShotState shot)
			{
				// A 20 by 10 box that moves 3 px per tick.
				shot.Size = new Size(20, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 3;
				}
				else
				{
					shot.X += 3;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Seven-step loop: a warp step that fires once and teleports, then six 16-tick drifts that
		/// each move 30 px vertically. Contact damage is 3.
		/// </summary>
		private sealed class BossHorror : EnemyState
		{
			int pattern;

			/// <summary>
			/// Tick counter shared by Warp and UpDown. Each step ends by setting it to -1, so the
			/// next step starts at 0.
			/// </summary>
			int move;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss4];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (pattern == 0)
					{
						br.FrameX = 0;
						// FrameX 1 from just before the shot at move 10 until the warp.
						if (move > 9)
						{
							br.FrameX = 1;
						}

					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 2;
				}
				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						Warp();
						break;
					case 1:
						// UpDown subtracts my from Y, so -2 means 2 px down. The six steps go
						// down, down, up, down, up, down, 30 px each: a net 60 px down that
						// cancels the 60 px lift in Warp.
						UpDown(2, -2);
						break;
					case 2:
						UpDown(3, -2);
						break;
					case 3:
						UpDown(4, 2);
						break;
					case 4:
						UpDown(5, -2);
						break;
					case 5:
						UpDown(6, 2);
						break;
					case 6:
						UpDown(0, -2);
						break;
				}
			}

			private void Warp()
			{
				move++;

				if (move == 10)
				{
					ShotAdd();
				}
				else if (move == 20)
				{
					// Teleports to the player's X and 60 px above the boss's current Y.
					X = PlayerState.Instance.X;
					Y -= 60;
					move = -1;

					pattern = 1;
				}
			}

			/// <summary>
			/// Each tick drifts 1 px in the facing direction, clamped to the arena. move values
			/// 0..14 shift Y, giving 30 px per step. At 15 the boss calls FindPlayer and moves on.
			/// </summary>
			private void UpDown(int nextPattern, int my)
			{
				if (Direction == Direction.Left)
				{
					X -= 1;
				}
				else
				{
					X += 1;
				}
				X = NumberEx.Range(X, 0, 400d - Width);

				move++;

				if (move < 15)
				{
					Y -= my;
				}
				else
				{
					MapObjectAction.FindPlayer(this);

					move = -1;

					pattern = nextPattern;
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + x, Y + 8);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot6];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Alternates a 60-tick walk that bounces off the arena edges with a 21-tick pause that
		/// summons LadyKnightRage knights. Contact damage is 3.
		/// </summary>
		private sealed class BossQueen : EnemyState
		{
			int walk;

			int pattern;

			int time;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss5];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (pattern == 0)
					{
						walk++;
						if (walk < 5)
						{
							br.FrameX = 1;
						}
						else if (walk < 10)
						{
							br.FrameX = 2;
						}
						else if (walk == 10)
						{
							walk = 0;
						}
					}
					else
					{
						br.FrameX = 3;
					}
				}
				else
				{
					br.FrameX = 4;
				}
				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						Walk();
						break;
					case 1:
						EnemyAddTime();
						break;
				}
			}

			private void Walk()
			{
				double mx = 0;
				double xl = 400d - Width;

				if (Direction == Direction.Left)
				{
					X -= 2;
					if (X < mx)
					{
						X = mx;
						Direction = Direction.Right;
					}
				}
				else
				{
					X += 2;
					if (X > xl)
					{
						X = xl;
						Direction = Direction.Left;
					}
				}

				time++;
				// time counts 1..60. On 60 the summon step starts, with time at -1.
				if (time == 60)
				{
					pattern = 1;
					time = -1;
				}
			}

			private void EnemyAddTime()
			{
				time++;
				if (time == 10)
				{
					// Summons only while the shared list has fewer than 5 entries, counting every
					// entry. It spawns one knight, or two once Hp is 4 or less.
					if (EnemyState.List.Count < 5)
					{
						if (Hp > 4)
						{
							EnemyAdd(1);
						}
						else
						{
							EnemyAdd(2);
						}
					}
				}
				else if (time == 20)
				{
					time = -1;
					pattern = 0;
				}
			}

			private void EnemyAdd(int length)
			{
				for (int i = 0; i < length; i++)
				{
					// Summoned knights carry the delete flag true.
					EnemyState es = EnemyState.Create(EnemyList.LadyKnightRage, true);
					if (i == 0)
					{
						// The first knight appears at the player's X and any others at a random X
						// from Next(0, 380), all 100 px above the queen.
						es.Point.X = PlayerState.Instance.X;
					}
					else
					{
						es.Point.X = Randomizer.Instance.Next(0, 380);
					}
					es.Point.Y = Y - 100;
					EnemyState.List.Add(es);
				}
			}
		}

		/// <summary>
		/// Three-step loop: a set-up tick, a 17-tick jump that ends by firing two balls, then a
		/// 100-tick wait with a laser column at tick 50. Contact damage is 2.
		/// </summary>
		private sealed class BossBurning : EnemyState
		{
			int pattern;

			int delay;

			/// <summary>
			/// Horizontal speed per tick during the jump.
			/// </summary>
			double moveX;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss6];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// FrameX 1 during set-up and the jump. Otherwise FrameX 2, with 3 for delay
					// 41..59 around the laser.
					if (pattern == 0 || pattern == 1)
					{
						br.FrameX = 1;

					}
					else
					{
						br.FrameX = 2;

						if (delay > 40 && delay < 60)
						{
							br.FrameX = 3;
						}
					}
				}
				else
				{
					br.FrameX = 4;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						InitJumpState(1);
						break;
					case 1:
						JumpAttack(2);
						break;
					case 2:
						ShotTime(0);
						break;
				}
			}

			/// <summary>
			/// Same aim as BossMaid's jump, but capped at ±4 per tick. delay -8 gives a 17-tick arc
			/// that returns to the starting height.
			/// </summary>
			private void InitJumpState(int nextPattern)
			{
				moveX = (RectEx.GetCenter(PlayerState.Instance.BodyRect).X -
					RectEx.GetCenter(BodyRect).X) / 16d;
				moveX = NumberEx.Range(moveX, -4, 4);

				delay = -8;
				pattern = nextPattern;
				MapObjectAction.FindPlayer(this);
			}

			private void JumpAttack(int nextPattern)
			{
				Y += delay;
				X += moveX;
				X = NumberEx.Range(X, 0, 400d - Width);

				delay++;
				if (delay == 9)
				{
					// On landing two balls leave together at 3 and 5 px per tick, so they spread
					// apart as they fly.
					ShotAdd(3);
					ShotAdd(5);

					delay = 0;
					pattern = nextPattern;
				}
			}

			private void ShotTime(int nextPattern)
			{
				delay++;

				// Laser at tick 50. At 100 delay is set to -1, though the next set-up tick
				// overwrites it with -8.
				if (delay == 50)
				{
					LaserAdd();
					MapObjectAction.FindPlayer(this);
				}
				else if (delay == 100)
				{
					delay = -1;
					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			void ShotAdd(int speed)
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(1, 2, ShotType.Enemy, Direction, X + x, Y + 8);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ss.Pattern[0] = speed;

				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot5];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= shot.Pattern[0];
				}
				else
				{
					shot.X += shot.Pattern[0];
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			void LaserAdd()
			{
				ShotState ss = null;


				// The laser starts at the top of the screen (Y 0) at the player's X on that tick.
				ss = new ShotState(2, 10, ShotType.Enemy, Direction, PlayerState.Instance.X, 0);
				ss.Draw = LaserDraw;
				ss.Action = LaserAct;
				ShotState.List.Add(ss);
			}

			void LaserDraw(ShotState shot, DrawingContext dc)
			{
				dc.DrawRectangle(Brushes.OrangeRed, null, shot.BodyRect);
			}

			void LaserAct(ShotState shot)
			{
				// The box grows 4 px taller each tick: height 10 on the first tick, 10 + 4 × (n -
				// 1) on the n-th, and 406 on tick 100, when the laser removes itself.
				shot.Size = new Size(20, 10 + shot.Pattern[0]);

				shot.Pattern[0] += 4;
				shot.Pattern[1]++;

				if (shot.Pattern[1] == 100)
				{
					// The hit test below still runs on the tick the laser is removed.
					ShotState.List.Remove(shot);
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Picks its next step at random: an 80-tick walk that bounces off the edges, three
		/// straight shots, or three icicles dropped over the player. Contact damage is 5.
		/// </summary>
		private sealed class BossBlizzard : EnemyState
		{
			int walk;

			/// <summary>
			/// The first step is chosen at random too.
			/// </summary>
			int pattern = Randomizer.Instance.Next(0, 3);

			int time;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss7];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (pattern == 0)
					{
						walk++;
						if (walk < 5)
						{
							br.FrameX = 1;
						}
						else if (walk < 10)
						{
							br.FrameX = 2;
						}
						else if (walk == 10)
						{
							walk = 0;
						}
					}
					else
					{
						br.FrameX = 3;
					}
				}
				else
				{
					br.FrameX = 4;
				}
				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 5, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				// A new value is drawn every tick, but only the one drawn on the tick a step ends
				// becomes the next pattern. The same step can repeat.
				int np = Randomizer.Instance.Next(0, 3);

				switch (pattern)
				{
					case 0:
						Walk(np);
						break;
					case 1:
						ShotTime(np);
						break;
					case 2:
						DropShotTime(np);
						break;
				}
			}

			private void Walk(int nextPattern)
			{
				double mx = 0;
				double xl = 400d - Width;

				if (Direction == Direction.Left)
				{
					X -= 2;
					if (X < mx)
					{
						X = mx;
						Direction = Direction.Right;
					}
				}
				else
				{
					X += 2;
					if (X > xl)
					{
						X = xl;
						Direction = Direction.Left;
					}
				}

				time++;
				if (time == 80)
				{
					pattern = nextPattern;
					time = -1;
				}
			}

			private void ShotTime(int nextPattern)
			{
				time++;
				// Each of the three shots is preceded by FindPlayer, so the facing is refreshed
				// before every shot.
				if (time == 20)
				{
					MapObjectAction.FindPlayer(this);

					ShotAdd();
				}
				else if (time == 40)
				{
					MapObjectAction.FindPlayer(this);

					ShotAdd();
				}
				else if (time == 60)
				{
					MapObjectAction.FindPlayer(this);

					ShotAdd();
				}
				else if (time == 80)
				{
					time = -1;
					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			private void DropShotTime(int nextPattern)
			{
				time++;
				// Icicles at 10, 20 and 30, each above the player's X at that tick. At 50 a new
				// step starts.
				if (time == 10)
				{
					DropShotAdd();
				}
				else if (time == 20)
				{
					DropShotAdd();
				}
				else if (time == 30)
				{
					DropShotAdd();
				}
				else if (time == 50)
				{
					time = -1;
					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(1, 2, ShotType.Enemy, Direction, X + x, Y + 8);
				// Each shot gets its own speed from Randomizer.Instance.Next(3, 6).
				ss.Pattern[0] = Randomizer.Instance.Next(3, 6);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot6];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= shot.Pattern[0];
				}
				else
				{
					shot.X += shot.Pattern[0];
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			void DropShotAdd()
			{
				ShotState ss = null;

				ss = new ShotState(0, 2, ShotType.Enemy, Direction, PlayerState.Instance.X, 0);
				ss.Draw = DropShotDraw;
				ss.Action = DropShotAct;
				ShotState.List.Add(ss);
			}

			void DropShotDraw(ShotState shot, DrawingContext dc)
			{
				BitmapRenderer br = shot.Renderer;
				// Dropped icicles reuse the Icicle enemy's sheet. They fall 5 px per tick with a
				// hit box of 1 by 2 cells.
				br.Resource = BitmapResource.Dict[BitmapResourceList.Enemy30];
				br.Point = shot.Point;
				br.Render(dc);
			}

			void DropShotAct(ShotState shot)
			{
				shot.Size = SizeEx.GetMassSize(1, 2);
				shot.Y += 5;

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Three-step loop: a set-up tick, a 23-tick hop, then 190 ticks of throwing bouncing and
		/// straight presents in turn. Contact damage is 3.
		/// </summary>
		private sealed class BossSanta : EnemyState
		{
			int pattern;

			int delay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss8];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (pattern == 1)
					{
						br.FrameX = 1;
					}
					else if (pattern == 2)
					{
						// Throwing pose for about ten ticks around each throw, at 30, 70, 110 and
						// 150.
						if (delay > 25 && delay < 35)
						{
							br.FrameX = 2;
						}
						else if (delay > 65 && delay < 75)
						{
							br.FrameX = 2;
						}
						else if (delay > 105 && delay < 115)
						{
							br.FrameX = 2;
						}
						else if (delay > 145 && delay < 155)
						{
							br.FrameX = 2;
						}
						else
						{
							br.FrameX = 0;
						}
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 3;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						InitJumpState(1);
						break;
					case 1:
						JumpAttack(2);
						break;
					case 2:
						ShotTime(0);
						break;
				}
			}

			private void InitJumpState(int nextPattern)
			{
				// -11 starts the hop. Y then changes by -11, -10, ..., 11, which sums to zero, so
				// the boss lands where it started when delay reaches 12.
				delay = -11;
				pattern = nextPattern;
				MapObjectAction.FindPlayer(this);
			}

			private void JumpAttack(int nextPattern)
			{
				Y += delay;

				if (Direction == Direction.Left)
				{
					// 2 px per tick sideways during the hop, clamped to the arena.
					X -= 2;
				}
				else
				{
					X += 2;
				}
				X = NumberEx.Range(X, 0, 400d - Width);

				delay++;
				if (delay == 12)
				{
					delay = 0;
					pattern = nextPattern;
				}
			}

			private void ShotTime(int nextPattern)
			{
				delay++;
				// FindPlayer runs before each throw.
				if (delay == 30)
				{
					MapObjectAction.FindPlayer(this);
					BoundShotAdd();
				}
				else if (delay == 70)
				{
					MapObjectAction.FindPlayer(this);
					ShotAdd();
				}
				else if (delay == 110)
				{
					MapObjectAction.FindPlayer(this);
					BoundShotAdd();
				}
				else if (delay == 150)
				{
					MapObjectAction.FindPlayer(this);
					ShotAdd();
				}
				else if (delay == 190)
				{
					delay = 0;
					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				// The straight present starts 6 px above Y and flies 5 px per tick with a 20 by 20
				// box.
				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + x, Y - 6);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot9];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 20);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			void BoundShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(1, 3, ShotType.Enemy, Direction, X + x, Y + 3);
				// Bounce speed starts at -10 and BoundShotAct increments before use, so Y moves -9
				// through 9 and returns to the same height. It resets on the tick the value
				// reaches 10, giving a 20-tick bounce.
				ss.Pattern[0] = -10;
				ss.Draw = BoundShotDraw;
				ss.Action = BoundShotAct;
				ShotState.List.Add(ss);
			}

			void BoundShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot9];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void BoundShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 20);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5.0;
				}
				else
				{
					shot.X += 5.0;
				}

				shot.Pattern[0]++;
				if (shot.Pattern[0] < 10)
				{
					shot.Y += shot.Pattern[0];
				}
				else if (shot.Pattern[0] == 10)
				{
					shot.Pattern[0] = -10;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		private sealed class BossAstro : EnemyState
		{
			int pattern;

			int delay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss9];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// FrameX 1 during the firing step.
					if (pattern == 2)
					{
						br.FrameX = 1;
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 2;
				}
				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						Hover(1);
						break;
					case 1:
						Down(2);
						break;
					case 2:
						ShotTime(0);
						break;
				}
			}

			/// <summary>
			/// Climbs 2 px per tick to a ceiling of Y 100 while moving 2 px sideways and turning at
			/// the edges. It stays in this step until EnemyUnderPlayerCheck succeeds.
			/// </summary>
			private void Hover(int nextPattern)
			{
				Y -= 2;
				if (Y < 100)
				{
					Y = 100;
				}

				if (Direction == Direction.Left)
				{
					X -= 2;
				}
				else
				{
					X += 2;
				}

				if (X < 0)
				{
					X = 0;
					Direction = Direction.Right;
				}
				else if (X > (400d - Width))
				{
					X = 400d - Width;
					Direction = Direction.Left;
				}

				if (MapObjectAction.EnemyUnderPlayerCheck(this))
				{
					pattern = nextPattern;

				}
			}

			private void Down(int nextPattern)
			{
				Y += 2;
				// 300 is the landing height. Arriving calls FindPlayer and starts the firing step.
				if (Y > 300)
				{
					Y = 300;

					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			private void ShotTime(int nextPattern)
			{
				delay++;
				// Shots at 20, 23, 26 and 29, three ticks apart. Only the first is preceded by
				// FindPlayer, so all four share one facing.
				if (delay == 20)
				{
					MapObjectAction.FindPlayer(this);
					ShotAdd();
				}
				else if (delay == 23)
				{
					ShotAdd();
				}
				else if (delay == 26)
				{
					ShotAdd();
				}
				else if (delay == 29)
				{
					ShotAdd();
				}
				else if (delay == 40)
				{
					delay = 0;
					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + x, Y + 8);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot7];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5;
				}
				else
				{
					shot.X += 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Walks back and forth. When NearPlayerCheck succeeds it calls FindPlayer and hops. After
		/// 100 ticks without that check succeeding, it summons mushrooms and worms and waits.
		/// Contact damage is 3.
		/// </summary>
		private sealed class BossPhobia : EnemyState
		{
			int walkP;

			int pattern;

			int delay;

			/// <summary>
			/// Hop vertical speed, set to -10 when a hop starts.
			/// </summary>
			int jumpTime;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss10];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					switch (pattern)
					{
						case 0:
							// walkP 1..4 shows FrameX 1 and 5..9 show FrameX 2. At 10 it resets
							// without changing the frame.
							walkP++;
							if (walkP < 5)
							{
								br.FrameX = 1;

							}
							else if (walkP < 10)
							{
								br.FrameX = 2;
							}
							else
							{
								walkP = 0;
							}
							break;
						case 1:
							br.FrameX = 4;
							break;
						case 2:
							br.FrameX = 3;
							break;
					}
				}
				else
				{
					br.FrameX = 5;
				}
				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						// Player shots are checked only while walking or hopping; during the
						// summon step this boss makes no shot check.
						MapObjectAction.EnemyAndPlayerShotHit(this, null);
						Walk(1);
						break;
					case 1:
						EnemyAddTime(0);
						break;
					case 2:
						MapObjectAction.EnemyAndPlayerShotHit(this, null);
						Jump();
						break;
				}
			}

			private void Walk(int nextPattern)
			{
				if (Direction == Direction.Left)
				{
					X -= 2;
				}
				else
				{
					X += 2;
				}

				if (X < 0)
				{
					X = 0;
					Direction = Direction.Right;
				}
				else if (X > (400d - Width))
				{
					X = 400d - Width;
					Direction = Direction.Left;
				}

				// delay advances only on ticks when NearPlayerCheck fails. Reaching 100 starts the
				// summon step.
				if (!MapObjectAction.NearPlayerCheck(this))
				{
					delay++;

					if (delay == 100)
					{
						delay = 0;
						pattern = nextPattern;
					}
				}
				else
				{
					MapObjectAction.FindPlayer(this);

					pattern = 2;
					// Incremented before use, so the hop moves Y by -9 through 9 and returns to
					// the same height after 19 ticks, when jumpTime reaches 9.
					jumpTime = -10;
				}
			}

			private void EnemyAddTime(int nextPattern)
			{
				// Ten ticks of waiting, then the summon. After that delay stays at 11 until the
				// shared list holds exactly one entry.
				if (delay < 10)
				{
					delay++;
				}
				else if (delay == 10)
				{
					// Spawns two enemies, or three once Hp is 4 or less, but only while the list
					// has fewer than 5 entries.
					if (EnemyState.List.Count < 5)
					{
						if (Hp > 4)
						{
							EnemyAdd(2);
						}
						else
						{
							EnemyAdd(3);
						}
					}
					delay++;
				}
				else if (delay == 11)
				{
					if (EnemyState.List.Count == 1)
					{
						delay = -1;
						pattern = nextPattern;
					}
				}
			}

			private void Jump()
			{
				if (Direction == Direction.Left)
				{
					X -= 2;
				}
				else
				{
					X += 2;
				}

				if (X < 0)
				{
					X = 0;
					Direction = Direction.Right;
				}
				else if (X > (400d - Width))
				{
					X = 400d - Width;
					Direction = Direction.Left;
				}

				jumpTime++;
				Y += jumpTime;
				if (jumpTime == 9)
				{
					pattern = 0;
					jumpTime = 0;
				}
			}

			private void EnemyAdd(int length)
			{
				for (int i = 0; i < length; i++)
				{
					EnemyState es = null;
					// Each summon is a Mushroom or a WormMan chosen by Next(0, 2). A WormMan also
					// gets a random facing.
					int et = Randomizer.Instance.Next(0, 2);
					switch (et)
					{
						case 0:
							es = EnemyState.Create(EnemyList.Mushroom, true);
							break;
						case 1:
							es = EnemyState.Create(EnemyList.WormMan, true);
							et = Randomizer.Instance.Next(0, 2);
							switch (et)
							{
								case 0:
									es.Direction = Direction.Left;
									break;
								case 1:
									es.Direction = Direction.Right;
									break;
							}
							break;
					}

					if (i == 0)
					{
						// The first summon appears at the player's X and the others at a random X,
						// all 100 px above the boss, with the delete flag true.
						es.Point.X = PlayerState.Instance.X;
					}
					else
					{
						es.Point.X = Randomizer.Instance.Next(0, 380);
					}
					es.Point.Y = Y - 100;
					EnemyState.List.Add(es);
				}
			}
		}

		/// <summary>
		/// Four-step loop kept in frame: wait 30 ticks calling FindPlayer, drift in a random
		/// direction, fire four homing shots, then change the player's wind. Contact damage is 2.
		/// </summary>
		private sealed class BossWitch : EnemyState
		{
			/// <summary>
			/// Current step, 0 to 3, rather than an animation frame. wait is the tick counter
			/// inside the step.
			/// </summary>
			private int frame;

			private int wait;

			/// <summary>
			/// mx and my are the drift per tick on each axis, rolled with Next(-3, 4) when the wait
			/// ends.
			/// </summary>
			int mx;

			int my;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss11];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					switch (frame)
					{
						case 0:
							// Poses follow each step's timer: 15..24 while waiting, 21..49 while
							// shooting, and 41..59 around the wind change.
							if (wait > 14 && wait < 25)
							{
								br.FrameX = 1;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
						case 1:
							br.FrameX = 0;
							break;
						case 2:
							if (wait > 20 && wait < 50)
							{
								br.FrameX = 2;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
						case 3:
							if (wait > 40 && wait < 60)
							{
								br.FrameX = 3;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
					}
				}
				else
				{
					br.FrameX = 4;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 2, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (frame)
				{
					case 0:
						Wait(1);
						break;
					case 1:
						MovePoint(2);
						break;
					case 2:
						ShotTime(3);
						break;
					case 3:
						WindStart(0);
						break;
				}
			}

			private void Wait(int nextFrame)
			{
				wait++;
				if (wait == 30)
				{
					frame = nextFrame;
					wait = 0;
					mx = Randomizer.Instance.Next(-3, 4);
					my = Randomizer.Instance.Next(-3, 4);
				}
				else
				{
					MapObjectAction.FindPlayer(this);
				}
			}

			private void MovePoint(int nextFrame)
			{
				X += mx;
				Y += my;

				// Each tick, a roll under 5 from Next(0, 100) ends the drift early. Otherwise the
				// drift ends when X leaves 40..360 or Y leaves 40..276, and the position is
				// clamped back. If both speeds roll 0, the boss stays put until the random exit.
				if (Randomizer.Instance.Next(0, 100) < 5)
				{
					frame = nextFrame;
				}
				else
				{
					if (X < 40)
					{
						X = 40;
						frame = nextFrame;
					}
					else if (X > 360)
					{
						X = 360;
						frame = nextFrame;
					}

					if (Y < 40)
					{
						Y = 40;
						frame = nextFrame;
					}
					else if (Y > 276)
					{
						Y = 276;
						frame = nextFrame;
					}
				}
			}

			private void ShotTime(int nextFrame)
			{
				wait++;
				if (wait == 30)
				{
					ShotAdd();
				}
				else if (wait == 60)
				{
					wait = 0;
					frame = nextFrame;
				}
			}

			private void WindStart(int nextFrame)
			{
				wait++;

				if (wait == 50)
				{
					PlayerState p = PlayerState.Instance;
					// At tick 50 the wind is set to none or weak, and its direction to left or
					// right, each at random. The step ends at 100.
					switch (Randomizer.Instance.Next(0, 2))
					{
						case 0:
							p.Wind = Wind.Not;
							break;
						case 1:
							p.Wind = Wind.Weak;
							break;
					}

					switch (Randomizer.Instance.Next(0, 2))
					{
						case 0:
							p.WindDirection = Direction.Left;
							break;
						case 1:
							p.WindDirection = Direction.Right;
							break;
					}
				}
				else if (wait == 100)
				{
					frame = nextFrame;
					wait = 0;
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 10;
				}

				// Four shots start together, each heading diagonally into a different quadrant at
				// 2 px per axis.
				for (int i = 0; i < 4; i++)
				{
					ss = new ShotState(4, 1, ShotType.Enemy, Direction, X + x, Y);
					ss.Draw = ShotDraw;
					ss.Action = ShotAct;
					// Pattern[3] sets both the sprite and the behaviour. Types 1 and 3 home at
					// speed 8 and types 0 and 2 at speed 4. Only types 2 and 3 home a third time.
					ss.Pattern[3] = Randomizer.Instance.Next(0, 4);

					switch (i)
					{
						case 0:
							ss.Pattern[1] = 2;
							ss.Pattern[2] = 2;
							break;
						case 1:
							ss.Pattern[1] = -2;
							ss.Pattern[2] = 2;
							break;
						case 2:
							ss.Pattern[1] = -2;
							ss.Pattern[2] = -2;
							break;
						case 3:
							ss.Pattern[1] = 2;
							ss.Pattern[2] = -2;
							break;
					}

					ShotState.List.Add(ss);
				}
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				// Starts as the Player sheet and is replaced for Pattern[3] values 0 to 3.
				BitmapResourceList br = BitmapResourceList.Player;

				if (shot.Pattern[3] == 0)
				{
					br = BitmapResourceList.EnemyShot0;
				}
				else if (shot.Pattern[3] == 1)
				{
					br = BitmapResourceList.EnemyShot5;
				}
				else if (shot.Pattern[3] == 2)
				{
					br = BitmapResourceList.EnemyShot6;
				}
				else if (shot.Pattern[3] == 3)
				{
					br = BitmapResourceList.EnemyShot7;
				}

				shot.Renderer.Resource = BitmapResource.Dict[br];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				// Pattern[0] is the shot's age. Ticks 1..11 fly outward, 12..22 hover with speed
				// zeroed, 23 aims at the player, 52..61 hover, and 62 aims again. Types 2 and 3
				// hover again at 92 and aim a third time at 102.
				shot.Pattern[0]++;

				if (shot.Pattern[0] == 12)
				{
					shot.Pattern[1] = 0;
					shot.Pattern[2] = 0;
				}
				else if (shot.Pattern[0] == 23)
				{
					ShotMovePoint(shot, ref shot.Pattern[1], ref shot.Pattern[2]);
				}
				else if (shot.Pattern[0] == 52)
				{
					shot.Pattern[1] = 0;
					shot.Pattern[2] = 0;
				}
				else if (shot.Pattern[0] == 62)
				{
					ShotMovePoint(shot, ref shot.Pattern[1], ref shot.Pattern[2]);
				}
				else if (shot.Pattern[0] == 92)
				{
					if (shot.Pattern[3] > 1)
					{
						shot.Pattern[1] = 0;
						shot.Pattern[2] = 0;
					}
				}
				else if (shot.Pattern[0] == 102)
				{
					if (shot.Pattern[3] > 1)
					{
						ShotMovePoint(shot, ref shot.Pattern[1], ref shot.Pattern[2]);
					}
				}

				shot.X += shot.Pattern[1];
				shot.Y += shot.Pattern[2];

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			private void ShotMovePoint(ShotState shot, ref int xPattern, ref int yPattern)
			{
				// Aims from the shot's centre to the player's centre with Atan2, then truncates
				// each component to int. At 45 degrees, speed 4 gives 0.707 × 4 = 2.83, truncated
				// to 2, so (2, 2); speed 8 gives (5, 5). Straight right at speed 4 gives (4, 0).
				Point pc = RectEx.GetCenter(PlayerState.Instance.BodyRect);
				Point ec = RectEx.GetCenter(shot.BodyRect);

				double x = pc.X - ec.X;
				double y = pc.Y - ec.Y;

				double r = Math.Atan2(y, x);

				int sp = 0;
				if (shot.Pattern[3] == 1 || shot.Pattern[3] == 3)
				{
					sp = 8;
				}
				else
				{
					sp = 4;
				}

				xPattern = (int)(Math.Cos(r) * sp);
				yPattern = (int)(Math.Sin(r) * sp);
			}
		}

		/// <summary>
		/// Two modes. At first it loops through hover, a diving body attack and a single shot. Once
		/// Hp is 3 or less it switches for good to hover, a 500-tick wind phase with wind shots,
		/// and a body attack. Contact damage is 3.
		/// </summary>
		private sealed class BossSylpeedLisa : EnemyState
		{
			int pattern;

			int delay;

			double moveX;

			/// <summary>
			/// Marks the second mode. It is set once, by the Hp check at the end of BossAction.
			/// </summary>
			bool isPatternChanged;

			/// <summary>
			/// windChangeDelay and shotDelay both count to 20 together, so the wind change and the
			/// wind shot happen on the same tick.
			/// </summary>
			int windChangeDelay;

			int shotDelay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss12];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					if (!isPatternChanged)
					{
						if (pattern == 2)
						{
							if (delay >= 10 && delay <= 30)
							{
								br.FrameX = 1;
							}
							else
							{
								br.FrameX = 0;
							}
						}
						else
						{
							br.FrameX = 0;
						}
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				if (!isPatternChanged)
				{
					switch (pattern)
					{
						case 0:
							Hover(1);
							break;
						case 1:
							BodyAttack(2);
							break;
						case 2:
							ShotTime(0);
							break;
					}
				}
				else
				{
					switch (pattern)
					{
						case 0:
							Hover(1);
							break;
						case 1:
							WindShotTime(2);
							break;
						case 2:
							BodyAttack(0);
							break;
					}
				}

				// Checked after the step has run. The switch restarts the pattern at hover with
				// delay cleared.
				if (Hp <= 3)
				{
					if (!isPatternChanged)
					{
						isPatternChanged = true;
						pattern = 0;
						delay = 0;
					}
				}
			}

			private void Hover(int nextPattern)
			{
				// Climbs 3 px per tick, calling FindPlayer each tick, until it is clamped at Y
				// 100.
				Y -= 3;
				MapObjectAction.FindPlayer(this);
				if (Y < 100)
				{
					Y = 100;
					pattern = nextPattern;
				}
			}

			private void BodyAttack(int nextPattern)
			{
				// delay works as a one-shot flag: on the dive's first tick the horizontal speed is
				// fixed at a fiftieth of the centre gap.
				if (delay == 0)
				{
					double pr = RectEx.GetCenter(PlayerState.Instance.BodyRect).X;
					double er = RectEx.GetCenter(BodyRect).X;
					delay = 1;
					moveX = (pr - er) / 50;
				}

				// Moves 4 px down per tick. From Y 100 the dive passes 300 on tick 51, so the
				// horizontal travel is 51/50 of the gap, for example 102 px for a 100 px gap.
				// Landing clamps Y to 300.
				Y += 4;
				X += moveX;
				X = NumberEx.Range(X, 0, 400d - Width);

				if (Y > 300)
				{
					delay = 0;
					Y = 300;
					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			private void ShotTime(int nextPattern)
			{
				MapObjectAction.FindPlayer(this);

				delay++;
				// Shot at 20, back to hover at 40. FindPlayer runs on every tick of this step.
				if (delay == 20)
				{
					ShotAdd();
				}
				else if (delay == 40)
				{
					pattern = nextPattern;
					delay = 0;
				}
			}

			private void WindShotTime(int nextPattern)
			{
				delay++;
				windChangeDelay++;
				shotDelay++;

				if (windChangeDelay == 20)
				{
					WindChange();
					windChangeDelay = 0;
				}

				if (shotDelay == 20)
				{
					WindShotAdd();
					shotDelay = 0;
				}

				// After 500 ticks the wind is switched off and the dive follows.
				if (delay == 500)
				{
					PlayerState.Instance.Wind = Wind.Not;
					pattern = nextPattern;
					windChangeDelay = 0;
					shotDelay = 0;
					delay = 0;
				}
			}

			private void WindChange()
			{
				// Next(0, 300): below 100 gives strong wind to the left, below 200 strong wind to
				// the right, and anything else no wind.
				int r = Randomizer.Instance.Next(0, 300);
				PlayerState p = PlayerState.Instance;
				if (r < 100)
				{
					p.Wind = Wind.Strong;
					p.WindDirection = Direction.Left;
				}
				else if (r < 200)
				{
					p.Wind = Wind.Strong;
					p.WindDirection = Direction.Right;
				}
				else
				{
					p.Wind = Wind.Not;
				}
			}

			void WindShotAdd()
			{
				ShotState ss = null;

				// Wind shots start at a random height from Next(252, 300) at one arena edge and
				// fly across at 6 px per tick.
				ss = new ShotState(0, 4, ShotType.Enemy, Direction, 0, Randomizer.Instance.Next(252, 300));

				switch (Randomizer.Instance.Next(0, 2))
				{
					case 0:
						ss.X = 0;
						ss.Direction = Direction.Right;
						break;
					case 1:
						// Uses the shot's Width as it is at construction, before WindShotAct first
						// sets it to 20.
						ss.X = 400d - ss.Width;
						ss.Direction = Direction.Left;
						break;
				}
				ss.Draw = WindShotDraw;
				ss.Action = WindShotAct;
				ShotState.List.Add(ss);
			}

			void WindShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot11];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void WindShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 20);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 6;
				}
				else
				{
					shot.X += 6;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(0, 3, ShotType.Enemy, Direction, X + x, Y - 6);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot11];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 20);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 3;
				}
				else
				{
					shot.X += 3;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Six-step loop: walk, two lightning columns beside the player, walk, one column where the
		/// player stood, walk, three shots. Contact damage is 3.
		/// </summary>
		private sealed class BossThunderCola : EnemyState
		{
			/// <summary>
			/// Draw-call counter for the walking frames, which cycle every 8 draws.
			/// </summary>
			int walkPattern;

			int pattern;

			int delay;

			double tx;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss13];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					switch (pattern)
					{
						case 0:
							walkPattern++;
							if (walkPattern < 4)
							{
								br.FrameX = 2;
							}
							else if (walkPattern < 8)
							{
								br.FrameX = 3;
							}
							else if (walkPattern == 8)
							{
								walkPattern = 0;
							}
							break;
						case 1:
							if (delay >= 10 && delay <= 30)
							{
								br.FrameX = 1;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
						case 2:
							walkPattern++;
							if (walkPattern < 4)
							{
								br.FrameX = 2;
							}
							else if (walkPattern < 8)
							{
								br.FrameX = 3;
							}
							else if (walkPattern == 8)
							{
								walkPattern = 0;
							}
							break;
						case 3:
							if (delay >= 10 && delay <= 30)
							{
								br.FrameX = 1;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
						case 4:
							walkPattern++;
							if (walkPattern < 4)
							{
								br.FrameX = 2;
							}
							else if (walkPattern < 8)
							{
								br.FrameX = 3;
							}
							else if (walkPattern == 8)
							{
								walkPattern = 0;
							}
							break;
						case 5:
							if (delay >= 10 && delay <= 70)
							{
								br.FrameX = 1;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
					}
				}
				else
				{
					br.FrameX = 4;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						Walk(1);
						break;
					case 1:
						DoubleThunderTime(2);
						break;
					case 2:
						Walk(3);
						break;
					case 3:
						ThunderTime(4);
						break;
					case 4:
						Walk(5);
						break;
					case 5:
						ShotTime(0);
						break;
				}
			}

			/// <summary>
			/// Walks 4 px per tick and turns at the arena edges. After 100 ticks it calls
			/// FindPlayer and moves on.
			/// </summary>
			private void Walk(int nextPattern)
			{
				switch (Direction)
				{
					case Direction.Left:
						X -= 4;
						if (X < 0)
						{
							X = 0;
							Direction = Direction.Right;
						}
						break;
					case Direction.Right:
						X += 4;
						if (X > (400d - Width))
						{
							X = (400d - Width);
							Direction = Direction.Left;
						}
						break;
				}

				delay++;
				if (delay == 100)
				{
					delay = 0;
					pattern = nextPattern;
					MapObjectAction.FindPlayer(this);
				}
			}

			private void ShotTime(int nextPattern)
			{
				delay++;
				if (delay == 20)
				{
					ShotAdd();
				}
				else if (delay == 40)
				{
					ShotAdd();
				}
				else if (delay == 60)
				{
					ShotAdd();
				}
				else if (delay == 80)
				{
					MapObjectAction.FindPlayer(this);
					delay = 0;
					pattern = nextPattern;
				}
			}

			private void ThunderTime(int nextPattern)
			{
				delay++;

				if (delay == 1)
				{
					// The target X is captured on the step's first tick and the bolt lands there
					// at tick 20, so moving away in between avoids it.
					tx = PlayerState.Instance.X;
				}
				else if (delay == 20)
				{
					ThunderAdd(tx);
				}
				else if (delay == 50)
				{
					delay = 0;
					MapObjectAction.FindPlayer(this);
					pattern = nextPattern;
				}
			}

			private void DoubleThunderTime(int nextPattern)
			{
				delay++;

				if (delay == 20)
				{
					// This local tx is separate from the field. Both bolts use the player's X at
					// tick 20, offset 30 px to either side.
					double tx = PlayerState.Instance.X;
					ThunderAdd(tx - 30d);
					ThunderAdd(tx + 30d);
				}
				else if (delay == 50)
				{
					delay = 0;
					MapObjectAction.FindPlayer(this);
					pattern = nextPattern;
				}
			}

			void ThunderAdd(double x)
			{
				// Columns start at the top of the screen (Y 0).
				ShotState ss = new ShotState(1, 5, ShotType.Enemy, Direction, x, 0);
				ss.Draw = ThunderDraw;
				ss.Action = ThunderAct;
				ShotState.List.Add(ss);
			}

			void ThunderDraw(ShotState shot, DrawingContext dc)
			{
				// Drawn as a yellow rectangle over the hit box.
				dc.DrawRectangle(Brushes.Yellow, null, shot.BodyRect);
			}

			void ThunderAct(ShotState shot)
			{
				// A 20 by 324 column that damages on every tick it overlaps the player. It removes
				// itself after its 20th tick, and the hit test runs before the removal.
				shot.Size = new Size(20, 324);
				shot.Pattern[0]++;
				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}

				if (shot.Pattern[0] == 20)
				{
					ShotState.List.Remove(shot);
				}
			}

			void ShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				// Shots start at Y + 3 and fly 5 px per tick.
				ss = new ShotState(0, 5, ShotType.Enemy, Direction, X + x, Y + 3);
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot7];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5.0;
				}
				else
				{
					shot.X += 5.0;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Large boss (2 by 4 cells). It rises from below at the player's position, fires five
		/// pairs of arcing shots, and sinks again. Contact damage is 3.
		/// </summary>
		private sealed class BossCokarnBussas : EnemyState
		{
			int pattern;

			int delay;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss14];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// FrameX 1 for delay 15..65 during the shooting step.
					if (pattern == 2)
					{
						if (delay >= 15 && delay <= 65)
						{
							br.FrameX = 1;
						}
						else
						{
							br.FrameX = 0;
						}
					}
					else
					{
						br.FrameX = 0;
					}
				}
				else
				{
					br.FrameX = 2;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(2, 4);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case 0:
						Warp(1);
						break;
					case 1:
						Up(2);
						break;
					case 2:
						ShotTime(3);
						break;
					case 3:
						Down(0);
						break;
				}
			}

			private void Warp(int nextPattern)
			{
				// Takes a single tick: moves to 10 px left of the player's X, at Y 360.
				pattern = nextPattern;
				X = PlayerState.Instance.X - 10;
				Y = 360;
			}

			private void Up(int nextPattern)
			{
				delay++;

				// Ticks 1..4 wait, 5..18 rise 1 px each (14 px), 19..29 wait, 30..43 rise 5 px
				// each (70 px), and 44 ends the step. That is 84 px in total, from Y 360 to 276.
				if (delay < 5)
				{
					return;
				}

				if (delay < 19)
				{
					Y -= 1;
				}
				else
				{
					if (delay < 30)
					{
						return;
					}

					if (delay < 44)
					{
						Y -= 5;
					}
					else if (delay == 44)
					{
						delay = 0;
						pattern = nextPattern;
					}
				}
			}

			private void ShotTime(int nextPattern)
			{
				delay++;
				// Pairs at 20, 30, 40, 50 and 60, with Pattern[1] going from -2 to -6. Each pair
				// is created with opposite Directions.
				if (delay == 20)
				{
					ShotAdd(Direction.Left, -2);
					ShotAdd(Direction.Right, -2);
				}
				else if (delay == 30)
				{
					ShotAdd(Direction.Left, -3);
					ShotAdd(Direction.Right, -3);
				}
				else if (delay == 40)
				{
					ShotAdd(Direction.Left, -4);
					ShotAdd(Direction.Right, -4);
				}
				else if (delay == 50)
				{
					ShotAdd(Direction.Left, -5);
					ShotAdd(Direction.Right, -5);
				}
				else if (delay == 60)
				{
					ShotAdd(Direction.Left, -6);
					ShotAdd(Direction.Right, -6);
				}
				else if (delay == 70)
				{
					delay = 0;
					pattern = nextPattern;
				}
			}

			private void Down(int nextPattern)
			{
				// Sinks 2 px per tick until Y passes 360, then clamps there and warps again. From
				// 276 this takes 43 ticks.
				Y += 2;
				if (Y > 360)
				{
					Y = 360;
					pattern = nextPattern;
				}
			}

			void ShotAdd(Direction dir, int shotSpeed)
			{
				ShotState ss = new ShotState(2, 2, ShotType.Enemy, dir, X + 10, Y);
				// Vertical start speed is -8, so each shot rises 36 px over eight ticks, then
				// falls at up to 5 px per tick.
				ss.Pattern[0] = -8;
				ss.Pattern[1] = shotSpeed;
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot10];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(20, 10);

				if (shot.Direction == Direction.Left)
				{
					// The horizontal step is Pattern[1], set per pair by ShotTime. ShotAct
					// subtracts it for Left and adds it for Right.
					shot.X -= shot.Pattern[1];
				}
				else
				{
					shot.X += shot.Pattern[1];
				}
				shot.Y += shot.Pattern[0];

				shot.Pattern[0]++;
				if (shot.Pattern[0] > 5)
				{
					shot.Pattern[0] = 5;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}

		/// <summary>
		/// Walks fast. The player's OK key makes it hop, and every 101 walking ticks it picks one
		/// of three attacks at random: bouncing shots, paired shots or rising fire pillars. On
		/// death it stops the music. Contact damage is 3.
		/// </summary>
		private sealed class FinalBossProtectZero : EnemyState
		{
			/// <summary>
			/// Draw-call counter for the walking frames.
			/// </summary>
			int walkS;

			int pattern;

			int delay;

			int jumpTime;

			public override void Draw(DrawingContext dc)
			{
				BitmapRenderer br = Renderer;
				br.Resource = BitmapResource.Dict[BitmapResourceList.Boss15];
				br.Point = Point;
				br.Direction = Direction;
				br.IsUseMask = false;

				if (!IsDead)
				{
					br.IsUseMask = InvincibleTime > 0;

					// Pattern -1 is the hop, shown with FrameX 3.
					switch (pattern)
					{
						case 0:
							walkS++;
							if (walkS < 4)
							{
								br.FrameX = 1;
							}
							else if (walkS < 8)
							{
								br.FrameX = 2;
							}
							else if (walkS == 8)
							{
								walkS = 0;
							}
							break;
						case -1:
							br.FrameX = 3;
							break;
						case 1:
							if (delay >= 5 && delay <= 35)
							{
								br.FrameX = 4;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
						case 2:
							if (delay >= 5 && delay <= 35)
							{
								br.FrameX = 4;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
						case 3:
							if (delay >= 5 && delay <= 65)
							{
								br.FrameX = 4;
							}
							else
							{
								br.FrameX = 0;
							}
							break;
					}
				}
				else
				{
					br.FrameX = -1;
				}

				br.Render(dc);
			}

			public override void Action()
			{
				Size = SizeEx.GetMassSize(1, 2);
				InvincibleTime -= 1;//무적
				if (!IsDead)
				{
					BossAction();

					MapObjectAction.EnemyAndPlayerHit(this, 3, null);

					//총맞기
					MapObjectAction.EnemyAndPlayerShotHit(this, null);
				}
				else//쓰러짐
				{
					// Called on every tick while dead, not only on the first.
					BGMPlayer.Instance.Stop();
					MapObjectAction.CharaGravity(this);
					MapObjectAction.CharaUpdataPoint(this);
				}
			}

			private void BossAction()
			{
				switch (pattern)
				{
					case -1:
						Jump(0);
						break;
					case 0:
						Walk();
						break;
					case 1:
						BoundShotTime(0);
						break;
					case 2:
						ShotTime(0);
						break;
					case 3:
						FireTime(0);
						break;
				}
			}

			/// <summary>
			/// Incremented before use from -13, so Y moves -12 through 12, which sums to zero.
			/// After 25 ticks, when jumpTime reaches 12, the boss walks again.
			/// </summary>
			private void Jump(int nextPattern)
			{
				jumpTime++;

				HorizonMove();

				Y += jumpTime;

				if (jumpTime == 12)
				{
					pattern = nextPattern;
				}
			}

			private void Walk()
			{
				HorizonMove();

				// The hop is triggered when the player's OK key goes to StartPress, not by
				// distance. On that tick delay does not advance.
				if (KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
				{
					pattern = -1;

					jumpTime = -13;
				}
				else
				{
					delay++;

					// delay counts walking ticks. On 101, an attack 1, 2 or 3 is chosen with
					// Next(1, 4) and FindPlayer is called.
					if (delay > 100)
					{
						delay = 0;

						pattern = Randomizer.Instance.Next(1, 4);

						MapObjectAction.FindPlayer(this);
					}
				}
			}

			private void BoundShotTime(int nextPattern)
			{
				delay++;

				if (delay == 10)
				{
					BoundShotAdd();
				}
				else if (delay == 20)
				{
					BoundShotAdd();
				}
				else if (delay == 30)
				{
					BoundShotAdd();
				}
				else if (delay == 50)
				{
					delay = 0;
					pattern = nextPattern;
				}
			}

			private void ShotTime(int nextPattern)
			{
				delay++;

				// Each volley has two shots, one level (0) and one climbing 3 px per tick. Volleys
				// come at 10 and 30, and the step ends at 50.
				if (delay == 10)
				{
					ShotAdd(0);
					ShotAdd(-3);
				}
				else if (delay == 30)
				{
					ShotAdd(0);
					ShotAdd(-3);
				}
				else if (delay == 50)
				{
					delay = 0;
					pattern = nextPattern;
				}
			}

			private void FireTime(int nextPattern)
			{
				delay++;

				// Pillars at 10 and 60; the step ends at 110.
				if (delay == 10)
				{
					FireAdd();
				}
				else if (delay == 60)
				{
					FireAdd();
				}
				else if (delay == 110)
				{
					delay = 0;
					pattern = nextPattern;
				}
			}

			/// <summary>
			/// Moves 6 px per tick and turns at 0 and at 400 minus Width. Walk and the hop share
			/// this method.
			/// </summary>
			private void HorizonMove()
			{
				switch (Direction)
				{
					case Direction.Left:
						X -= 6;
						if (X < 0)
						{
							X = 0;
							Direction = Direction.Right;
						}
						break;
					case Direction.Right:
						X += 6;
						if (X > (400d - Width))
						{
							X = (400d - Width);
							Direction = Direction.Left;
						}
						break;
				}
			}

			void FireAdd()
			{
				// Pillars start at Y 360, under the player's X at that tick.
				ShotState ss = new ShotState(1, 2, ShotType.Enemy, Direction, PlayerState.Instance.X, 360);
				ss.Draw = FireDraw;
				ss.Action = FireAct;
				ShotState.List.Add(ss);
			}

			void FireDraw(ShotState shot, DrawingContext dc)
			{
				dc.DrawRectangle(Brushes.OrangeRed, null, shot.BodyRect);
			}

			void FireAct(ShotState shot)
			{

				// A 20 by 100 pillar. Ticks 1..49 rise 2 px each (98 px), 50..89 hold, 90..149
				// sink 2 px each (120 px), and 150 removes it. It damages on every tick of
				// overlap.
				shot.Size = new Size(20, 100);
				shot.Pattern[0]++;
				if (shot.Pattern[0] < 50)
				{
					shot.Y -= 2;
				}
				else if (shot.Pattern[0] < 90)
				{

				}
				else if (shot.Pattern[0] < 150)
				{
					shot.Y += 2;
				}
				else if (shot.Pattern[0] == 150)
				{
					ShotState.List.Remove(shot);
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			void ShotAdd(int my)
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(1, 3, ShotType.Enemy, Direction, X + x, Y + 3);
				// my is the vertical step per tick and stays fixed for the shot's life.
				ss.Pattern[0] = my;
				ss.Draw = ShotDraw;
				ss.Action = ShotAct;
				ShotState.List.Add(ss);
			}

			void ShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot6];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void ShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5.0;
				}
				else
				{
					shot.X += 5.0;
				}

				shot.Y += shot.Pattern[0];

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}

			void BoundShotAdd()
			{
				int x = 0;

				ShotState ss = null;

				if (Direction == Direction.Left)
				{
					x = 0;
				}
				else
				{
					x = 20;
				}

				ss = new ShotState(1, 3, ShotType.Enemy, Direction, X + x, Y + 3);
				// Bounce speed starts at -12 and is incremented first, so the first bounce moves
				// -11 through 12 and ends 12 px lower. After that, the reset to -13 gives -12
				// through 12, which returns to the same height every 26 ticks.
				ss.Pattern[0] = -12;
				ss.Draw = BoundShotDraw;
				ss.Action = BoundShotAct;
				ShotState.List.Add(ss);
			}

			void BoundShotDraw(ShotState shot, DrawingContext dc)
			{
				shot.Renderer.Resource = BitmapResource.Dict[BitmapResourceList.EnemyShot7];
				shot.Renderer.Direction = shot.Direction;
				shot.Renderer.Point = shot.Point;
				shot.Renderer.Render(dc);
			}

			void BoundShotAct(ShotState shot)
			{
				shot.Size = new Size(10, 10);

				if (shot.Direction == Direction.Left)
				{
					shot.X -= 5.0;
				}
				else
				{
					shot.X += 5.0;
				}

				shot.Pattern[0]++;
				if (shot.Pattern[0] < 13)
				{
					shot.Y += shot.Pattern[0];
				}
				else if (shot.Pattern[0] == 13)
				{
					shot.Pattern[0] = -13;
				}

				if (MapObjectAction.HitTestObject(shot, PlayerState.Instance))
				{
					MapObjectAction.PlayerGiveDamage(PlayerState.Instance, shot.Power);
				}
			}
		}
	}
}
