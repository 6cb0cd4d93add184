/*
 * Shows a details string in a window by passing it to a DetailsWindowViewModel as the data
 * context. The close button handler closes the window.
 */
using System.Windows;

namespace FA.UIFrameShared
{
    /// <summary>
    /// Interaction logic for DetailWindow.xaml
    /// </summary>
    public partial class DetailWindow : Window
    {
        public DetailWindow(string details)
        {
            InitializeComponent();
            this.DataContext = new DetailsWindowViewModel(details);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
