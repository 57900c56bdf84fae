using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Browser;
using Xunit;

// The host's state is static: one page at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts a page as its start command does and plays input lines through the host.
    internal static class Pages
    {
        internal const string InkPresenterPage = "InkPresenterSample/Page.xaml";
        internal const string PalettePage = "InkPresentationSample_Palette/Page.xaml";
        internal const string UserControlPage = "InkPresentationSample_UserControl/Page.xaml";

        private static readonly string Root = FindRoot(AppContext.BaseDirectory);

        private static string FindRoot(string folder)
        {
            // Climbs parent folders from the test output. With no project file on the way up, the
            // folder becomes null past the root and Path.Combine throws.
            return File.Exists(Path.Combine(folder, "InkPresentationSamples.csproj")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/')));
        }

        // Everything printed, and each tree printed, in order.
        internal static (string Output, List<string> Trees) Run(string page, params string[] lines)
        {
            StringWriter output = new StringWriter();
            Host.Run(Path.Combine(Root, page), new StringReader(string.Join("\n", lines)), output);
            string text = output.ToString();
            // Splitting drops the "\nPage at" separator, so each piece after the first gets it
            // back. Piece 0 holds whatever came before the first such line.
            List<string> trees = text.Split("\nPage at").Select((tree, i) => i == 0 ? tree : "Page at" + tree).ToList();
            return (text, trees);
        }

        internal static string Click(double x, double y)
        {
            return $"down {x} {y}\nup {x} {y}";
        }

        // A stroke from (x, y) through two points, 10 and 20 to the right.
        internal static string Draw(double x, double y)
        {
            return $"down {x} {y}\nmove {x + 10} {y}\nmove {x + 20} {y}\nup {x + 20} {y}";
        }

        // The lines of the named element and of all it holds.
        internal static List<string> Part(string tree, string name)
        {
            List<string> lines = tree.Split('\n').ToList();
            // An element line reads "Type name ...", so the name is the second word. A name not
            // found gives -1 and the indexer below throws.
            int start = lines.FindIndex(line => line.TrimStart().Split(' ').ElementAtOrDefault(1) == name);
            int depth = Indent(lines[start]);
            // Stops at the first line indented no deeper than the element, which is its next
            // sibling or an outer element.
            return lines.Skip(start).TakeWhile((line, i) => i == 0 || Indent(line) > depth).ToList();
        }

        internal static List<string> Strokes(string tree, string name)
        {
            // Only stroke lines count, so the element's own line and any other children are left
            // out.
            return Part(tree, name).Select(line => line.Trim()).Where(line => line.StartsWith("stroke")).ToList();
        }

        private static int Indent(string line)
        {
            return line.Length - line.TrimStart().Length;
        }
    }
}
