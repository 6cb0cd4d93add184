/*
 * Hosts the trace and audit-trail view models for an event viewer and connects them to log
 * notifications from two service client providers: the default one and the one obtained with the
 * "fdt1" key. The constructor subscribes each child's add method to the trace and audit events of
 * both providers. Dispose removes those same handlers, so it must be called to detach them. Child
 * view models are created on first access, and their Notify events are forwarded through this
 * object's own Notify event. Changing SelectedView scrolls the selected tab's event view to its
 * end.
 */
using System;
using System.Windows.Controls;
using Welbetor.ResourceLibrary.DTMWorks.Properties;
using FA.ServiceClients;
using FA.UIFrameCore;

namespace FA.UIFrameShared.EventViewer
{
    public class EventViewerViewModel : IDisposable, INotify
    {
        /// <summary>
        /// Raised with the severity relayed from either child view model. It stays null until a
        /// listener attaches.
        /// </summary>
        public event NotificationsHandler Notify = null;
        #region Fields

        /// <summary>
        /// Returned by ToString, which falls back to the type name when this resource string is
        /// null or empty.
        /// </summary>
        private string mTitle = Resources.IDS_EVENTVIEWER;
        private TraceViewModel mTraceViewModel;
        private AuditTrailViewModel mAuditTrailViewModel;
        private object mSelectedView;

        #endregion //Fields

        #region CTor
        public EventViewerViewModel()
            : base()
        {
            // Subscribing reads the TraceViewModel and AuditTrailViewModel properties, so both
            // children are created during construction.
            Subscribe();
        }

        /// <summary>
        /// Subscribe to any events in here
        /// </summary>
        private void Subscribe()
        {
            IServiceClientProvider scProvider = UIFrameCore.UIFrameCore.Instance.ServiceClientProvider;
            // Both providers are looked up before the try block, so only failures raised while
            // attaching handlers are caught below.
            IServiceClientProvider fdtScProvider = UIFrameCore.UIFrameCore.Instance.GetServiceClientProvider("fdt1");
            try
            {
                //Suscribe for trace and audit trail object notifications from BL 
                scProvider.FrameLogger.BLTraceLogReceivedHandlerEvent += TraceViewModel.AddTraceInfo;
                // The same handler is attached on both providers, so trace entries from either one
                // end up in the single TraceViewModel collection.
                fdtScProvider.FrameLogger.BLTraceLogReceivedHandlerEvent += TraceViewModel.AddTraceInfo;

                scProvider.FrameLogger.BLAuditLogReceivedHandlerEvent += AuditTrailViewModel.AddAuditTrailInfo;
                fdtScProvider.FrameLogger.BLAuditLogReceivedHandlerEvent += AuditTrailViewModel.AddAuditTrailInfo;
            }
            catch (FAServerNotFoundException)
            {
                // A missing server is logged as informational instead of propagating. Any handlers
                // attached before the exception stay attached.
                Logging.Logger.LogInternalMessage(Logging.InternalLogCategory.Informational, "DTMWorks Server has been shutdown.", "EventViewer.EventViewerViewModel", "Subscribe()");
            }
        }



        /// <summary>
        /// Unsubscribe to all suscriptions in here
        /// </summary>
        private void Unsubscribe()
        {

            IServiceClientProvider scProvider = UIFrameCore.UIFrameCore.Instance.ServiceClientProvider;
            IServiceClientProvider fdtScProvider = UIFrameCore.UIFrameCore.Instance.GetServiceClientProvider("fdt1");
            try
            {
                // Removes the delegates added in Subscribe; they target the same child instances,
                // so the removals match them.
                scProvider.FrameLogger.BLTraceLogReceivedHandlerEvent -= TraceViewModel.AddTraceInfo;
                fdtScProvider.FrameLogger.BLTraceLogReceivedHandlerEvent -= TraceViewModel.AddTraceInfo;
                scProvider.FrameLogger.BLAuditLogReceivedHandlerEvent -= AuditTrailViewModel.AddAuditTrailInfo;
                fdtScProvider.FrameLogger.BLAuditLogReceivedHandlerEvent -= AuditTrailViewModel.AddAuditTrailInfo;
            }
            catch (FAServerNotFoundException)
            {
                Logging.Logger.LogInternalMessage(Logging.InternalLogCategory.Informational, "DTMWorks Server has been shutdown.", "EventViewer.EventViewerViewModel", "Unsubscribe()");
            }
        }



        #endregion //CTor

        #region Properties


        public object SelectedView
        {
            get { return mSelectedView; }
            set
            {
                // This is a reference comparison, so assigning the same object again does not
                // trigger a scroll.
                if (mSelectedView != value)
                {
                    mSelectedView = value;
                    UpdateEventViewerView();
                }
            }
        }


        public AuditTrailViewModel AuditTrailViewModel
        {
            get
            {
                if (mAuditTrailViewModel == null)
                {
                    mAuditTrailViewModel = new AuditTrailViewModel();
                    // Forwards the child's notifications to this object's Notify event via
                    // NotificationsHandler.
                    mAuditTrailViewModel.Notify += NotificationsHandler;
                }

                return mAuditTrailViewModel;
            }
        }

        public TraceViewModel TraceViewModel
        {
            get
            {
                if (mTraceViewModel == null)
                {
                    mTraceViewModel = new TraceViewModel();
                    mTraceViewModel.Notify += NotificationsHandler;
                }
                return mTraceViewModel;
            }
        }
        #endregion // Properties

        #region IDisposable Members

        private void UpdateEventViewerView()
        {
            // Only a TabItem whose Content implements IEventView is scrolled; any other value,
            // including null, is ignored.
            var selectedView = SelectedView as TabItem;
            if (selectedView != null && selectedView.Content is IEventView)
            {
                ((IEventView)selectedView.Content).GoToEnd();
            }
        }

        private void NotificationsHandler(NotificationSeverity severity)
        {
            OnNotify(severity);
        }

        /// <summary>
        /// Only the log handlers are detached; the child view models and their Notify subscriptions
        /// are left as they are.
        /// </summary>
        public void Dispose()
        {
            Unsubscribe();
        }

        #endregion //IDisposable MembersAttachEvents

        #region Object Member Override

        public override string ToString()
        {
            string title = mTitle;
            if (string.IsNullOrEmpty(title))
                title = base.ToString();

            return title;
        }

        #endregion //Object Member Override

        #region INotify Members

        /// <summary>
        /// Notify is raised only when at least one handler is attached; with no listener, the
        /// severity is dropped.
        /// </summary>
        void OnNotify(NotificationSeverity severity)
        {
            if (Notify != null)
                Notify(severity);
        }

        #endregion //INotify Members

    }
}
