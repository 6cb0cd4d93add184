/*
 * A TabControl whose generated tab containers are NotifyingTabItem instances, so every tab carries
 * the notification flag and severity that a style can show, bound two-way to its item's own. It
 * also registers its own default style key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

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

        /// <summary>
        /// Prepares a generated tab for its item: binds the tab's notification flag and severity
        /// two-way to the item's own, as the tab's local values, so that a tab cleared when it is
        /// selected clears its item too and stays joined to it.
        /// </summary>
        /// <param name="element">The tab that shows the item.</param>
        /// <param name="item">The item.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // Bound first, so that a tab selected while it is prepared clears its item too.
            NotifyingTabItem tab = element as NotifyingTabItem;
            if (tab != null && tab != item)
            {
                tab.SetBinding(NotifyingTabItem.HasNotificationsProperty,
                               new Binding("HasNotifications") { Source = item, Mode = BindingMode.TwoWay });
                tab.SetBinding(NotifyingTabItem.NotificationSeverityProperty,
                               new Binding("NotificationSeverity") { Source = item, Mode = BindingMode.TwoWay });
            }

            base.PrepareContainerForItemOverride(element, item);
        }
    }
}
