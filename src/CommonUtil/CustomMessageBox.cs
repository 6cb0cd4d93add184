using System.Windows;

namespace FA.CommonUtil.Controls
{
    /// <summary>
    /// Kind of a message, named after the image that the message box shows with it.
    /// </summary>
    public enum MessageType
    {
        Information = MessageBoxImage.Information,
        Error = MessageBoxImage.Error
    }

    /// <summary>
    /// Shows the frame's messages in a WPF message box.
    /// </summary>
    public static class CustomMessageBox
    {
        public static void Show(Window owner, string text, string caption, MessageType type)
        {
            if (owner == null)
                MessageBox.Show(text, caption, MessageBoxButton.OK, (MessageBoxImage)type);
            else
                MessageBox.Show(owner, text, caption, MessageBoxButton.OK, (MessageBoxImage)type);
        }
    }
}
