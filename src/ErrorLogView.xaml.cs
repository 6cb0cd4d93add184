using System.Windows.Controls;

namespace FA.UIFrameShared
{
    /// <summary>
    /// Interaction logic for ErrorLogView.xaml
    /// </summary>
    public partial class ErrorLogView : UserControl
    {
        public ErrorLogView()
        {
            InitializeComponent();
            this.DataContext = new ErrorLogViewModel();
        }
    }
}
