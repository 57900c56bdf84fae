// The part of Page that Silverlight 1.1's build generated from Page.xaml: the named elements.
using System.Windows.Controls;

namespace InkPresenterSample
{
    public partial class Page
    {
        internal Canvas cvContent;
        internal InkPresenter ink;
        internal Canvas cvUndo;
        internal Canvas cvRedo;
        internal Canvas cvClear;
        internal TextBlock tbTalrerix;
        internal Canvas cvSLCafe;
        internal Image imgZenvoVo;

        private void InitializeComponent()
        {
            cvContent = FindName("cvContent") as Canvas;
            ink = FindName("ink") as InkPresenter;
            cvUndo = FindName("cvUndo") as Canvas;
            cvRedo = FindName("cvRedo") as Canvas;
            cvClear = FindName("cvClear") as Canvas;
            tbTalrerix = FindName("tbTalrerix") as TextBlock;
            cvSLCafe = FindName("cvSLCafe") as Canvas;
            imgZenvoVo = FindName("imgZenvoVo") as Image;
        }
    }
}
