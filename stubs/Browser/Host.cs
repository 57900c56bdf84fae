// Stand-in for the browser with the Silverlight plug-in: loads a page from its Page.xaml, plays input lines
// (down X Y, move X Y, up X Y, resize W H, print) and prints the element tree. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;

namespace Browser
{
    public static class Host
    {
        private static UIElement _page;
        private static string _folder;
        private static TextWriter _output;
        // The element under the pointer and its parents.
        private static List<UIElement> _over;

        public static void Run(string xamlPath, TextReader input, TextWriter output)
        {
            Load(xamlPath, output);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Play(line);
            }
            Print(_page, 0);
        }

        // Creates the root as its x:Class type (Ns.Page;assembly=ClientBin/Name.dll), fills it and raises Loaded.
        private static void Load(string xamlPath, TextWriter output)
        {
            _output = HtmlPage.Output = output;
            _folder = Path.GetDirectoryName(Path.GetFullPath(xamlPath));
            XElement element = XElement.Load(xamlPath);
            string[] pageClass = element.Attributes().First(a => a.Name.LocalName == "Class").Value.Split(";assembly=");
            Type type = Assembly.Load(Path.GetFileNameWithoutExtension(pageClass[1])).GetType(pageClass[0], true);
            _page = (UIElement)XamlReader.Fill((DependencyObject)Activator.CreateInstance(type), element, null);
            UIElement.Captured = null;
            _over = new List<UIElement>();
            BrowserHost.Reset(_page.Width, _page.Height);
            _page.RaiseLoaded();
            Print(_page, 0);
        }

        private static void Play(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 1 && words[0] == "print")
            {
                Print(_page, 0);
                return;
            }
            if (words.Length == 3 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                && double.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
            {
                switch (words[0])
                {
                    case "down":
                    case "move":
                    case "up":
                        Mouse(words[0], new Point(x, y));
                        return;
                    case "resize":
                        BrowserHost.SetSize(x, y);
                        return;
                }
            }
            _output.WriteLine("error: not an input line: {0}", line);
        }

        // To the element that captured the mouse, else the topmost one under the point; then to each of its parents.
        private static void Mouse(string kind, Point point)
        {
            List<UIElement> over = Chain(HitTest(_page, point));
            // Elements the pointer has left get MouseLeave, but no element ever gets MouseEnter,
            // which the plug-in raises on the elements the pointer enters.
            foreach (UIElement left in _over.Except(over))
            {
                left.RaiseMouseLeave();
            }
            _over = over;
            MouseEventArgs args = new MouseEventArgs(point);
            foreach (UIElement element in UIElement.Captured == null ? over : Chain(UIElement.Captured))
            {
                element.RaiseMouse(kind, args);
            }
        }

        private static List<UIElement> Chain(UIElement element)
        {
            List<UIElement> chain = new List<UIElement>();
            for (; element != null; element = element.Parent as UIElement)
            {
                chain.Add(element);
            }
            return chain;
        }

        // Children before their parent, the last added first; one not hit-test visible is skipped with its children.
        private static UIElement HitTest(UIElement element, Point point)
        {
            if (!element.IsHitTestVisible) return null;
            foreach (UIElement child in Children(element).Reverse())
            {
                UIElement hit = HitTest(child, point);
                if (hit != null) return hit;
            }
            Point origin = element.Origin();
            // The hit area is the whole Width by Height box at Origin(), so a Canvas with no
            // Background is hit across its empty area and a Shape is hit outside its outline,
            // whereas the plug-in hits only what is drawn.
            bool inside = point.X >= origin.X && point.X < origin.X + element.Width && point.Y >= origin.Y && point.Y < origin.Y + element.Height;
            return inside ? element : null;
        }

        private static IEnumerable<UIElement> Children(UIElement element)
        {
            return element.Items.OfType<UIElement>();
        }

        // One line an element, indented by depth, and one a stroke.
        private static void Print(UIElement element, int depth)
        {
            string indent = new string(' ', depth * 2);
            StringBuilder line = new StringBuilder(indent).Append(element.GetType().Name);
            if (element.Name != null) line.Append(' ').Append(element.Name);
            line.AppendFormat(" at {0},{1} size {2}x{3}", Number((double)element.GetValue(Canvas.LeftProperty)),
                Number((double)element.GetValue(Canvas.TopProperty)), Number(element.Width), Number(element.Height));
            if (element.Opacity != 1) line.Append(" opacity ").Append(Number(element.Opacity));
            if (!element.IsHitTestVisible) line.Append(" not hit-test visible");
            if (element is Canvas canvas && canvas.Background != null) line.Append(" background ").Append(Describe(canvas.Background));
            if (element is Shape shape && shape.Fill != null) line.Append(" fill ").Append(Describe(shape.Fill));
            if (element is Image image) line.Append(" source ").Append(Describe(image.Source));
            if (element is TextBlock text) line.Append(" text ").Append(text.Text);
            _output.WriteLine(line);
            foreach (Stroke stroke in (element as InkPresenter)?.Strokes ?? new StrokeCollection())
            {
                DrawingAttributes attributes = stroke.DrawingAttributes;
                _output.WriteLine("{0}  stroke {1} outline {2} size {3}x{4} points{5}", indent, attributes.Color, attributes.OutlineColor,
                    Number(attributes.Width), Number(attributes.Height), string.Concat(stroke.StylusPoints.Select(p => " " + Number(p.X) + "," + Number(p.Y))));
            }
            foreach (UIElement child in Children(element))
            {
                Print(child, depth + 1);
            }
        }

        private static string Describe(Brush brush)
        {
            return brush is SolidColorBrush solid ? solid.Color.ToString() : Describe(((ImageBrush)brush).ImageSource);
        }

        // An image's Uri, with (missing) when no file stands at that path beside the page's XAML.
        private static string Describe(Uri uri)
        {
            return File.Exists(Path.Combine(_folder, uri.OriginalString)) ? uri.OriginalString : uri.OriginalString + " (missing)";
        }

        private static string Number(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
