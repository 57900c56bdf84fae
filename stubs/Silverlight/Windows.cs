// Stand-in for the Silverlight 1.1 runtime, namespace System.Windows: the members the pages call,
// and what the XAML reader and the browser stand-in (stubs/Browser) need. Not the real plug-in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace System.Windows
{
    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class DependencyProperty
    {
        internal DependencyProperty(Type type, object defaultValue)
        {
            Type = type;
            DefaultValue = defaultValue;
        }

        internal Type Type { get; }
        internal object DefaultValue { get; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();
        internal string Name;
        internal DependencyObject Parent;

        public void SetValue(DependencyProperty property, object value)
        {
            _values[property] = value;
        }

        public object GetValue(DependencyProperty property)
        {
            return _values.TryGetValue(property, out object value) ? value : property.DefaultValue;
        }

        // Searches the whole tree this object is in, resources included.
        public object FindName(string name)
        {
            DependencyObject root = this;
            while (root.Parent != null) root = root.Parent;
            return root.Find(name);
        }

        private DependencyObject Find(string name)
        {
            if (Name == name) return this;
            foreach (DependencyObject item in Items)
            {
                DependencyObject found = item.Find(name);
                if (found != null) return found;
            }
            return null;
        }

        // What this object holds: children, content, resources.
        internal virtual IEnumerable<DependencyObject> Items => Array.Empty<DependencyObject>();
    }

    // A collection whose items get its owner as their parent.
    public class DependencyObjectCollection<T> : Collection<T> where T : DependencyObject
    {
        private readonly DependencyObject _owner;

        internal DependencyObjectCollection(DependencyObject owner) { _owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            // An item that already has a parent is simply taken over, whereas the plug-in throws
            // when an element is added while it is still another element's child.
            item.Parent = _owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this) item.Parent = null;
            base.ClearItems();
        }
    }

    public class UIElement : DependencyObject
    {
        // The element that captured the mouse, if any.
        internal static UIElement Captured;

        public double Width { get; set; }
        public double Height { get; set; }
        public double Opacity { get; set; } = 1;
        public bool IsHitTestVisible { get; set; } = true;
        public Cursor Cursor { get; set; }

        public event EventHandler Loaded;
        public event MouseEventHandler MouseLeftButtonDown;
        public event MouseEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;
        public event EventHandler MouseLeave;

        public void CaptureMouse()
        {
            Captured = this;
        }

        public void ReleaseMouseCapture()
        {
            if (Captured == this) Captured = null;
        }

        internal void RaiseLoaded() => Loaded?.Invoke(this, EventArgs.Empty);

        internal void RaiseMouseLeave() => MouseLeave?.Invoke(this, EventArgs.Empty);

        // kind: down, move or up, for the left button.
        internal void RaiseMouse(string kind, MouseEventArgs e)
        {
            MouseEventHandler handler = kind == "down" ? MouseLeftButtonDown : kind == "up" ? MouseLeftButtonUp : MouseMove;
            handler?.Invoke(this, e);
        }

        // Position on the page: the sum of its own and its parents' Canvas.Left and Canvas.Top.
        internal Point Origin()
        {
            // Only Canvas.Left and Canvas.Top are summed and no RenderTransform is applied,
            // whereas in the plug-in such a transform also moves the element.
            Point origin = new Point();
            for (DependencyObject item = this; item != null; item = item.Parent)
            {
                origin.X += (double)item.GetValue(Canvas.LeftProperty);
                origin.Y += (double)item.GetValue(Canvas.TopProperty);
            }
            return origin;
        }
    }
}
