// Stand-in for the Silverlight 1.1 runtime, namespaces System.Windows.Interop, .Browser and .Documents:
// the plug-in's size is set by the browser stand-in (stubs/Browser), and no browser is opened. Not the real plug-in.
using System;
using System.IO;

namespace System.Windows.Interop
{
    public static class BrowserHost
    {
        public static event EventHandler Resize;
        public static double ActualWidth { get; private set; }
        public static double ActualHeight { get; private set; }

        // A page is loaded: no handlers yet, and the plug-in has the page's size.
        internal static void Reset(double width, double height)
        {
            Resize = null;
            ActualWidth = width;
            ActualHeight = height;
        }

        internal static void SetSize(double width, double height)
        {
            ActualWidth = width;
            ActualHeight = height;
            Resize?.Invoke(null, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        internal static TextWriter Output = Console.Out;

        // There is no browser to open: the navigation is printed.
        public static void Navigate(string url, string target)
        {
            // The real HtmlPage.Navigate sends the browser to the URL in the target frame; this
            // stub only prints the request.
            Output.WriteLine("navigate {0} {1}", url, target);
        }
    }
}

namespace System.Windows.Documents
{
    // The pages name this namespace and use none of it.
    internal class Inline
    {
    }
}
