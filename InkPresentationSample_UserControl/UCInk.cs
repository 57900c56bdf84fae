/*
 * Wraps an InkPresenter loaded from an embedded XAML resource, sized by the caller, and turns
 * mouse input into white strokes while Editable is true. A stroke starts on button down, grows
 * with each move, and ends on button up or when the pointer leaves. Undo and Redo form two stacks:
 * Undo pops the last stroke into _oUndoBuffer and Redo pushes it back. Starting a new stroke or
 * clearing empties that buffer. The background is an ImageBrush built from the URI given to
 * BackImage.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace InkPresentationSample_UserControl
{
    public class UCInk : Control
    {
        /// <summary>
        /// Only SetBackgroundImage writes this, so Clear(true) removes the brush but the getter
        /// still returns the last URI.
        /// </summary>
        private Uri _BackImage = null;
        private InkPresenter _ink;

        public bool Editable { get; set; }

        public Uri BackImage
        {
            get
            {
                return _BackImage;
            }
            set
            {
                SetBackgroundImage(value);
            }
        }

        /// <summary>
        /// Non-null only while a stroke is being drawn; ink_MouseMove relies on this to ignore
        /// moves at other times.
        /// </summary>
        Stroke _strokeCurrent = null;
        Canvas _cvMyself;
        StrokeCollection _oUndoBuffer = new StrokeCollection();

        public UCInk(Size sz, bool bEditable)
        {
            // Load the XAML.
            Stream stream = this.GetType().Assembly.GetManifestResourceStream("InkPresentationSample_UserControl.UCInk.xaml");
            // The root canvas is kept so UpdateSize can size it with the control.
            _cvMyself = this.InitializeFromXaml(new StreamReader(stream).ReadToEnd()) as Canvas;
            _ink = _cvMyself.FindName("ink") as InkPresenter;

            // Defalut Setting...
            UpdateSize(sz);
            this.Editable = bEditable;

            // Attach Ink mouse event handler
            _ink.MouseLeftButtonDown += new MouseEventHandler(ink_MouseLeftButtonDown);
            _ink.MouseMove += new MouseEventHandler(ink_MouseMove);
            _ink.MouseLeftButtonUp += new MouseEventHandler(ink_MouseLeftButtonUp);
            _ink.MouseLeave += new EventHandler(ink_MouseLeave);
        }

        void ink_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            if (!this.Editable) return;

            _ink.CaptureMouse();
            StartNewStroke();
        }

        void ink_MouseMove(object sender, MouseEventArgs e)
        {
            if (_strokeCurrent == null) return;

            // Points are taken relative to the presenter and appended to the stroke already in
            // _ink.Strokes, so the drawing shows as it grows.
            _strokeCurrent.StylusPoints.AddStylusPoints(e.GetStylusPoints(_ink));
        }

        void ink_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            _ink.ReleaseMouseCapture();
            _strokeCurrent = null;
        }

        /// <summary>
        /// Leaving ends the stroke, so re-entering with the button held does not continue it.
        /// Capture is released only on button up.
        /// </summary>
        void ink_MouseLeave(object sender, EventArgs e)
        {
            _strokeCurrent = null;
        }

        private Stroke AllocStroke()
        {
            Stroke stroke = new Stroke();
            // Each stroke is drawn white with a black outline at 2 by 2 units.
            stroke.DrawingAttributes.Color = Colors.White;
            stroke.DrawingAttributes.OutlineColor = Colors.Black;
            stroke.DrawingAttributes.Width = 2;
            stroke.DrawingAttributes.Height = 2;

            return stroke;
        }

        private void StartNewStroke()
        {
            _strokeCurrent = AllocStroke();
            _ink.Strokes.Add(_strokeCurrent);

            // A new stroke clears the redo history, so strokes undone earlier can no longer be
            // restored.
            FlushUndoBuffer();
        }

        private void FlushUndoBuffer()
        {
            _oUndoBuffer.Clear();
        }

        private void SetBackgroundImage(Uri uri)
        {
            // A null URI is ignored, and the current background and BackImage stay unchanged.
            if (uri == null) return;

            _BackImage = uri;

            ImageBrush bg = new ImageBrush();
            bg.ImageSource = this._BackImage;
            _ink.Background = bg;
        }

        private void UpdateSize(Size sz)
        {
            this.Width = sz.Width;
            this.Height = sz.Height;
            _cvMyself.Width = this.Width;
            _cvMyself.Height = this.Height;

            _ink.Width = this.Width;
            _ink.Height = this.Height;
        }

        /// <summary>
        /// With strokes A, B, C, two Undo calls leave strokes [A] and buffer [C, B]. Redo then
        /// restores B first, because the buffer's last entry is taken.
        /// </summary>
        public void Undo()
        {
            if (_ink.Strokes.Count == 0) return;

            Stroke strk = _ink.Strokes[_ink.Strokes.Count - 1];
            _oUndoBuffer.Add(strk);
            _ink.Strokes.RemoveAt(_ink.Strokes.Count - 1);
        }

        public void Redo()
        {
            if (_oUndoBuffer.Count == 0) return;

            Stroke strk = _oUndoBuffer[_oUndoBuffer.Count - 1];
            _ink.Strokes.Add(strk);
            _oUndoBuffer.RemoveAt(_oUndoBuffer.Count - 1);
        }

        /// <summary>
        /// Passing false keeps the background image, which is how the page's clear button calls it.
        /// The redo buffer is always emptied, so cleared strokes cannot be redone.
        /// </summary>
        public void Clear(bool bClearBackImage)
        {
            _ink.Strokes.Clear();

            if (bClearBackImage)
            {
                _ink.Background = null;
            }

            FlushUndoBuffer();
        }
    }
}
