// Stand-in for the Silverlight 1.1 runtime, namespaces System.Windows.Ink and System.Windows.Input:
// the members the pages call. Not the real plug-in.
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Ink
{
    public class Stroke
    {
        public StylusPointCollection StylusPoints { get; } = new StylusPointCollection();
        public DrawingAttributes DrawingAttributes { get; } = new DrawingAttributes();
    }

    public class StrokeCollection : Collection<Stroke>
    {
    }

    public class DrawingAttributes
    {
        public Color Color { get; set; }
        public Color OutlineColor { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseEventArgs : EventArgs
    {
        private readonly Point _position;

        internal MouseEventArgs(Point position) { _position = position; }

        // The mouse position relative to the element.
        public StylusPointCollection GetStylusPoints(UIElement relativeTo)
        {
            Point origin = relativeTo.Origin();
            // The collection always holds one point, the current position, whereas the plug-in can
            // return several points gathered since the last mouse event.
            return new StylusPointCollection { new StylusPoint(_position.X - origin.X, _position.Y - origin.Y) };
        }
    }

    public struct StylusPoint
    {
        internal StylusPoint(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }

    public class StylusPointCollection : Collection<StylusPoint>
    {
        public void AddStylusPoints(StylusPointCollection points)
        {
            foreach (StylusPoint point in points) Add(point);
        }
    }

    public class Cursor
    {
    }

    public static class Cursors
    {
        public static Cursor Hand { get; } = new Cursor();
    }
}
