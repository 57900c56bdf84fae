using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace InkPresentationSample_Palette {
    public partial class Page : Canvas {
        public Page() {
        }

        #region Event Handle

        /// <summary>
        /// 페이지 로드 핸들
        /// </summary>
        public void Page_Loaded(object o, EventArgs e) {
            // Retrieve visuals through the name
            // required in Silverlight 1.1
            InitializeComponent();

            // 화면 리사이즈 핸들 붙이기
            BrowserHost.Resize += new EventHandler(BrowserHost_Resize);

            // 배경화면 로드
            LoadBackImages();

            // 팔레트 생성
            CreatePalette();

            // 필기체 글자를 담는 컨트롤 생성
            CreateInkEditor();
            
            // 편집 버튼 눌릴때 이벤트 연결
            ConnectEditorEvents();
        }

        /// <summary>
        /// 기본 브라우저 리사이즈에 반응
        /// </summary>
        private void BrowserHost_Resize(object sender, EventArgs e) {
            // 페이지 크기 변경
            this.Width = BrowserHost.ActualWidth;
            // The page is resized to fill the browser host.
            this.Height = BrowserHost.ActualHeight;
        }

        #endregion

        #region Local Function

        /// <summary>
        /// 팔레트 UI 생성
        /// </summary>
        private void CreatePalette() {
            _oPalette = new UCColorPalette(Style.Toggle);
            _oPalette.Position(new Point(405, 50));
            this.Children.Add(_oPalette);

            _oPalette.AddColor(Color.FromRgb(193, 49, 49));
            _oPalette.AddColor(Color.FromRgb(227, 98, 29));
            _oPalette.AddColor(Color.FromRgb(227, 207, 29));
            _oPalette.AddColor(Color.FromRgb(183, 227, 29));
            _oPalette.AddColor(Color.FromRgb(29, 227, 104));
            _oPalette.AddColor(Color.FromRgb(29, 227, 167));
            _oPalette.AddColor(Color.FromRgb(29, 213, 227));
            _oPalette.AddColor(Color.FromRgb(29, 122, 227));
            _oPalette.AddColor(Color.FromRgb(128, 29, 189));
            _oPalette.AddColor(Color.FromRgb(255, 255, 255));
            _oPalette.AddColor(Color.FromRgb(204, 204, 204));
            _oPalette.AddColor(Color.FromRgb(153, 153, 153));
            _oPalette.AddColor(Color.FromRgb(127, 127, 127));
            _oPalette.AddColor(Color.FromRgb(102, 102, 102));
            _oPalette.AddColor(Color.FromRgb(77, 77, 77));
            _oPalette.AddColor(Color.FromRgb(51, 51, 51));
            _oPalette.AddColor(Color.FromRgb(28, 28, 28));
            _oPalette.AddColor(Color.FromRgb(0, 0, 0));

            // The index counts into the AddColor order above, so reordering the colors changes the
            // initial selection.
            _oPalette.SelectColor(9);
            _oPalette.ColorChanged += new PaletteEventHandler(_oPalette_ColorChanged);
        }

        private void _oPalette_ColorChanged(Color color) {
            // This always targets the current editor, which is replaced on every save.
            _oInkEditor.StrokeColor = color;
        }

        /// <summary>
        /// 등록된 배경화면 로딩
        /// </summary>
        private void LoadBackImages() {
            for (int i = 1; i <= 5; i++) {
                // This yields bg_ink01 to bg_ink05. The fixed "0" prefix only fits single-digit
                // numbers.
                string filename = string.Format("BackImage/bg_ink0{0}.jpg", i);
                Uri uri = new Uri(filename, UriKind.Relative);
                _listImageUri.Add(uri);
            }

            _MaxBackImage = _listImageUri.Count;
        }

        /// <summary>
        /// 리스트에서 한개의 배경화면 로드
        /// </summary>
        /// <returns></returns>
        private Uri GetImageRandom() {
            // Random.Next excludes the upper bound, so with five images the index runs 0 to 4.
            // LoadBackImages must run first: with an empty list the count is 0, Next(0, 0) returns
            // 0 and indexing the list throws.
            int index = _oRandom.Next(0, _MaxBackImage);
            return _listImageUri[index];
        }

        /// <summary>
        /// 필기체가 놓일 편집기 생성
        /// </summary>
        private void CreateInkEditor() {
            _oInkEditor = new UCInk(_szInk, true);
            _oInkEditor.BackImage = GetImageRandom();

            // CreatePalette runs before CreateInkEditor on load, so the new editor takes the
            // selected color. Without a palette it keeps its own default.
            if (_oPalette != null)
                _oInkEditor.StrokeColor = _oPalette.Color;

            cvEditor.Children.Add(_oInkEditor);
        }

        /// <summary>
        /// 편집 입력받는 컨트롤에 사용되는 버튼 이벤트 핸들링 제어
        /// </summary>
        private void ConnectEditorEvents() {
            cvUndo.MouseLeftButtonUp += new MouseEventHandler(cvUndo_MouseLeftButtonUp);
            cvRedo.MouseLeftButtonUp += new MouseEventHandler(cvRedo_MouseLeftButtonUp);
            cvClear.MouseLeftButtonUp += new MouseEventHandler(cvClear_MouseLeftButtonUp);
            cvChangeBG.MouseLeftButtonUp += new MouseEventHandler(cvChangeBG_MouseLeftButtonUp);
            cvSave.MouseLeftButtonUp += new MouseEventHandler(cvSave_MouseLeftButtonUp);
        }

        /// <summary>
        /// 언도우 버튼 누름
        /// </summary>
        private void cvUndo_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            _oInkEditor.Undo();
        }

        /// <summary>
        /// 리두 버튼 누름
        /// </summary>
        private void cvRedo_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            _oInkEditor.Redo();
        }

        /// <summary>
        /// 싹 지우기 버튼 누름
        /// </summary>
        private void cvClear_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            _oInkEditor.Clear(false);
        }

        /// <summary>
        /// 배경 교체 버튼 누름
        /// </summary>
        private void cvChangeBG_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            _oInkEditor.BackImage = GetImageRandom();
        }

        /// <summary>
        /// 필기체 저장
        /// </summary>
        private void cvSave_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            // 새로운 Ink Editor 붙이기
            cvEditor.Children.Clear();

            // The editor is taken off cvEditor first because an element can have only one parent,
            // and UpdateInkList adds it to cvInkList. Once locked, the saved work can no longer be
            // drawn on.
            _oInkEditor.Editable = false;
            _listInkWork.Add(_oInkEditor);

            // The new editor gets a fresh random background and the current palette color.
            CreateInkEditor();

            UpdateInkList();
        }

        /// <summary>
        /// 작업된 Ink 표시
        /// </summary>
        private void UpdateInkList() {
            // Every saved ink is removed and re-added on each update, so each one keeps a single
            // parent and its position is recomputed.
            cvInkList.Children.Clear();

            int localX = 1;
            int localY = 1;
            int localMaxX = 3;
            Size sizeLocalXY = new Size(10, 10);

            // 역순으로 표시
            int count = _listInkWork.Count;
            for (int i = 0; i < count; i++) {
                // The loop walks from the newest entry to the oldest, so the latest save sits at
                // the top left.
                int index = count - i - 1;

                UCInk ink = _listInkWork[index];
                cvInkList.Children.Add(ink);
                // Each cell is 310 by 210, the ink size plus a 10 gap, in three columns. For
                // example, the fourth item shown gets localX 1 and localY 2, which puts it at Left
                // 0, Top 210.
                ink.SetValue(Canvas.LeftProperty, (_szInk.Width + sizeLocalXY.Width) * (localX - 1));
                ink.SetValue(Canvas.TopProperty, (_szInk.Height + sizeLocalXY.Height) * (localY - 1));

                // 화면 좌표 갱신
                localX++;
                if (localX > localMaxX) {
                    localX = 1;
                    localY++;
                }
            }
        }

        #endregion

        #region Local Members
        // 배경화면 개수
        private int _MaxBackImage = 0;

        // 배경화면 저장
        private List<Uri> _listImageUri = new List<Uri>();

        // 필기체 작업이 끝난 리스트
        private List<UCInk> _listInkWork = new List<UCInk>();

        // 필기체 작업할 Ink 필기체 판 크기
        private Size _szInk = new Size(300, 200);

        // 필기체 작업에 사용되는 Control
        private UCInk _oInkEditor = null;

        // 색상 선택하는 컨트롤
        private UCColorPalette _oPalette = null;

        // 배경화면 무작위 결정
        private Random _oRandom = new Random();
        #endregion

    }
}
