/*
 * A tab item that carries a HasNotifications flag and a NotificationSeverity value for styles to
 * show, cleared when the tab's selection changes. The static constructor registers both properties
 * and a default style key. It also overrides IsSelected metadata with a change callback and a
 * coerce callback. The change callback resets both values, and the coerce callback resets them
 * for a selected tab whose IsSelected is set again, keeping the proposed value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FA.UIFrameShared.CustomControls
{
    /// <summary>
    /// The Notifying TabItem
    /// </summary>
    public class NotifyingTabItem : TabItem
    {
        /// <summary>
        /// The Has Notifications Flag DependencyProperty
        /// </summary>
        public static DependencyProperty HasNotificationsProperty;

        /// <summary>
        /// The Notification Severity DependencyProperty
        /// </summary>
        public static DependencyProperty NotificationSeverityProperty;

 
        /// <summary>
        /// Initializes static members of the <see cref="NotifyingTabItem"/> class.
        /// </summary>
        /// <remarks>Everything in the Static Constructor should be exectues ONCE
        /// for the Type and is done automatically by the CLR.</remarks>
        static NotifyingTabItem()
        {
            //Registers the properties
            NotifyingTabItem.HasNotificationsProperty =
                DependencyProperty.Register("HasNotifications", typeof(bool), typeof(NotifyingTabItem));

            // Both properties are registered without metadata, so HasNotifications starts as false
            // and NotificationSeverity starts at the enum's zero value.
            NotifyingTabItem.NotificationSeverityProperty =
                DependencyProperty.Register("NotificationSeverity", typeof(NotificationSeverity), typeof(NotifyingTabItem));

            // Lets a theme style keyed on this type supply the tab's look, for example a marker
            // bound to HasNotifications.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(NotifyingTabItem),
                new FrameworkPropertyMetadata(typeof(NotifyingTabItem)));

            // This hooks the selection changes of the TabItem
            IsSelectedProperty.OverrideMetadata(typeof(NotifyingTabItem),
                                                new FrameworkPropertyMetadata(
                                                    false,
                                                    IsSelectedChanged,
                                                    CoerceHasNotifications));
        }

        /// <summary>
        /// Coerces the has notifications.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="baseValue">The value.</param>
        /// <returns>Object.</returns>
        private static object CoerceHasNotifications(DependencyObject d, object baseValue)
        {
            // This callback coerces IsSelected, not HasNotifications: the proposed IsSelected value
            // always passes through, and a tab that is already selected has its notifications cleared.
            NotifyingTabItem item = d as NotifyingTabItem;

            // Clear notifications upon selecting the tab
            if (item.IsSelected)
            {
                item.HasNotifications = false;
                item.NotificationSeverity = NotificationSeverity.NotSevere;
            }

            return baseValue;
        }

        /// <summary>
        /// If we are Selected then clear the notifications!
        /// </summary>
        /// <param name="sender">Who raised the event</param>
        /// <param name="e">The event arguments</param>
        private static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            NotifyingTabItem item = sender as NotifyingTabItem;
            if (item != null)
            {
                // Clear the HasNotifications state when the tab is selected
                if ((bool)e.NewValue || (item.HasNotifications && !(bool)e.NewValue))
                {
                    item.HasNotifications = false;
                    item.NotificationSeverity = NotificationSeverity.NotSevere;
                }
            }
        }

        #region public properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance has notifications.
        /// </summary>
        /// <value><c>true</c> if this instance has notifications; otherwise, <c>false</c>.</value>
        public bool HasNotifications
        {
            get
            {
                // The CLR wrappers just forward to the dependency properties, so bindings and
                // styles that set the property directly skip these accessors.
                return (bool)GetValue(NotifyingTabItem.HasNotificationsProperty);
            }
            set
            {
                SetValue(NotifyingTabItem.HasNotificationsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the notification severity.
        /// </summary>
        /// <value>The notification severity.</value>
        public NotificationSeverity NotificationSeverity
        {
            get
            {
                return (NotificationSeverity)GetValue(NotifyingTabItem.NotificationSeverityProperty);
            }
            set
            {
                SetValue(NotifyingTabItem.NotificationSeverityProperty, value);
            }
        }
        #endregion public properties
    }
}
