// Stand-in for the Silverlight 1.1 runtime, namespaces System.Windows.Media, .Media.Animation and .Shapes:
// the members the pages call. Nothing is drawn. Not the real plug-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };

        public static Color FromRgb(byte r, byte g, byte b) => FromArgb(255, r, g, b);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
    }

    public static class Colors
    {
        public static Color White => Color.FromRgb(255, 255, 255);
        public static Color Black => Color.FromRgb(0, 0, 0);
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class ImageBrush : Brush
    {
        public Uri ImageSource { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class DoubleAnimation : DependencyObject
    {
        public double To { get; set; }
    }

    public class Storyboard : DependencyObject
    {
        public static readonly DependencyProperty TargetNameProperty = new DependencyProperty(typeof(string), null);
        public static readonly DependencyProperty TargetPropertyProperty = new DependencyProperty(typeof(string), null);

        public Storyboard() { Children = new DependencyObjectCollection<DoubleAnimation>(this); }

        public DependencyObjectCollection<DoubleAnimation> Children { get; }

        // No clock: each target's property is set to To at once.
        public void Begin()
        {
            foreach (DoubleAnimation animation in Children)
            {
                object target = FindName((string)animation.GetValue(TargetNameProperty));
                // The target property is looked up here as a plain CLR property name, so a
                // property path such as an attached "(Canvas.Left)" finds no property and throws.
                // The real runtime resolves such property paths.
                target.GetType().GetProperty((string)animation.GetValue(TargetPropertyProperty)).SetValue(target, animation.To);
            }
        }

        internal override IEnumerable<DependencyObject> Items => Children;
    }
}

namespace System.Windows.Shapes
{
    public class Shape : UIElement
    {
        public Brush Fill { get; set; }
    }

    public class Rectangle : Shape
    {
    }

    public class Ellipse : Shape
    {
    }
}
