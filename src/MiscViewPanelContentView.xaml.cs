/*
 * Wraps a panel's content with a caption: the constructor puts the title into the Title element
 * and the given element into MiscViewPanelContent.
 */
using System.Windows;
using System.Windows.Controls;

namespace FA.UIFrameShared
{
    /// <summary>
    /// Interaction logic for MiscViewPanelContentView.xaml
    /// </summary>
    public partial class MiscViewPanelContentView : UserControl
    {
        public MiscViewPanelContentView(string title, UIElement content)
        {
            InitializeComponent();

            this.Title.Content = title;
            this.MiscViewPanelContent.Content = content;
        }
    }
}
