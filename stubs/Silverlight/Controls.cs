// Stand-in for the Silverlight 1.1 runtime, namespace System.Windows.Controls: the members the pages call. Not the real plug-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Ink;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Canvas : UIElement
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(typeof(double), 0.0);
        public static readonly DependencyProperty TopProperty = new DependencyProperty(typeof(double), 0.0);

        public Canvas()
        {
            Children = new DependencyObjectCollection<UIElement>(this);
            Resources = new DependencyObjectCollection<DependencyObject>(this);
        }

        public DependencyObjectCollection<UIElement> Children { get; }
        public DependencyObjectCollection<DependencyObject> Resources { get; }
        public Brush Background { get; set; }

        internal override IEnumerable<DependencyObject> Items => Resources.Concat(Children);
    }

    public class Control : UIElement
    {
        private UIElement _content;

        // Builds the tree of the XAML, makes its root this control's content and returns it.
        protected UIElement InitializeFromXaml(string xaml)
        {
            _content = (UIElement)XamlReader.Load(xaml);
            _content.Parent = this;
            return _content;
        }

        internal override IEnumerable<DependencyObject> Items => _content == null ? Array.Empty<DependencyObject>() : new[] { _content };
    }

    public class InkPresenter : Canvas
    {
        public StrokeCollection Strokes { get; } = new StrokeCollection();
    }

    public class TextBlock : UIElement
    {
        public string Text { get; set; }
    }

    public class Image : UIElement
    {
        public Uri Source { get; set; }
    }
}
