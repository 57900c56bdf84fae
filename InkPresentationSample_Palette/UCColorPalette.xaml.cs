/*
 * Builds a color palette control from embedded XAML and lays out one clickable circle per added
 * color in a row. It reports the chosen color through ColorChanged. In Toggle style the color set
 * starts transparent, and clicking the current-color rectangle opens or closes it with two
 * storyboards. Picking a circle sets the color, raises the event and hides the set. SelectColor
 * picks by index among colors already added with AddColor, so colors must be added first.
 */
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace InkPresentationSample_Palette {
    public class UCColorPalette : Control {
        public UCColorPalette(Style style) {
            // creating actual Silverlight control
            Stream stream = this.GetType().Assembly.GetManifestResourceStream("InkPresentationSample_Palette.UCColorPalette.xaml");
            // The XAML is read as a manifest resource by name, and the FindName lookups below rely
            // on the element names inside it.
            _cvMyself = this.InitializeFromXaml(new StreamReader(stream).ReadToEnd()) as Canvas;
            _btnCurColor = _cvMyself.FindName("_btnCurColor") as Rectangle;
            _rcPalette = _cvMyself.FindName("_rcPalette") as Rectangle;
            _cvCurColor = _cvMyself.FindName("_cvCurColor") as Canvas;
            _cvColorSet = _cvMyself.FindName("_cvColorSet") as Canvas;
            _sbToggleShow = _cvMyself.FindName("ToggleShow") as Storyboard;
            _sbToggleHide = _cvMyself.FindName("ToggleHide") as Storyboard;

            // Event
            _Style = style;
            // Only Toggle style hides the color set and wires the toggle click; in any other style
            // the set keeps its XAML opacity and has no toggle handler.
            if (_Style == Style.Toggle) {
                _bToggleShow = false;
                _cvColorSet.Opacity = 0;
                _btnCurColor.MouseLeftButtonUp += new MouseEventHandler(_btnCurColor_MouseLeftButtonUp);
            }
        }

        public int Count {
            get { return _nColor; }
        }
        public event PaletteEventHandler ColorChanged;
        public Color Color {
            get { return _color; }
        }

        private Canvas _cvMyself;
        private Canvas _cvCurColor;
        private Rectangle _btnCurColor;
        private Canvas _cvColorSet;
        private Rectangle _rcPalette;
        private Storyboard _sbToggleShow;
        private Storyboard _sbToggleHide;

        private Style _Style = Style.Toggle;
        private bool _bToggleShow = false;
        /// <summary>
        /// Counts the circles added and drives both circle placement and panel width; it grows
        /// together with _oColorList in AddColor.
        /// </summary>
        private int _nColor = 0;
        private Size _szMargin = new Size(10, 10);
        private Size _szColor = new Size(20, 20);
        private double _dSpace = 5;
        private List<Color> _oColorList = new List<Color>();
        /// <summary>
        /// The current color stays White until SetColor runs; AddColor alone does not change it.
        /// </summary>
        private Color _color = Colors.White;

        #region Event Handle
        /// <summary>
        /// 팔레틑 보여주기: Toggle Click 만 처리 가능
        /// </summary>
        public bool IsToggle() {
            switch (_Style) {
                case Style.Toggle:
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Toggle 버튼 핸들링
        /// </summary>
        private void _btnCurColor_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            // The flag is flipped first so its new value decides between show and hide;
            // ShowPalette and HidePalette also set it, so it stays correct when they are called
            // directly.
            _bToggleShow = !_bToggleShow;
            if (_bToggleShow) {
                ShowPalette();
            } else {
                HidePalette();
            }
        }

        /// <summary>
        /// 팔레트 보여주기
        /// </summary>
        public void ShowPalette() {
            _sbToggleShow.Begin();
            // Hit testing follows visibility, so the circles take clicks only while the set is
            // shown.
            _cvColorSet.IsHitTestVisible = true;

            _bToggleShow = true;
        }

        /// <summary>
        /// 팔레트 감추기
        /// </summary>
        public void HidePalette() {
            _sbToggleHide.Begin();

            _cvColorSet.IsHitTestVisible = false;

            _bToggleShow = false;
        }

        /// <summary>
        /// 컬러 점 추가
        /// </summary>
        /// <param name="color"></param>
        public void AddColor(Color color) {
            _oColorList.Add(color);

            Ellipse el = new Ellipse();
            el.Width = _szColor.Width;
            el.Height = _szColor.Height;
            el.Fill = new SolidColorBrush(color);
            el.Cursor = Cursors.Hand;
            el.MouseLeftButtonUp += new MouseEventHandler(el_MouseLeftButtonUp);
            // With a margin of 10, width 20 and space 5, the third color (_nColor 2) sits at 10 +
            // 2 * 25 = 60.
            el.SetValue(Canvas.LeftProperty, _szMargin.Width + (_nColor * (_szColor.Width + _dSpace)));
            el.SetValue(Canvas.TopProperty, _szMargin.Height);
            _cvColorSet.Children.Add(el);

            _nColor++;

            UpdateUI();
        }

        /// <summary>
        /// 컬러 점 마우스가 눌러질 때 핸들
        /// </summary>
        private void el_MouseLeftButtonUp(object sender, MouseEventArgs e) {
            if (sender == null)
                return;

            Ellipse el = sender as Ellipse;
            // The color is read back from the circle's own brush, so no index lookup is needed.
            SolidColorBrush brush = el.Fill as SolidColorBrush;
            SetColor(brush.Color);

            HidePalette();
        }
        #endregion

        #region Local Function

        private void OnColorChanged() {
            if (ColorChanged != null) {
                this.ColorChanged(_color);
            }
        }

        private void UpdateUI() {
            // The width is two margins plus each color's width and space, minus the final space;
            // for 18 colors that is 20 + 25 * 18 - 5 = 465.
            _rcPalette.Width = _szMargin.Width * 2 + ((_szColor.Width + _dSpace) * _nColor) - _dSpace;
            _cvColorSet.Width = _rcPalette.Width;
        }

        /// <summary>
        /// 컬러 적용
        /// </summary>
        private void SetColor(Color color) {
            _color = color;
            _btnCurColor.Fill = new SolidColorBrush(_color);

            // ColorChanged is raised on every SetColor, including through SelectColor, even when
            // the color is unchanged.
            OnColorChanged();
        }

        /// <summary>
        /// index 로 값 적용
        /// </summary>
        public void SelectColor(int nIndex) {
            // An out-of-range index returns without a change, leaving the current color as it was.
            if (nIndex < 0 || nIndex >= _oColorList.Count)
                return;

            SetColor(_oColorList[nIndex]);
        }

        /// <summary>
        /// 컨트롤 위치 지정
        /// </summary>
        /// <param name="pt"></param>
        public void Position(Point pt) {
            // These are Canvas attached properties, so they position the control inside a Canvas
            // parent.
            this.SetValue(Canvas.LeftProperty, pt.X);
            this.SetValue(Canvas.TopProperty, pt.Y);
        }
        #endregion
    }

    public enum Style { AlwaysShow = 0, Toggle };
    public delegate void PaletteEventHandler(Color color);
}
