/*
 * Turns the ink area into a drawing surface with undo, redo and clear. Pressing the left button
 * creates a stroke, adds it to the ink strokes and keeps it in _strokeCurrent. Moves then append
 * points until release or leave sets it back to null. Undo moves the newest stroke onto UndoBuffer
 * and redo moves it back. Drawing a new stroke or clearing empties that buffer. Page_Loaded wires
 * every handler, and resizing re-centres cvContent.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace InkPresenterSample
{
    public partial class Page : Canvas
    {
        /// <summary>
        /// Null whenever no drag is in progress, so mouse moves add nothing.
        /// </summary>
        Stroke _strokeCurrent;
        /// <summary>
        /// Used as a stack: the last element is the most recently undone stroke.
        /// </summary>
        StrokeCollection UndoBuffer;

        public Page()
        {
            UndoBuffer = new StrokeCollection();
            _strokeCurrent = null;
        }

        public void Page_Loaded(object o, EventArgs e)
        {
            InitializeComponent();

            BrowserHost.Resize += new EventHandler(BrowserHost_Resize);

            ImageBrush brush = new ImageBrush();
            brush.ImageSource = new Uri("BG_InkPresenter.jpg", UriKind.Relative);
            ink.Background = brush;


            AddLink();
            ink.MouseLeftButtonDown += new MouseEventHandler(ink_MouseLeftButtonDown);
            ink.MouseMove += new MouseEventHandler(ink_MouseMove);
            ink.MouseLeftButtonUp += new MouseEventHandler(ink_MouseLeftButtonUp);
            ink.MouseLeave += new EventHandler(ink_MouseLeave);

            cvUndo.MouseLeftButtonUp += new MouseEventHandler(cvUndo_MouseLeftButtonUp);
            cvRedo.MouseLeftButtonUp += new MouseEventHandler(cvRedo_MouseLeftButtonUp);
            cvClear.MouseLeftButtonUp += new MouseEventHandler(cvClear_MouseLeftButtonUp);
        }

        private void cvUndo_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            if (ink.Strokes.Count == 0) return;
            Stroke stroke = ink.Strokes[ink.Strokes.Count - 1];
            // The stroke object is kept rather than discarded, so redo can restore it unchanged.
            UndoBuffer.Add(stroke);
            ink.Strokes.RemoveAt(ink.Strokes.Count-1);
        }

        private void cvRedo_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            if (UndoBuffer.Count == 0) return;
            // Redo takes from the end, reversing undo order: strokes [A,B,C] undone twice leave
            // [A] and buffer [C,B], and one redo gives [A,B].
            Stroke stroke = UndoBuffer[UndoBuffer.Count - 1];
            ink.Strokes.Add(stroke);
            UndoBuffer.RemoveAt(UndoBuffer.Count - 1);
        }

        private void cvClear_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            ink.Strokes.Clear();
            // Flushing stops strokes undone before the clear from being redone onto the empty
            // canvas.
            FlushUndoBuffer();
        }

        private void BrowserHost_Resize(object sender, EventArgs e)
        {
            this.Width = BrowserHost.ActualWidth;
            this.Height = BrowserHost.ActualHeight;

            // Runs after Width and Height are updated, because centring reads them.
            AlignCenter(cvContent);
        }

        private void AddLink()
        {
            tbTalrerix.MouseLeftButtonUp += 
                delegate(object sender, MouseEventArgs e) { HtmlPage.Navigate("http://blog.example", "_blank"); };
            cvSLCafe.MouseLeftButtonUp +=
                delegate(object sender, MouseEventArgs e) { HtmlPage.Navigate("http://community.example", "_blank"); };
            imgZenvoVo.MouseLeftButtonUp +=
                delegate(object sender, MouseEventArgs e) { HtmlPage.Navigate("http://company.example", "_blank"); };
        }

        private void AlignCenter(Canvas cv)
        {
            // Example: page width 800 and cvContent width 600 give a left offset of (800-600)/2 =
            // 100.
            cv.SetValue(Canvas.LeftProperty, (this.Width - cv.Width) / 2);
            cv.SetValue(Canvas.TopProperty, (this.Height - cv.Height) / 2);
        }

        private void ink_MouseLeave(object sender, EventArgs e)
        {
            _strokeCurrent = null;
        }

        private void ink_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            // Capturing keeps move and up events coming to ink while the button stays down.
            ink.CaptureMouse();
            StartNewStroke();
        }

        private void ink_MouseMove(object sender, MouseEventArgs e)
        {
            if (null != _strokeCurrent)
            {
                // Points come relative to ink, matching the coordinates of the strokes it draws.
                _strokeCurrent.StylusPoints.AddStylusPoints(e.GetStylusPoints(ink));
            }
        }

        private void ink_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            // Ends the capture taken on button down.
            ink.ReleaseMouseCapture();
            _strokeCurrent = null;
        }

        private Stroke AllocStroke()
        {
            // Every stroke gets the same look: white, black outline, 3 by 3.
            Stroke s = new Stroke();
            s.DrawingAttributes.Color = Colors.White;
            s.DrawingAttributes.OutlineColor = Colors.Black;
            s.DrawingAttributes.Width = 3.0;
            s.DrawingAttributes.Height = 3.0;

            return s;
        }

        private void StartNewStroke()
        {
            _strokeCurrent = AllocStroke();
            ink.Strokes.Add(_strokeCurrent);

            // A new stroke ends the redo history.
            FlushUndoBuffer();
        }

        private void FlushUndoBuffer()
        {
            UndoBuffer.Clear();
        }
    }
}
