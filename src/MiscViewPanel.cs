using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;


namespace FA.UIFrameShared
{
    /// <summary>
    /// Encapsulates a misc view panel with its content and notification state.
    /// </summary>
    public sealed class MiscViewPanel : INotifyPropertyChanged, INotify
    {

        #region Fields

        private string mTitle;

        private UIElement mContent;

        #endregion //Fields

        #region Events

        public event OnMiscViewCloseUnpin OnMiscViewCloseUnpinEvent;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //Events


        public bool HasNotifications
        {
            get
            {
                return hasNotifications;
            }
            set
            {
                if (hasNotifications != value)
                {
                    this.hasNotifications = value;
                    this.OnPropertyChanged("HasNotifications");
                }
            }
        }

        public NotificationSeverity NotificationSeverity
        {
            get
            {
                return notificationSeverity;
            }
            set
            {
                if (notificationSeverity != value)
                {
                    this.notificationSeverity = value;
                    this.OnPropertyChanged("NotificationSeverity");
                }
            }
        }

        /// <summary>
        /// Gets the icon of the MiscView.
        /// </summary>
        public BitmapImage PanelIcon { get; private set; }

        /// <summary>
        /// Gets the unique id of the MiscView.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets the content of the MiscView.
        /// </summary>
        public UIElement Content
        {
            get
            {
                return mContent;
            }
            private set
            {
                mContent = value;
            }
        }

        #region CTor

        /// <summary>
        /// Creates a MiscView, encapsulating the actual view implemented by the content.
        /// </summary>
        /// <param name="title">The misc view title.</param>
        /// <param name="content">The misc view presented content.</param>
        /// <param name="id">The misc view programmatic ID.</param>
        /// <param name="source">The path to the misc view icon source.</param>
        public MiscViewPanel(string title, FrameworkElement content, string id, string source)
        {
            Id = id;
            mTitle = title;

            MiscViewPanelContentView miscContent = new MiscViewPanelContentView(title, content);
            miscContent.btnClosePanel.Click += new System.Windows.RoutedEventHandler(ClosePanel_Click);
            miscContent.btnUnpinPanel.Click += new System.Windows.RoutedEventHandler(UnpinPanel_Click);

            // Connect up the notifications handlers
            INotify notifyingContent = content.DataContext as INotify;

            if (notifyingContent != null)
            {
                notifyingContent.Notify += NotificationsHandler;
            }

            Content = miscContent;

            PanelIcon = new BitmapImage(new Uri(source, UriKind.RelativeOrAbsolute));
        }

        #endregion //CTor

        private void NotificationsHandler(NotificationSeverity severity)
        {
            HasNotifications = true;
            if (NotificationSeverity != NotificationSeverity.Severe)
            {
                this.NotificationSeverity = severity;
            }
            OnNotify(severity);
        }

        /// <summary>
        /// Closes the MiscView panel.
        /// </summary>
        private void ClosePanel_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnMiscViewCloseUnpinEvent != null)
            {
                this.OnMiscViewCloseUnpinEvent(new MiscViewEventArgs()
                {
                    MiscView = this,
                    EventType = MiscViewEventType.Close
                });
            }
        }

        /// <summary>
        /// Unpins the MiscView panel.
        /// </summary>
        private void UnpinPanel_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnMiscViewCloseUnpinEvent != null)
            {
                this.OnMiscViewCloseUnpinEvent(new MiscViewEventArgs()
                {
                    MiscView = this,
                    EventType = MiscViewEventType.Unpin
                });
            }
        }

        #region Object Member Override

        /// <summary>
        /// Returns the text name of this MiscView instance
        /// </summary>
        public override string ToString()
        {
            string title = mTitle;
            if (string.IsNullOrEmpty(title))
                title = base.ToString();

            return title;
        }

        #endregion //Object Member Override


        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region INotify Members

        public event NotificationsHandler Notify = null;
        private bool hasNotifications;
        private NotificationSeverity notificationSeverity;

        /// <summary>
        /// Called when there is a change to the Indication / Error
        /// </summary>
        /// <param name="severity">The severity of the indication or error</param>
        void OnNotify(NotificationSeverity severity)
        {
            if (Notify != null)
                Notify(severity);
        }

        #endregion //INotify Members
    }
}
