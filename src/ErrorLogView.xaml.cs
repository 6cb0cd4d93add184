using System.Windows.Controls;
using FA.UIFrameShared.EventViewer;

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

        /// <summary>
        /// Keeps the view model's SelectedErrors in step with the grid's selection.
        /// </summary>
        private void Errors_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ErrorLogViewModel)this.DataContext).SelectedErrors.ApplySelectionChange(e);
        }
    }
}
