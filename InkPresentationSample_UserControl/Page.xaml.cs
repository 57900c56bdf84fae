/*
 * Hosts one editable ink control, backed by a UCInk with a random background chosen from five
 * preloaded relative image URIs, and keeps a list of finished controls. Page_Loaded loads the
 * image list first, then creates the editor, then wires five button canvases to undo, redo, clear,
 * background change and save. Saving locks the current control, moves it into _listInkWork and
 * replaces it with a fresh editor. It then redraws every saved control into cvInkList as a
 * three-wide grid, newest first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace InkPresentationSample_UserControl
{
    public partial class Page : Canvas
    {
        /// <summary>
        /// The order matters because CreateInkEditor picks a random image through GetImageRandom,
        /// which reads _MaxBackImage and _listImageUri, so LoadBackImages must have run first.
        /// </summary>
        public void Page_Loaded(object o, EventArgs e)
        {
            // Required to initialize variables
            InitializeComponent();

            // Brower Resize Event Connection.
            BrowserHost.Resize += new EventHandler(BrowserHost_Resize);


            // [ Ink presentation program ]
            // 1.Background image preload
            LoadBackImages();

            // 2. Create Ink Editor (Display center on run-time.)
            CreateInkEditor();

            // 3. Editor Control Event Connect.
            ConnectEditorEvents();
        }


        /// <summary>
        /// Keeps the root canvas exactly the size of the browser's display area whenever the host
        /// is resized.
        /// </summary>
        private void BrowserHost_Resize(object sender, EventArgs e)
        {
            // No Vertical scrollbar..
            this.Width = BrowserHost.ActualWidth;
            this.Height = BrowserHost.ActualHeight;
        }


        private int _MaxBackImage = 0;
        private List<Uri> _listImageUri = new List<Uri>();
        /// <summary>
        /// The loop yields the relative paths BackImage/bg_ink01.jpg through
        /// BackImage/bg_ink05.jpg, and _MaxBackImage becomes 5.
        /// </summary>
        private void LoadBackImages()
        {
            // Preload background image list
            for (int i = 1; i <= 5; i++)
            {
                string strBackImage = String.Format("BackImage/bg_ink0{0}.jpg", i);
                Uri uriBackImage = new Uri(strBackImage, UriKind.Relative);
                _listImageUri.Add(uriBackImage);
            }

            _MaxBackImage = _listImageUri.Count;
        }



        /// <summary>
        /// Finished, read-only ink controls in the order they were saved; UpdateInkList displays
        /// them in reverse.
        /// </summary>
        private List<UCInk> _listInkWork = new List<UCInk>();
        /// <summary>
        /// Size shared by every editor and used as the cell size when laying out saved controls.
        /// </summary>
        private Size _szInk = new Size(300, 200);

        private UCInk _oInkEditor = null;
        private Random _oRandom = new Random();
        /// <summary>
        /// Random.Next excludes its upper bound, so idx ranges over 0 to _MaxBackImage - 1. If the
        /// list were empty, the bound would be 0, idx would be 0 and indexing would throw.
        /// </summary>
        private Uri GetImageRandom()
        {
            // Return Random Background Image
            int idx = _oRandom.Next(0, _MaxBackImage);

            return _listImageUri[idx];
        }
        /// <summary>
        /// The new editor replaces _oInkEditor, so every button handler acts on the newest control.
        /// </summary>
        private void CreateInkEditor()
        {
            _oInkEditor = new UCInk(_szInk, true);
            _oInkEditor.BackImage = GetImageRandom();
            cvEditor.Children.Add(_oInkEditor);
        }


        private void ConnectEditorEvents()
        {
            // Connect cvEditor button mouse event.
            cvUndo.MouseLeftButtonUp += new MouseEventHandler(cvUndo_MouseLeftButtonUp);
            cvRedo.MouseLeftButtonUp += new MouseEventHandler(cvRedo_MouseLeftButtonUp);
            cvClear.MouseLeftButtonUp += new MouseEventHandler(cvClear_MouseLeftButtonUp);
            cvChangeBG.MouseLeftButtonUp += new MouseEventHandler(cvChangeBG_MouseLeftButtonUp);
            cvSave.MouseLeftButtonUp += new MouseEventHandler(cvSave_MouseLeftButtonUp);
        }

        private void cvUndo_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            _oInkEditor.Undo();
        }

        private void cvRedo_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            _oInkEditor.Redo();
        }

        private void cvClear_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            _oInkEditor.Clear(false);
        }

        private void cvChangeBG_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            _oInkEditor.BackImage = GetImageRandom();
        }

        /// <summary>
        /// The old editor is removed from cvEditor before it is listed, so it can be placed in
        /// cvInkList later. Setting Editable to false stops its mouse handlers from starting new
        /// strokes.
        /// </summary>
        private void cvSave_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            // This InkEditor ready for save!
            cvEditor.Children.Clear();

            _oInkEditor.Editable = false;
            _listInkWork.Add(_oInkEditor);

            // Create New Ink Editor...
            CreateInkEditor();


            // Ink List Refresh
            UpdateInkList();
        }

        /// <summary>
        /// cvInkList is emptied first so each saved control is added only once. Each is then placed
        /// at column x and row y, in 310 by 210 steps. With four saved controls, index 3 goes to
        /// (0,0), index 2 to (310,0), index 1 to (620,0), and index 0 wraps to (0,210).
        /// </summary>
        private void UpdateInkList()
        {
            // Build _listInkWork..
            cvInkList.Children.Clear();
            int x = 1;
            int y = 1;
            int nMaxVertical = 3;
            Size szOffset = new Size(10, 10);

            int nCnt = _listInkWork.Count;
            for (int i = 0; i < nCnt; i++)
            {
                int idx = nCnt - i - 1; // Latest ink of _listInkWork first display

                UCInk ink = _listInkWork[idx];
                cvInkList.Children.Add(ink);
                ink.SetValue(Canvas.LeftProperty, (_szInk.Width + szOffset.Width) * (x - 1));
                ink.SetValue(Canvas.TopProperty, (_szInk.Height + szOffset.Height) * (y - 1));
                x++;

                // nMaxVertical caps the columns per row; after the third, x resets and y advances.
                if (x > nMaxVertical)
                {
                    x = 1;
                    y++;
                }
            }
        }



    }
}
