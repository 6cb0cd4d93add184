/*
 * A TabControl whose generated tab containers are NotifyingTabItem instances, so every tab carries
 * the notification flag and severity that a style can show. It also registers its own default
 * style key.
 */
using System.Windows;
using System.Windows.Controls;

namespace FA.UIFrameShared.CustomControls
{
    /// <summary>
    /// The Notifying TabControl
    /// </summary>
    public class NotifyingTabControl : TabControl
    {
        /// <summary>
        /// Initializes the <see cref="NotifyingTabControl"/> class.
        /// </summary>
        static NotifyingTabControl()
        {
            // Lets a theme style keyed on this type replace the inherited TabControl style.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(NotifyingTabControl),
                new FrameworkPropertyMetadata(typeof(NotifyingTabControl)));
        }

        /// <summary>
        /// Returns a <see cref="T:System.Windows.DependencyObject"/> that is a <see cref="T:System.Windows.Controls.TabItem"/>. The <see cref="T:System.Windows.Controls.TabControl"/> calls this function to create an item container for each item in its <see cref="P:System.Windows.Controls.ItemsControl.Items"/> collection.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Windows.Controls.TabItem"/> that is used as a container for layout and for generating <see cref="I:System.Windows.Data.CollectionView"/> notifications.
        /// </returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // The base class treats items that are already TabItems as their own containers, so
            // only other items are wrapped in a new NotifyingTabItem.
            return new NotifyingTabItem();
        }
    }
}
