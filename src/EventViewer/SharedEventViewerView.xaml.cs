/*
 * Code-behind for a user control whose markup is a single tab control; it only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace FA.UIFrameShared.EventViewer
{
    /// <summary>
    /// SharedEventViewerView.xaml の相互作用ロジック
    /// </summary>
    public partial class SharedEventViewerView : UserControl
    {
        public SharedEventViewerView()
        {            
            InitializeComponent();
        }
    }
}
