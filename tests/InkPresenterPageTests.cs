/*
 * Plays input lines through the host for the InkPresenterSample page and checks its ink, undo,
 * redo, clear, links, resizing and starting background in the printed trees and output. As on the
 * editor pages, strokes keep only their move points, less the ink's page origin, and here they are
 * 3x3.
 */
using System.Linq;
using Xunit;
using static Tests.Pages;

namespace Tests
{
    // The InkPresenterSample page: the ink area's page origin is (80, 50).
    public class InkPresenterPageTests
    {
        /// <summary>
        /// Undo and redo sit in a row at y 370, 70 apart. A, B and C come from Draw at (100, 100),
        /// (100, 200) and (100, 300): the moves at x 110 and 120 less (80, 50) give 30 and 40.
        /// </summary>
        private const string Undo = "down 100 370\nup 100 370";
        private const string Redo = "down 170 370\nup 170 370";
        private const string A = "stroke #FFFFFFFF outline #FF000000 size 3x3 points 30,50 40,50";
        private const string B = "stroke #FFFFFFFF outline #FF000000 size 3x3 points 30,150 40,150";
        private const string C = "stroke #FFFFFFFF outline #FF000000 size 3x3 points 30,250 40,250";

        [Fact]
        public void DrawingMakesAWhiteStrokeThroughItsPointsUntilThePointerLeavesTheInk()
        {
            // The move to (300, 380) is 330 down the 300-high ink, so the stroke ends there and
            // the move back to (130, 200) adds nothing.
            var run = Run(InkPresenterPage, "down 100 100", "move 110 100", "move 120 105", "up 120 105",
                "down 100 200", "move 110 200", "move 300 380", "move 130 200", "up 130 200");

            Assert.Equal(new[] {
                "stroke #FFFFFFFF outline #FF000000 size 3x3 points 30,50 40,55",
                "stroke #FFFFFFFF outline #FF000000 size 3x3 points 30,150" }, Strokes(run.Trees.Last(), "ink"));
        }

        [Fact]
        public void UndoTakesTheLastStrokeAwayAndRedoBringsItBackUntilANewStroke()
        {
            // Trees[3] is the final tree: the redo after C finds nothing to bring back.
            var run = Run(InkPresenterPage, Undo, Redo, Draw(100, 100), Draw(100, 200), Undo, "print", Redo, Redo, "print",
                Undo, Draw(100, 300), Redo);

            Assert.Equal(new[] { A }, Strokes(run.Trees[1], "ink"));
            Assert.Equal(new[] { A, B }, Strokes(run.Trees[2], "ink"));
            Assert.Equal(new[] { A, C }, Strokes(run.Trees[3], "ink"));
        }

        [Fact]
        public void ClearTakesAllStrokesAwayAndWhatRedoCouldBringBack()
        {
            // Click(240, 370) is the clear button. Undoing B and then clearing leaves nothing for
            // Redo to restore.
            var run = Run(InkPresenterPage, Draw(100, 100), Draw(100, 200), Undo, Click(240, 370), Redo);

            Assert.Empty(Strokes(run.Trees.Last(), "ink"));
        }

        [Fact]
        public void EachLinkPrintsItsNavigation()
        {
            // The three clicks print three navigations, each with target _blank, one after another
            // in click order.
            var run = Run(InkPresenterPage, Click(100, 414), Click(250, 410), Click(500, 410));

            Assert.Contains("navigate http://blog.example _blank\nnavigate http://community.example _blank\n"
                + "navigate http://company.example _blank\n", run.Output);
        }

        [Fact]
        public void ResizeGivesThePageTheNewSizeAndCentresTheContent()
        {
            var run = Run(InkPresenterPage, "resize 800 600");

            Assert.StartsWith("Page at 0,0 size 800x600", run.Trees.Last());
            // The 500x400 content is centred: (800 - 500) / 2 = 150 and (600 - 400) / 2 = 100.
            Assert.Equal("Canvas cvContent at 150,100 size 500x400 background #FF303030", Part(run.Trees.Last(), "cvContent")[0].Trim());
        }

        [Fact]
        public void TheInkAreaHasItsPictureAsBackgroundFromTheStart()
        {
            var run = Run(InkPresenterPage);

            // The ink sits 10 in from the content's corner. Trees[0] comes before any input, so
            // the picture is there without a click.
            Assert.Equal("InkPresenter ink at 10,10 size 480x300 background BG_InkPresenter.jpg", Part(run.Trees[0], "ink")[0].Trim());
        }
    }
}
