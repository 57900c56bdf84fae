/*
 * Plays pointer, print and resize lines through the host for the Palette and UserControl pages and
 * checks the printed trees for drawing, undo, redo, clear, the background button, saving into the
 * list, resizing and the Palette page's colour set. The tests read trees by index: Trees[0] is
 * printed before any input, each "print" line adds the next tree, and one more is printed after
 * the last line. Part and Strokes pick an element and its contents out of a tree.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.Pages;

namespace Tests
{
    // The Palette and UserControl pages share their view's layout: the editor's ink at page (20, 50), the saved drawings' list at (20, 300).
    public class EditorPageTests
    {
        /// <summary>
        /// Each button is pressed and released at one page point, and all five sit in one row at y
        /// 270.
        /// </summary>
        private const string Undo = "down 50 270\nup 50 270";
        private const string Redo = "down 120 270\nup 120 270";
        private const string Clear = "down 190 270\nup 190 270";
        private const string ChangeBackground = "down 275 270\nup 275 270";
        private const string Save = "down 360 270\nup 360 270";
        /// <summary>
        /// These are the strokes that Draw(100, 100), Draw(100, 150) and Draw(100, 200) leave. The
        /// down point is not kept, so only the two move points at x 110 and 120 remain, less the
        /// ink's origin (20, 50): for A, 110 - 20 = 90 and 100 - 50 = 50.
        /// </summary>
        private const string A = "stroke #FFFFFFFF outline #FF000000 size 2x2 points 90,50 100,50";
        private const string B = "stroke #FFFFFFFF outline #FF000000 size 2x2 points 90,100 100,100";
        private const string C = "stroke #FFFFFFFF outline #FF000000 size 2x2 points 90,150 100,150";

        [Theory]
        [InlineData(PalettePage)]
        [InlineData(UserControlPage)]
        public void DrawingMakesAWhiteStrokeThroughItsPointsUntilThePointerLeavesTheEditor(string page)
        {
            // The first stroke keeps only its move points, (110, 100) and (120, 105) less (20,
            // 50). The second stroke ends at the move to (400, 150), which is 380 across the
            // 300-wide editor, so the later move back to (130, 200) adds nothing.
            var run = Run(page, "down 100 100", "move 110 100", "move 120 105", "up 120 105",
                "down 100 200", "move 110 200", "move 400 150", "move 130 200", "up 130 200");

            Assert.Equal(new[] {
                "stroke #FFFFFFFF outline #FF000000 size 2x2 points 90,50 100,55",
                "stroke #FFFFFFFF outline #FF000000 size 2x2 points 90,150" }, Strokes(run.Trees.Last(), "cvEditor"));
        }

        [Theory]
        [InlineData(PalettePage)]
        [InlineData(UserControlPage)]
        public void UndoRedoAndClearWorkOnTheEditor(string page)
        {
            // Undo and Redo on an empty editor change nothing. Trees[1] follows undoing B. Of the
            // two redos, the second finds nothing, so Trees[2] holds A and B once each. Drawing C
            // leaves nothing for redo to bring back, which gives Trees[3]. Clear does the same, so
            // the final tree, Trees[4], has no strokes.
            var run = Run(page, Undo, Redo, Draw(100, 100), Draw(100, 150), Undo, "print", Redo, Redo, "print",
                Undo, Draw(100, 200), Redo, "print", Undo, Clear, Redo);

            Assert.Equal(new[] { A }, Strokes(run.Trees[1], "cvEditor"));
            Assert.Equal(new[] { A, B }, Strokes(run.Trees[2], "cvEditor"));
            Assert.Equal(new[] { A, C }, Strokes(run.Trees[3], "cvEditor"));
            Assert.Empty(Strokes(run.Trees[4], "cvEditor"));
        }

        [Theory]
        [InlineData(PalettePage)]
        [InlineData(UserControlPage)]
        public void ChangeBackgroundPicksOneOfTheFivePictures(string page)
        {
            // Twenty click-and-print pairs give Trees[1] to Trees[20]. The first and final trees
            // are checked too, so the editor's ink has one of the pictures from the start.
            var run = Run(page, Enumerable.Repeat(ChangeBackground + "\nprint", 20).ToArray());

            var backgrounds = run.Trees.Select(tree => Regex.Match(Part(tree, "ink")[0], "background (.*)$").Groups[1].Value).ToList();
            Assert.All(backgrounds, background => Assert.Matches("^BackImage/bg_ink0[1-5].jpg$", background));
            // At least two different pictures across the trees show that the button changes the
            // picture rather than keeping one.
            Assert.True(backgrounds.Distinct().Count() > 1);
        }

        [Theory]
        [InlineData(PalettePage)]
        [InlineData(UserControlPage)]
        public void SaveMovesTheDrawingToTheListNewestFirstThreeARowAndTakesNoMoreInk(string page)
        {
            // Draw(100, 400) lands inside the list, 100 below its top. The three later saves take
            // an editor with no strokes, and each still adds a drawing.
            var run = Run(page, Draw(100, 100), Save, "print", Draw(100, 400), Save, Save, Save);

            // After the first save, the editor holds one new UCInk at its origin. Its ink is the
            // part's last line, so that ink has no strokes, while A has moved to the list.
            var editor = Part(run.Trees[1], "cvEditor");
            Assert.Matches("InkPresenter ink at 0,0 size 300x200 background BackImage/bg_ink0[1-5].jpg$", editor.Last());
            Assert.Equal(new[] { "UCInk at 0,0 size 300x200" }, editor.Where(line => line.Contains("UCInk")).Select(line => line.Trim()));
            Assert.Equal(new[] { A }, Strokes(run.Trees[1], "cvInkList"));
            var list = Part(run.Trees.Last(), "cvInkList").Select(line => line.Trim()).ToList();
            // The four saves are laid out 310 apart across (300 wide plus 10), three to a row, and
            // then 210 down for the fourth. A, the oldest drawing, is the list's last line and so
            // sits under the fourth entry, which puts the newest first.
            Assert.Equal(new[] { "UCInk at 0,0 size 300x200", "UCInk at 310,0 size 300x200", "UCInk at 620,0 size 300x200",
                "UCInk at 0,210 size 300x200" }, list.Where(line => line.StartsWith("UCInk")));
            Assert.Equal(A, list.Last());
            // The list holds only A, because the stroke drawn over it at (100, 400) was not taken.
            Assert.Single(list, line => line.StartsWith("stroke"));
        }

        [Theory]
        [InlineData(PalettePage)]
        [InlineData(UserControlPage)]
        public void ResizeGivesThePageTheNewSize(string page)
        {
            var run = Run(page, "resize 1000 800");

            Assert.StartsWith("Page at 0,0 size 1000x800", run.Trees.Last());
        }

        // The Palette page's palette: the current-colour button at (405, 50), the first colour dot at (455, 60).
        [Fact]
        public void ThePaletteTogglesItsDotsAndADotSetsTheColourOfTheNextStrokes()
        {
            // These click points fall 15 inside the button at (405, 50) and 10 inside the first
            // dot at (455, 60).
            string button = Click(420, 65), firstDot = Click(465, 70);
            // Trees[1], after one button click, shows the colour set, and Trees[2], after the
            // second click, hides it. Trees[3] shows that a dot clicked while hidden leaves the
            // colour white. In Trees[4], a dot picked while the set is shown sets the button's
            // fill and hides the set again.
            var run = Run(PalettePage, button, "print", button, "print", firstDot, "print", button, firstDot, "print",
                Draw(100, 100), "print", Save, Draw(100, 100));

            Assert.Equal("Canvas _cvColorSet at 40,0 size 465x40", Part(run.Trees[1], "_cvColorSet")[0].Trim());
            Assert.Equal("Canvas _cvColorSet at 40,0 size 465x40 opacity 0 not hit-test visible", Part(run.Trees[2], "_cvColorSet")[0].Trim());
            Assert.Equal("Rectangle _btnCurColor at 0,0 size 30x30 fill #FFFFFFFF", Part(run.Trees[3], "_btnCurColor")[0].Trim());
            Assert.Equal("Rectangle _btnCurColor at 0,0 size 30x30 fill #FFC13131", Part(run.Trees[4], "_btnCurColor")[0].Trim());
            Assert.Equal("Canvas _cvColorSet at 40,0 size 465x40 opacity 0 not hit-test visible", Part(run.Trees[4], "_cvColorSet")[0].Trim());
            string red = "stroke #FFC13131 outline #FF000000 size 2x2 points 90,50 100,50";
            Assert.Equal(new[] { red }, Strokes(run.Trees[5], "cvEditor"));
            // After Save, the new editor's stroke is the chosen colour too, so the choice outlives
            // the save.
            Assert.Equal(new[] { red }, Strokes(run.Trees.Last(), "cvEditor"));
        }
    }
}
