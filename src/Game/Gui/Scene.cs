/*
 * Base for each screen: it sets up nearest-neighbor rendering scaled by the configured window
 * size. MainLoop runs one frame in order: key states first, then rendering of every child, then
 * the subclass Tick.
 */
using System.Windows.Media;

namespace WitchTravel4.Game.Gui
{
    abstract class Scene : DrawingVisual
    {
        protected Scene()
        {
            double scale = WindowSizePercentEx.GetNum(ConfigData.Instance.WindowSizePercent);

            this.VisualEdgeMode = EdgeMode.Aliased;
            this.VisualBitmapScalingMode = BitmapScalingMode.NearestNeighbor;
            // The scene is cached as a bitmap at render scale 1, and the ScaleTransform below
            // enlarges it uniformly by the configured factor.
            this.VisualCacheMode = new BitmapCache(1);
            this.Transform = new ScaleTransform(scale, scale);
        }

        protected abstract void Tick();

        /// <summary>
        /// 描画処理を開始します
        /// </summary>
        public void MainLoop()
        {
            // Key states are refreshed before Tick, so Tick sees this frame's presses.
            foreach (var e in KeyEventRunner.Keys.Values) e.StartCheck();
                
            // Each child is cast to Content, so any other kind of visual in Children throws
            // InvalidCastException here.
            foreach (Content children in this.Children)
            {
                children.StartRender();
            }
            
            this.Tick();

        }
        
        public Display Root
        {
            get
            {
                return Display.Instance;
            }
        }
    }
}
