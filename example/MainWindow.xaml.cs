/*
 * Hosts an event viewer panel and an error log panel in one side-panel container, and lets the
 * left-hand buttons stand in for the business-logic server. Trace and audit clicks travel through
 * a FrameLogger of the shared frame core and reach only the views subscribed to that provider. The
 * default provider and the "fdt1" provider each own a separate FrameLogger. The failed-operation
 * click skips FrameLogger and writes straight into the error log's view model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using FA.CommonUtil.Controls;
using FA.ServiceClients.ProxyClient;
using FA.UIFrameShared.EventViewer;
using Frame = FA.UIFrameCore.UIFrameCore;

namespace FA.UIFrameShared.Example
{
    /// <summary>
    /// Does the frame application's part: hosts the side panels, and plays the business-logic
    /// server with the buttons on the left.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// A pack URI into the application's resources, shared as the icon of both panels.
        /// </summary>
        private const string PlaceholderIcon = "pack://application:,,,/Blank.png";

        /// <summary>
        /// Kept as a field so FailedOperation_Click reaches the very view shown in the panel; that
        /// click casts its DataContext to ErrorLogViewModel and throws InvalidCastException if it
        /// holds anything else.
        /// </summary>
        private readonly ErrorLogView mErrorLogView = new ErrorLogView();

        public MainWindow()
        {
            // Must run before panelContainer is used, since this call assigns that XAML-declared
            // field and it is null until then.
            InitializeComponent();

            var container = new MiscViewPanelContainerViewModel();
            panelContainer.DataContext = container;

            var eventViewer = new SharedEventViewerView { DataContext = new EventViewerViewModel() };
            // The event viewer panel takes its title from its view model's ToString, while the
            // error log panel gets a fixed title.
            container.AddPanelToContainer(new MiscViewPanel(eventViewer.DataContext.ToString(), eventViewer, "EventViewer", PlaceholderIcon));
            container.AddPanelToContainer(new MiscViewPanel("Error Log", mErrorLogView, "ErrorLog", PlaceholderIcon));
        }

        private void InformationTrace_Click(object sender, RoutedEventArgs e)
        {
            // FrameLogger raises its event only when a subscriber exists, so with none attached
            // the trace is silently dropped.
            Frame.Instance.ServiceClientProvider.FrameLogger.BLTraceLogReceived(new TraceLoggerInfo
            {
                TimeStamp = DateTime.Now, DtmLabel = "Device 1", Message = "Device is online.", EventType = FATraceEventType.Information
            });
        }

        private void ErrorTrace_Click(object sender, RoutedEventArgs e)
        {
            // The "fdt1" provider is created on the first click and the same one is reused
            // afterwards; its FrameLogger is not the default provider's.
            Frame.Instance.GetServiceClientProvider("fdt1").FrameLogger.BLTraceLogReceived(new TraceLoggerInfo
            {
                TimeStamp = DateTime.Now, DtmLabel = "Device 2", Message = "Communication lost.", EventType = FATraceEventType.Error
            });
        }

        private void AuditEntry_Click(object sender, RoutedEventArgs e)
        {
            Frame.Instance.ServiceClientProvider.FrameLogger.BLAuditLogReceived(new AuditTrailLoggerInfo
            {
                TimeStamp = DateTime.Now,
                DtmLabel = "Device 1",
                AuditTrailNotifications = new List<FAAuditTrailNotification>
                {
                    new FAAuditTrailNotification { AuditMessage = "Parameter 'Range' changed from 10 to 20." }
                }
            });
        }

        /// <summary>
        /// The invariant "s" pattern writes a sortable time stamp that does not depend on the
        /// user's culture.
        /// </summary>
        private void FailedOperation_Click(object sender, RoutedEventArgs e)
        {
            ((ErrorLogViewModel)mErrorLogView.DataContext).UpdateErrorLog("Device 1", new FAOperationStatusInfo
            {
                Status = OperationStatus.Failed,
                Error = new FAErrorInfo
                {
                    TimeStamp = DateTime.Now.ToString("s", CultureInfo.InvariantCulture),
                    ErrorCode = "E1001",
                    Reason = "Download failed",
                    Description = "The device did not answer.",
                    StackTraceMessage = Environment.StackTrace
                }
            });
        }

        private void Details_Click(object sender, RoutedEventArgs e)
        {
            // Show returns at once without blocking, and setting Owner keeps the detail window
            // above this one and closes it along with it.
            new DetailWindow(Environment.StackTrace) { Owner = this }.Show();
        }
    }
}
