using System;

namespace FA.UIFrameShared
{
    /// <summary>
    /// Enum to determine the severity of a notification
    /// </summary>
    public enum NotificationSeverity
    {
        Severe,
        NotSevere
    }

    /// <summary>
    /// Determines the three possible type of wizard's page.
    /// </summary>
    public enum WizardPageType
    {
        /// <summary>
        /// Blank type of wizard's page.
        /// </summary>
        Blank,
        /// <summary>
        /// Exterior type of wizard's page.
        /// </summary>
        Exterior,
        /// <summary>
        /// Interior type of wizard's page.
        /// </summary>
        Interior
    }

    /// <summary>
    /// Determines Button visibility of page during operation.
    /// </summary>
    public enum WizardPageButtonVisibility
    {
        /// <summary>
        /// Inherit the visibility value of parent Visibility object.
        /// </summary>
        Inherit,
        /// <summary>
        /// The element is not visible, and it does not take part in layout.
        /// </summary>
        Collapsed,
        /// <summary>
        /// The element is not visible, but it still takes up space in layout.
        /// </summary>
        Hidden,
        /// <summary>
        /// The element is visible.
        /// </summary>
        Visible
    }
}
