/*
 * Opens the single game window and runs it until it closes. Show scales the scene host, forwards
 * key presses and releases to KeyEventRunner, and starts a dispatcher timer that calls the current
 * scene's MainLoop once per frame. Scene changes go through SceneHost, which keeps the scene as
 * its only visual child.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace WitchTravel4.Game.Gui
{
	/// <summary>
	/// ゲームの唯一のウィンドウを表します。
	/// </summary>
	internal sealed class Display
	{
		/// <summary>
		/// ウィンドウの唯一のインスタンスを取得します。
		/// </summary>
		public static readonly Display Instance = new Display();

		/// <summary>
		/// 表示しているシーンを取得、設定します。設定すると、前のシーンと入れ替えて表示します。
		/// </summary>
		public Scene Scene
		{
			get { return host.Scene; }
			set { host.Scene = value; }
		}


		// シーンを載せる要素
		readonly SceneHost host = new SceneHost();


		Display() { }



		/// <summary>
		/// ウィンドウを開き、閉じられるまでゲームを動かします。
		/// </summary>
		public void Show()
		{
			Application application = new Application();
			// The host size is the program's base size times this factor, so a factor of 0.25
			// gives a host a quarter as wide and a quarter as tall.
			double scale = WindowSizePercentEx.GetNum( ConfigData.Instance.WindowSizePercent );
			host.Width = Program.WindowWidth * scale;
			host.Height = Program.WindowHeight * scale;

			Window window = new Window
			{
				Title = Program.Name,
				Content = host,
				SizeToContent = SizeToContent.WidthAndHeight,
				ResizeMode = ResizeMode.NoResize,
				Background = Brushes.Black,
			};
			window.KeyDown += ( sender, e ) => KeyEventRunner.KeyChange( e.Key, true );
			window.KeyUp += ( sender, e ) => KeyEventRunner.KeyChange( e.Key, false );

			// The timer ticks on the UI thread, so MainLoop runs between input events. At 60 FPS
			// the interval is 1000 / 60 ≈ 16.7 ms. Scene must be set before the first tick.
			DispatcherTimer timer = new DispatcherTimer();
			timer.Interval = TimeSpan.FromMilliseconds( 1000.0 / ConfigData.Instance.FPSCount.GetNum() );
			timer.Tick += ( sender, e ) => Scene.MainLoop();
			timer.Start();

			// Run blocks until the window closes. WPF allows one Application per application
			// domain, so Show works only once.
			application.Run( window );
		}



		/// <summary>
		/// シーンをただ 1 つの子として表示する要素です。
		/// </summary>
		sealed class SceneHost : FrameworkElement
		{
			Scene scene;

			public Scene Scene
			{
				get { return scene; }
				set
				{
					if ( scene != null ) RemoveVisualChild( scene );
					scene = value;
					if ( scene != null ) AddVisualChild( scene );
				}
			}

			protected override int VisualChildrenCount
			{
				get { return scene == null ? 0 : 1; }
			}

			protected override Visual GetVisualChild( int index )
			{
				return scene;
			}
		}
	}
}
