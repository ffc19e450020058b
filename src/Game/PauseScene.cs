/*
 * Pause menu that lists heal items, weapons and exits on the left and a status summary on the
 * right. Menu rows are addressed by index, and that index order must match the switch in
 * PressOkay. Up and down move a cursor with a short repeat delay; OK acts on the selected row and
 * cancel resumes the stage without resetting its state.
 */
using System.Collections.Generic;
using System.Windows.Media;

using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game
{
	sealed class PauseScene : Scene
	{
		/// <summary>
		/// Ticks to wait before the cursor can move again while a key is held.
		/// </summary>
		int menuChangeKeyDelay;
		/// <summary>
		/// 現在選択している項目を取得、
		/// </summary>
		static int nowSelect = 2;
		/// <summary>
		/// ステータス表示部を取得します。
		/// </summary>
		TextContent stateView;
		/// <summary>
		/// メニューを取得します。
		/// </summary>
		TextContent[] menu;

		/// <summary>
		/// PauseScene クラスの新しいインスタンスを初期化します。
		/// </summary>
		public PauseScene()
		{
			AddTop();
			stateView = new TextContent();
			Children.Add( stateView );
			UpdataStateView();

			// Rows are built after the status view so they are added to Children after it.
			menu = CreateMenu();
			for ( int i = 0; i < menu.Length; i++ )
				Children.Add( menu[ i ] );
		}


		/// <summary>
		/// メニューのトップ プレート部を表示します。
		/// </summary>
		void AddTop()
		{
			Children.Add( new TextContent() { Text = "メニュー", Size = 20, Brush = Brushes.Aqua, X = 170, Y = 10 } );
		}
		/// <summary>
		/// プレイヤーの武器の状態を表示します。
		/// </summary>
		void UpdataStateView()
		{
			string text = "";
			PlayerState player = PlayerState.Instance;
			text = "残機　" + player.Life + "\n\n";
			text += "残りHP　" + player.Hp + "\n";
			text += "残りMP　" + player.Mp + "\n\n\n";
			text += "武器　" + player.Weapon.GetString() + "\n\n";
			text += "HP自動回復　";
			if ( player.IsHpAutoHeal )
				text += "ON\n\n";
			else
				text += "OFF\n\n";
			text += "MP自動回復　";
			if ( player.IsMpAutoHeal )
				text += "ON";
			else
				text += "OFF";

			stateView.Text = text;
			stateView.X = 240;
			stateView.Y = 80;
			stateView.Size = 14;
			stateView.Brush = Brushes.Aqua;
		}

		/// <summary>
		/// Row indices: 0–1 heals, 2–8 weapons, 9 resume, 10 leave to stage selection.
		/// </summary>
		TextContent[] CreateMenu()
		{
			List<TextContent> list = new List<TextContent>();
			list.Add( new TextContent() { Text = GetHpHeelItemCountString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 80 } );	// メニュー
			list.Add( new TextContent() { Text = GetMpHeelItemCountString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 100 } );
			list.Add( new TextContent() { Text = PlayerWeapon.NormalShot.GetString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 150 } );
			list.Add( new TextContent() { Text = PlayerWeapon.MagicJet.GetString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 170 } );
			list.Add( new TextContent() { Text = PlayerWeapon.MetalBoomerang.GetString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 190 } );
			list.Add( new TextContent() { Text = PlayerWeapon.SlashKnife.GetString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 210 } );
			list.Add( new TextContent() { Text = PlayerWeapon.PowerShot.GetString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 230 } );
			list.Add( new TextContent() { Text = PlayerWeapon.MagicLift.GetString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 250 } );
			list.Add( new TextContent() { Text = PlayerWeapon.ItemGetter.GetString(), Size = 13, Brush = Brushes.Lime, X = 50, Y = 270 } );
			list.Add( new TextContent() { Text = "ステージ画面に戻る", Size = 13, Brush = Brushes.Lime, X = 50, Y = 320 } );
			list.Add( new TextContent() { Text = "ステージ選択画面に戻る", Size = 13, Brush = Brushes.Lime, X = 50, Y = 360 } );

			list[ nowSelect ].IsCursorVisible = true;

			return list.ToArray();
		}

		string GetHpHeelItemCountString()
		{
			string text = "";
			// One mark per remaining item, e.g. a count of 3 gives three marks.
			for ( int i = 0; i < PlayerState.Instance.HpHealItemCount; i++ )
				text += "●";
			return "HP全開　残り回数　" + text;
		}
		string GetMpHeelItemCountString()
		{
			string text = "";
			for ( int i = 0; i < PlayerState.Instance.MpHealItemCount; i++ )
				text += "●";
			return "MP全開　残り回数　" + text;
		}

		/// <summary>
		/// フレーム ロジックを扱います。
		/// </summary>
		protected override void Tick()
		{
			PressOkay();
			PressCancel();
			PressMenuUpDown();
		}
		void PressOkay()
		{
			if ( KeyEventRunner.Keys[ UseKey.OkayKey ].State == KeyPressState.StartPress )
			{
				switch ( nowSelect )
				{
					case 0: HpAllHeel(); break;
					case 1: MpAllHeel(); break;
					case 2: WeaponChange( PlayerWeapon.NormalShot ); break;
					case 3: WeaponChange( PlayerWeapon.MagicJet ); break;
					case 4: WeaponChange( PlayerWeapon.MetalBoomerang ); break;
					case 5: WeaponChange( PlayerWeapon.SlashKnife ); break;
					case 6: WeaponChange( PlayerWeapon.PowerShot ); break;
					case 7: WeaponChange( PlayerWeapon.MagicLift ); break;
					case 8: WeaponChange( PlayerWeapon.ItemGetter ); break;
					case 9: StageBack(); break;
					case 10: StageEscape(); break;
				}
			}
		}
		void HpAllHeel()
		{
			PlayerState player = PlayerState.Instance;
			// The heal is used only when the player's check allows it; HP is filled to the maximum
			// and both the status text and this row are refreshed.
			if ( player.IsUseCheckHpHealItem )
			{
				player.Hp = PlayerState.Default.MaxHp;
				player.HpHealItemCount -= 1;
				UpdataStateView();
				menu[ 0 ].Text = GetHpHeelItemCountString();
			}
		}
		void MpAllHeel()
		{
			PlayerState player = PlayerState.Instance;
			if ( player.IsUseCheckMpHealItem )
			{
				player.Mp = PlayerState.Default.MaxMp;
				player.MpHealItemCount -= 1;
				UpdataStateView();
				menu[ 1 ].Text = GetMpHeelItemCountString();
			}
		}
		void WeaponChange( PlayerWeapon weapon )
		{
			// The normal shot is always allowed; every other weapon needs its linked stage both
			// cleared and with the secret item taken, e.g. PowerShot needs the burning stage.
			if ( weapon != PlayerWeapon.NormalShot )
			{
				Dictionary<StageList, StageClearInfo> list = StagePlayData.Instance.StageClearState;
				StageList stage = StageList.MaidStage;
				switch ( weapon )
				{
					case PlayerWeapon.ItemGetter: stage = StageList.SantaStage; break;
					case PlayerWeapon.MagicJet: stage = StageList.MaidStage; break;
					case PlayerWeapon.MetalBoomerang: stage = StageList.HorrorStage; break;
					case PlayerWeapon.SlashKnife: stage = StageList.QueenStage; break;
					case PlayerWeapon.PowerShot: stage = StageList.BurningStage; break;
					case PlayerWeapon.MagicLift: stage = StageList.BlizzardStage; break;
				}

				if ( list[ stage ].IsStageClear & list[ stage ].IsGetSecretItem )
				{
					PlayerState.Instance.Weapon = weapon;
				}
			}
			else
				PlayerState.Instance.Weapon = weapon;
			// The status text is refreshed even when the weapon was refused.
			UpdataStateView();
		}
		void StageBack()
		{
			// さっき入ったマップの初期位置番号 0 から始める。
			Display.Instance.Scene = new StageScene( 0, false );
		}
		void StageEscape()
		{
			nowSelect = 2;
			// Leaving forfeits the secret item of the current stage.
			StagePlayData.Instance.StageClearState[ ( StageList )MapData.Instance.StageNum ].IsGetSecretItem = false;
			Display.Instance.Scene = new StageSelectScene( false );
		}
		void PressCancel()
		{
			if ( KeyEventRunner.Keys[ UseKey.CancelKey ].State == KeyPressState.StartPress )
			{
				Display.Instance.Scene = new StageScene( 0, false );
			}
		}
		/// <summary>
		/// メニューの ↑ と ↓ の操作を扱います。
		/// </summary>
		void PressMenuUpDown()
		{
			// A move sets the delay to 3 and the same tick lowers it to 2, so a held key moves the
			// cursor every third tick.
			if ( menuChangeKeyDelay == 0 )
			{
				if ( KeyEventRunner.Keys[ UseKey.DownKey ].IsKeyDown() )
				{
					menuChangeKeyDelay = 3;
					for ( int i = 0; i < menu.Length; i++ )
						menu[ i ].IsCursorVisible = false;
					nowSelect++;
					// Selection wraps: down from the last row goes to row 0, up from row 0 goes to
					// the last row.
					if ( nowSelect >= menu.Length )
						nowSelect = 0;
					menu[ nowSelect ].IsCursorVisible = true;
				}
				if ( KeyEventRunner.Keys[ UseKey.UpKey ].IsKeyDown() )
				{
					// If both keys are down in one tick, the two moves cancel and the cursor stays
					// put.
					menuChangeKeyDelay = 3;
					for ( int i = 0; i < menu.Length; i++ )
						menu[ i ].IsCursorVisible = false;
					nowSelect--;
					if ( nowSelect < 0 )
						nowSelect = menu.Length - 1;
					menu[ nowSelect ].IsCursorVisible = true;
				}
			}
			menuChangeKeyDelay--;
			if ( menuChangeKeyDelay < 0 )
				menuChangeKeyDelay = 0;
		}
	}
}
