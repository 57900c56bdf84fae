using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace InkPresentationSample_Palette {
    /// <summary>
    /// Ink surface: while Editable, each left-button drag adds one stroke. Strokes removed by Undo
    /// are kept for Redo until a new stroke or a Clear.
    /// </summary>
    public class UCInk : Control {
        public UCInk(Size sz, bool bEditable) {
            // creating actual Silverlight control
            Stream stream = this.GetType().Assembly.GetManifestResourceStream("InkPresentationSample_Palette.UCInk.xaml");
            _cvMyself = this.InitializeFromXaml(new StreamReader(stream).ReadToEnd()) as Canvas;
            _ink = _cvMyself.FindName("ink") as InkPresenter;

            UpdateSize(sz);
            this.Editable = bEditable;
            
            // AllocStroke reads these properties when each stroke starts. A change therefore
            // affects only strokes begun afterwards.
            this.StrokeColor = Colors.White;
            this.OutlineColor = Colors.Black;
            this.StrokeSize = new Size(2, 2);

            // 마우스 이벤트를 필기체로 작성
            _ink.MouseLeftButtonDown += new MouseEventHandler(ink_MouseLeftButtonDown);
            _ink.MouseMove += new MouseEventHandler(ink_MouseMove);
            _ink.MouseLeftButtonUp += new MouseEventHandler(ink_MouseLeftButtonUp);
            _ink.MouseLeave += new EventHandler(ink_MouseLeave);
        }

        public bool Editable { get; set; }

        public Uri BackImage {
            get { return _BackImage; }
            set { SetBackgroundImage(value); }
        }

        public Color StrokeColor { get; set; }
        public Color OutlineColor { get; set; }
        public Size StrokeSize { get; set; }

        #region Event Handle

        /// <summary>
        /// 필기체 마우스 누르는중 여부 설정
        /// </summary>
        private void ink_MouseLeftButtonDown(object sender, MouseEventArgs e) {
            // When not editable, no stroke is started, so _strokeCurrent stays null and mouse
            // moves add nothing.
            if (!this.Editable)
                return;

            _ink.CaptureMouse();

            StartNewStroke();
        }

        /// <summary>
        /// 마우스 좌표 받아서 리스트에 저장
        /// </summary>
        private void ink_MouseMove(object sender, MouseEventArgs e) {
            if (_strokeCurrent == null)
                return;

            // Points are taken relative to _ink, so they are in the editor's own coordinates, not
            // the page's.
            _strokeCurrent.StylusPoints.AddStylusPoints(e.GetStylusPoints(_ink));
        }

        /// <summary>
        /// 마우스 누룸 끝
        /// </summary>
        private void ink_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            // The finished stroke stays in Strokes; only the reference to the stroke being drawn
            // is dropped.
            _ink.ReleaseMouseCapture();
            _strokeCurrent = null;
        }

        /// <summary>
        /// 잉크 영역 나가면 마우스 누름 취소 처리
        /// </summary>
        private void ink_MouseLeave(object sender, EventArgs e) {
            // Leaving ends the stroke without releasing capture. Moving back inside adds nothing
            // until the next button-down.
            _strokeCurrent = null;
        }

        #endregion

        #region Local Function

        /// <summary>
        /// new 신규 스트로크 생성
        /// </summary>
        private Stroke AllocStroke() {
            Stroke stroke = new Stroke();

            stroke.DrawingAttributes.Color = StrokeColor;
            stroke.DrawingAttributes.OutlineColor = OutlineColor;
            stroke.DrawingAttributes.Width = StrokeSize.Width;
            stroke.DrawingAttributes.Height = StrokeSize.Height;

            return stroke;
        }

        /// <summary>
        /// 필기체 작성 스토로크 추가
        /// </summary>
        private void StartNewStroke() {
            _strokeCurrent = AllocStroke();
            _ink.Strokes.Add(_strokeCurrent);

            // Drawing flushes the redo stack, so Redo only works right after Undo with no new
            // stroke in between.
            FlushUndoBuffer();
        }

        /// <summary>
        /// Undo/Redo 버퍼 비우기
        /// </summary>
        private void FlushUndoBuffer() {
            _oUndoBuffer.Clear();
        }

        /// <summary>
        /// 백그라운드 이미지 지정
        /// </summary>
        /// <param name="uri"></param>
        private void SetBackgroundImage(Uri uri) {
            // A null URI is ignored and the current background stays.
            if (uri == null)
                return;

            _BackImage = uri;

            // 배경화면 등록
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = _BackImage;
            _ink.Background = brush;
        }

        /// <summary>
        /// 사이즈 갱신: InkPresenter 에 사이즈 적용이 Thread 충돌때문에 우회해서 가야함
        /// </summary>
        /// <param name="sz"></param>
        private void UpdateSize(Size sz) {
            this.Width = sz.Width;
            this.Height = sz.Height;

            _cvMyself.Width = this.Width;
            _cvMyself.Height = this.Height;

            _ink.Width = this.Width;
            _ink.Height = this.Height;
        }

        /// <summary>
        /// 마지막 스토로크 1개 되돌림
        /// </summary>
        public void Undo() {
            if (_ink.Strokes.Count == 0)
                return;

            Stroke stroke = _ink.Strokes[_ink.Strokes.Count - 1];

            // 백업 후 1개 스트로크 빼기
            _oUndoBuffer.Add(stroke);
            _ink.Strokes.RemoveAt(_ink.Strokes.Count - 1);
        }

        /// <summary>
        /// 마지막 Undo 되돌림 되돌림
        /// </summary>
        public void Redo() {
            if (_oUndoBuffer.Count == 0)
                return;

            Stroke stroke = _oUndoBuffer[_oUndoBuffer.Count - 1];
            _ink.Strokes.Add(stroke);

            _oUndoBuffer.RemoveAt(_oUndoBuffer.Count - 1);
        }

        /// <summary>
        /// 내용 비우기
        /// </summary>
        /// <param name="bClearBackImage"></param>
        public void Clear(bool bClearBackImage) {
            _ink.Strokes.Clear();

            if (bClearBackImage) {
                _ink.Background = null;
            }

            // Clear also empties the undo buffer, so cleared or undone strokes cannot be redone.
            FlushUndoBuffer();
        }
        #endregion

        #region Local Members
        // 필기체 입력 컨트롤
        private InkPresenter _ink;

        // XAML 에서 생성된 루트 Canvas
        private Canvas _cvMyself;

        // 백그라운드 이미지 주소값
        private Uri _BackImage = null;

        // 마우스로 그리고 있는 스트로커 원본 객체
        private Stroke _strokeCurrent = null;

        // undo 후 redo 버퍼
        private StrokeCollection _oUndoBuffer = new StrokeCollection();
        #endregion
    }
}
