/*
 * Exposes settable position and size plus a read-only WPF Rect body.
 */
using System.Windows;

namespace WitchTravel4.Game {
    interface IState {
        double X { get; set; }
        double Y { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        Rect BodyRect { get; }
    }
}
