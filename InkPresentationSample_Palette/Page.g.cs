// The part of Page that Silverlight 1.1's build generated from Page.xaml: the named elements.
using System.Windows.Controls;

namespace InkPresentationSample_Palette {
    public partial class Page {
        internal Canvas cvEditor;
        internal Canvas cvInkList;
        internal Canvas cvUndo;
        internal Canvas cvRedo;
        internal Canvas cvClear;
        internal Canvas cvChangeBG;
        internal Canvas cvSave;

        private void InitializeComponent() {
            cvEditor = FindName("cvEditor") as Canvas;
            cvInkList = FindName("cvInkList") as Canvas;
            cvUndo = FindName("cvUndo") as Canvas;
            cvRedo = FindName("cvRedo") as Canvas;
            cvClear = FindName("cvClear") as Canvas;
            cvChangeBG = FindName("cvChangeBG") as Canvas;
            cvSave = FindName("cvSave") as Canvas;
        }
    }
}
