/*
 * Runs one stage: the map view clips a chip layer and an object layer that scroll together with
 * the player's view point, while HP and MP bars are drawn into the scene itself. Each tick redraws
 * the visible objects, scrolls, then either updates them or plays the clear sequence, and finally
 * redraws the bars only if HP or MP changed. The player, enemy, item, trap, shot and blood states
 * are shared static lists, so a scene built without resetting them resumes where the last one left
 * off.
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
	/// ステージのゲーム画面を表現します。
	/// </summary>
	sealed class StageScene : Scene
	{
		/// <summary>
		/// プレイヤーが現在持っている
		/// HP の数を取得、設定します。
		/// </summary>
		int nowHp;
		/// <summary>
		/// プレイヤーが現在持っている
		/// MP の数を取得、設定します。
		/// </summary>
		int nowMp;

		/// <summary>
		/// マップビューを取得します。
		/// </summary>
		readonly Content mapView;
		/// <summary>
		/// マップオブジェクトビューを取得します。
		/// </summary>
		readonly Content mapObjectView;
		/// <summary>
		/// マップチップビューを取得します。
		/// </summary>
		readonly Content mapChipPanel;

		/// <summary>
		/// HP バーのレンダーを取得します。
		/// </summary>
		readonly BitmapRenderer[] hpBar = new BitmapRenderer[ PlayerState.Default.MaxHp ];
		/// <summary>
		/// MP バーのレンダーを取得します。
		/// </summary>
		readonly BitmapRenderer mpBar = new BitmapRenderer();

		/// <summary>
		/// 共通レンダラーを取得します。
		/// </summary>
		readonly BitmapRenderer bitmapRender = new BitmapRenderer();
		/// <summary>
		/// クリア後の経過時間を取得、設定します。
		/// </summary>
		int clearWait;


		/// <summary>
		/// StageScene クラスの新しいインスタンスを初期化します。
		/// </summary>
		public StageScene( int startPointNum, bool isPlayerStateReset = true )
		{
			// mapView must exist before the two panel creators run, because both add themselves to
			// its children; the chip panel is added first so objects are layered above the tiles.
			BGMPlayer.Instance.Play( MapData.Instance.BGMNum );
			mapView       = CreateMapView();
			mapChipPanel  = CreateMapChipPanel();
			mapObjectView = CreateMapObjectPanel();

			// プレイヤー等を初期化します。
			if ( isPlayerStateReset )
			{
				// Skipped when isPlayerStateReset is false, which is how the pause menu resumes a
				// stage with the player, enemies, items and traps left as they were.
				PlayerState.Instance.InitStageStart( startPointNum );
				EnemyState.InitList();
				ItemState.InitList();
				TrapState.InitList();
			}
			foreach ( Blood blood in Blood.Array )
				blood.Reset();

			// Tiles and objects must be drawn and scrolled before the first frame, and the bars
			// must exist before DrawStateView renders them.
			DrawMapChipPanel();
			DrawMapObjectPanel();
			MapScroll();
			InitStateView();
			DrawStateView();
			GC.Collect();
		}



		/// <summary>
		/// マップビューを作成します。
		/// </summary>
		/// <returns></returns>
		Content CreateMapView()
		{
			Content view = new Content();
			// Everything in the map is cut to a 400×360 area whose top-left sits at (20,10) in the
			// scene.
			view.Clip = new RectangleGeometry( new Rect( 0, 0, 400, 360 ) );
			view.X = 20;
			view.Y = 10;
			Children.Add( view );
			return view;
		}
		/// <summary>
		/// マップオブジェクトビューを作成します。
		/// </summary>
		Content CreateMapObjectPanel()
		{
			Content view = new Content();
			mapView.Children.Add( view );
			return view;
		}
		/// <summary>
		/// マップチップビューを作成します。
		/// </summary>
		/// <returns></returns>
		Content CreateMapChipPanel()
		{
			Content panel = new Content();
			mapView.Children.Add( panel );
			return panel;
		}
		void InitStateView()
		{
			InitHpBar();
		}
		/// <summary>
		/// HP バーを初期化します。
		/// </summary>
		void InitHpBar()
		{
			for ( int i = 0; i < PlayerState.Default.MaxHp; i++ )
				hpBar[ i ] = new BitmapRenderer();
		}
		/// <summary>
		/// プレイヤーのステータスを描画します。
		/// </summary>
		void DrawStateView()
		{
			// もし描画の必要があったら
			PlayerState player = PlayerState.Instance;
			// Both fields start at 0, so the first call draws unless HP and MP are both 0;
			// afterwards the scene's own drawing is replaced only when a value differs.
			if ( nowHp != player.Hp | nowMp != player.Mp )
			{
				nowHp = player.Hp;
				nowMp = player.Mp;
				using ( DrawingContext dc = RenderOpen() )
				{
					DrawHpBar( dc );
					DrawMpBar( dc );
				}
			}
		}
		/// <summary>
		/// HP バーを描画します。
		/// </summary>
		void DrawHpBar( DrawingContext dc )
		{
			int hp = PlayerState.Instance.Hp;
			int hpFrame = 0;
			// Frame 2 below 8 HP, frame 1 when damaged but at least 8, frame 0 at full HP.
			if ( hp < 8 ) hpFrame = 2;
			else if ( hp < PlayerState.Default.MaxHp ) hpFrame = 1;
			else hpFrame = 0;

			for ( int i = 0; i < PlayerState.Default.MaxHp; i++ )
			{
				BitmapRenderer bar = hpBar[ i ];
				// Only the first hp segments are drawn; each sits 5 px above the previous one,
				// e.g. segment 0 at y=200 and segment 3 at y=185.
				if ( hp > i )
				{
					bar.Resource = BitmapResource.Dict[ BitmapResourceList.Life ];
					bar.Point = new Vector( 4, 200 - i * 5 );
					bar.FrameY = hpFrame;

					bar.Render( dc );
				}
			}
		}
		/// <summary>
		/// MP バーを描画します。
		/// </summary>
		void DrawMpBar( DrawingContext dc )
		{
			int mp = PlayerState.Instance.Mp;
			Brush brush = null;
			if ( mp < 30 ) brush = Brushes.Red;
			else if ( mp < 70 ) brush = Brushes.Yellow;
			else brush = Brushes.Lime;
			// The bar's width in pixels equals MP, e.g. MP 50 gives a 50 px yellow bar at
			// (20,378); below 30 it is red, from 70 up lime.
			dc.DrawRectangle( brush, null, new Rect( 20, 378, mp, 15 ) );
		}
		/// <summary>
		/// マップオブジェクトを描画します。
		/// </summary>
		void DrawMapObjectPanel()
		{
			// Drawing order is blood, items, traps, enemies, shots, then the player, so later ones
			// appear on top; everything except the player is skipped unless it intersects the
			// player's view rectangle.
			using ( DrawingContext dc = mapObjectView.RenderOpen() )
			{
				PlayerState player = PlayerState.Instance;

				// アイテムを描画します。
				foreach ( Blood blood in Blood.Array )
					if ( player.GetViewRect().IntersectsWith( blood.BodyRect ) )
						blood.Draw( dc );
				foreach ( ItemState item in ItemState.List )
					if ( player.GetViewRect().IntersectsWith( item.BodyRect ) )
						item.Draw( dc );
				foreach ( TrapState trap in TrapState.List )
					if ( player.GetViewRect().IntersectsWith( trap.BodyRect ) )
						trap.Draw( dc );

				// 敵を描画します。
				foreach ( EnemyState enemy in EnemyState.List )
					if ( player.GetViewRect().IntersectsWith( enemy.BodyRect ) )
						enemy.Draw( dc );

				// 攻撃を描画します。
				ShotState.List.ForEach( obj =>
				{
					if ( player.GetViewRect().IntersectsWith( obj.BodyRect ) )
						obj.Draw( obj, dc );
				} );

				// プレイヤーを描画します。
				player.Draw( dc );
			}

			// Returns the shared renderer to neutral settings so no resource or frame carries over
			// into later use.
			ResetBitmapRenderer();
		}
		void ResetBitmapRenderer()
		{
			BitmapRenderer renderer = bitmapRender;
			renderer.Direction = Direction.Left;
			renderer.FrameX = 0;
			renderer.FrameY = 0;
			renderer.IsUseMask = false;
			renderer.Point = new Vector();
			renderer.Resource = null;
		}
		/// <summary>
		/// マップチップを描画します。
		/// </summary>
		void DrawMapChipPanel()
		{
			// マップの描画
			MapData map = MapData.Instance;
			MapMassState[,] backView = map.BackView;
			BitmapContent[,] array = CreateMapChipArray2D();

			DrawingGroup group = new DrawingGroup();
			using ( DrawingContext dc = mapChipPanel.RenderOpen() )
			{
				dc.DrawDrawing( group );
			}

			for ( int x = 0; x < backView.GetLength( 0 ); x++ )
				for ( int y = 0; y < backView.GetLength( 1 ); y++ )
				{
					GeometryDrawing gd = new GeometryDrawing();
					// Each cell's FrameX and FrameY pick a pre-cut chip from the array built
					// below.
					gd.Brush = new VisualBrush( array[ backView[ x, y ].FrameX, backView[ x, y ].FrameY ] );
					// Tiles are 20×12, so cell (3,2) covers x 60–80, y 24–36.
					gd.Geometry = new RectangleGeometry( new Rect( x * 20, y * 12, 20, 12 ) );
					group.Children.Add( gd );
				}
			foreach ( DoorProperty door in map.Door )
			{
				BitmapContent content = new BitmapContent();
				GeometryDrawing drawing = new GeometryDrawing();
				drawing.Brush = new VisualBrush( content );
				// Doors are layered over the tiles, using the door's own rectangle and point.
				drawing.Geometry = new RectangleGeometry( door.Rect );
				content.Resource = BitmapResource.Dict[ BitmapResourceList.Door ];
				content.Offset = door.Point;
				content.StartRender();
				group.Children.Add( drawing );
			}
		}
		/// <summary>
		/// マップチップを切り出し、画像の配列にして返します。
		/// </summary>
		/// <returns></returns>
		BitmapContent[,] CreateMapChipArray2D()
		{
			MapData map = MapData.Instance;
			BitmapContent[,] array = new BitmapContent[ map.MapTileFrameCountX, map.MapTileFrameCountY ];

			for ( int x = 0; x < array.GetLength( 0 ); x++ )
				for ( int y = 0; y < array.GetLength( 1 ); y++ )
				{
					BitmapContent content = new BitmapContent();
					// The tile sheet is picked by offsetting from MapChip0 by the stage number,
					// e.g. stage 2 uses MapChip0 + 2.
					content.Resource = BitmapResource.Dict[ ( BitmapResourceList )( ( int )BitmapResourceList.MapChip0 + map.StageNum ) ];
					content.Direction = Direction.Right;
					content.FrameX = x;
					content.FrameY = y;
					content.StartRender();
					array[ x, y ] = content;
				}
			return array;
		}
		/// <summary>
		/// 画面を平行移動します。
		/// </summary>
		void MapScroll()
		{
			Point point = PlayerState.Instance.GetViewPoint();
			// Panels move by the negative view point, so a view point of (100,40) places the
			// panels at (-100,-40) and that map spot at the clip's corner.
			mapChipPanel.X = -point.X;
			mapChipPanel.Y = -point.Y;
			mapObjectView.X = -point.X;
			mapObjectView.Y = -point.Y;
		}

		protected override void Tick()
		{
			// 背景関係
			DrawMapObjectPanel();
			MapScroll();

			// オブジェクトの更新とクリアチェック
			if ( !IsClearCheck() ) ActionPart();
			else
			{
				// During the clear sequence the boss sinks 2 px per tick and shakes on a four-tick
				// cycle of +1, −1, −1, +1 px, which nets to no horizontal drift.
				EnemyState.List.ForEach( i =>
				{
					if ( i.ID == EnemyList.BossCokarnBussas )
					{
						i.Y += 2;
						i.MoveX++;
						switch ( i.MoveX )
						{
							case 1: i.X += 1; break;
							case 2: i.X -= 1; break;
							case 3: i.X -= 1; break;
							case 4: i.X += 1; i.MoveX = 0; break;
						}
					}
				} );

				// Tick 1 of the sequence starts the clear music and tick 50 leaves the stage,
				// going to the ending after the last stage.
				clearWait++;
				if ( clearWait == 1 )
					BGMPlayer.Instance.Play( BGMList.StageClear );
				else if ( clearWait == 50 )
				{
					if ( MapData.Instance.StageNum != ( int )StageList.LastStage4 )
					{
						Display.Instance.Scene = new StageClearScene();
					}
					else
					{
						Display.Instance.Scene = new EndingBeforeScene();
					}
				}
			}


			DrawStateView();
		}

		void ActionPart()
		{
			PlayerState player = PlayerState.Instance;
			if ( player.IsLive )
			{
				// Enemies and shots are iterated over a copy so the loop can remove from the live
				// list; traps use the live list directly.
				ItemState.List.ToList().ForEach( obj =>
				{
					if ( player.GetViewRect().IntersectsWith( obj.BodyRect ) )
						obj.Action();
				} );

				TrapState.List.ForEach( obj =>
				{
					if ( player.GetViewRect().IntersectsWith( obj.BodyRect ) )
						obj.Action();
				} );

				EnemyState.List.ToList().ForEach( obj =>
				{
					if ( player.GetViewRect().IntersectsWith( obj.BodyRect ) )
					{
						obj.Action();
						// Both flags are always evaluated; an enemy is removed only if it is dead
						// and marked for deletion on defeat.
						if ( obj.IsDefeatDelete & obj.IsDead )
							EnemyState.List.Remove( obj );
					}
				} );
				ShotState.List.ToList().ForEach( obj =>
				{
					// Shots that leave the player's view are dropped from the list instead of
					// being updated.
					if ( player.GetViewRect().IntersectsWith( obj.BodyRect ) )
						obj.Action( obj );
					else
						ShotState.List.Remove( obj );
				} );
				player.Action();
			}
			else player.DeadAction();
		}
		bool IsClearCheck()
		{
			// TrueForAll is true for an empty list, so a boss area with no enemies counts as
			// cleared at once.
			if ( MapData.Instance.IsBossArea )
				return EnemyState.List.TrueForAll( i => i.IsDead );
			return false;
		}
	}
}
