/*
 * Mutable state of one shot: position, size, direction, power and an animation pattern, with
 * drawing and per-frame behaviour plugged in as delegates. Live shots are kept in the shared
 * static List, which the stage select scene clears before a stage starts.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using WitchTravel4.Game.Gui;
using WitchTravel4.Game.Resource;
using System.Windows.Media;

namespace WitchTravel4.Game
{
    sealed class ShotState : IState
    {
        public static readonly List<ShotState> List = new List<ShotState>();

        public Action<ShotState, DrawingContext> Draw;
        public Action<ShotState> Action;

        public readonly int Power;

        public Vector Point;
        public Size Size;
        public Direction Direction;
        
        public ShotType ShotType;

        public readonly BitmapRenderer Renderer = new BitmapRenderer();
        public readonly int[] Pattern;

        public bool IsPowerShot;

        /// <summary>
        /// Point and Size are structs held in fields, so these properties write straight into the
        /// fields rather than into a copy.
        /// </summary>
        public double X
        {
            get { return this.Point.X; }
            set { this.Point.X = value;}
        }
        public double Y
        {
            get { return this.Point.Y; }
            set { this.Point.Y = value; }
        }
        public double Width
        {
            get { return this.Size.Width; }
            set { this.Size.Width = value; }
        }
        public double Height
        {
            get { return this.Size.Height; }
            set { this.Size.Height = value; }
        }
        public Rect BodyRect
        {
            get
            {
                return new Rect((Point)this.Point, this.Size);
            }
        }

        /// <summary>
        /// Size is not set here and starts at 0 by 0, and Pattern starts as patternLength zeros.
        /// </summary>
        public ShotState(int patternLength, int power, ShotType shotType, Direction direction, double x, double y)
        {
            this.ShotType = shotType;
            this.Power = power;
            this.Pattern = new int[patternLength];
            this.Direction = direction;
            this.Point = new Vector(x, y);
        }
    }
}
