/*
 * Collects trace log entries for the event viewer, exposes them and a selection to data binding,
 * and offers clear, export and copy commands. AddTraceInfo is the entry point: it appends an
 * entry. For Error or Fatal entries it also feeds a shared pop-up TraceLogWindow and raises a
 * Severe notification; other entries raise NotSevere. CanExport and CanClear follow whether the
 * collection holds any entries, and Clear resets both. Export asks for a path with a save dialog
 * under an application-data "Trace" folder and writes one tab-separated line per entry. Copy puts
 * the selected entries on the clipboard in the same format.
 */
using Logging;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using System.Collections.Concurrent;
using System.Windows.Threading;
using System.Text;
using Welbetor.Fa.Config.Utility.UISettingsConfiguration;
using System.ComponentModel;
using Welbetor.ResourceLibrary.DTMWorks.Properties;
using FA.CommonUtil.Controls;
using FA.ServiceClients;
using FA.CommonUtil.Utility;
using System.IO;

namespace FA.UIFrameShared.EventViewer
{
    /// <summary>
    /// Event Log Explorer Model for WPF using MVVM pattern. 
    /// It encapsulate all business logic used in Event Log Explorer UI presentation 
    /// and interact with UI presentation using up WPF binding mechanism.
    /// </summary>
    public class TraceViewModel : ModelBase, IExportable, INotify
    {
        // Designates any increased notificaion in the Error View
        public event NotificationsHandler Notify = null;
        /// <summary>
        /// Both flags are recomputed from the collection count after each add and set to false by
        /// Clear.
        /// </summary>
        bool mCanExport;
        bool mCanClear;

        ObservableCollection<TraceLoggerInfo> mTraceLoggerInfoCollection;
        /// <summary>
        /// This class does not fill this collection. Copy reads it, and the Copy command is enabled
        /// only while it holds at least one entry.
        /// </summary>
        ObservableCollection<TraceLoggerInfo> mSelectedTraces = new ObservableCollection<TraceLoggerInfo>();

        ICommand mClear;
        ICommand mExport;
        ICommand mCopy;

        /// <summary>
        /// A single pop-up is reused across errors. It is created on the first Error or Fatal entry
        /// that passes the ShowErrorWindow check.
        /// </summary>
        TraceLogWindow traceWindow;
        /// <summary>
        /// True while the pop-up is visible. The window's Closing handler resets it to false.
        /// </summary>
        bool isShown;
        readonly string SHOWERRORWINDOWKEY = "ShowErrorWindow";

        /// <summary>
        /// Indicates if the Log data grid can be exported to a file
        /// </summary>
        public bool CanExport
        {
            get { return mCanExport; }
            private set
            {
                mCanExport = value;
                OnPropertyChanged("CanExport");
            }
        }

        /// <summary>
        /// Indicates if the Log data grid can be cleared
        /// </summary>
        public bool CanClear
        {
            get { return mCanClear; }
            private set
            {
                mCanClear = value;
                OnPropertyChanged("CanClear");
            }
        }

        /// <summary>
        /// Gets the Export command.
        /// </summary>
        public ICommand Export
        {
            get
            {
                if (mExport == null)
                    mExport = new RelayCommand(cmd => this.ExportToFile());

                return mExport;
            }
        }

        /// <summary>
        /// Gets the Clear command.
        /// </summary>
        public ICommand ClearTrace
        {
            get
            {
                if (mClear == null)
                    mClear = new RelayCommand(cmd => this.Clear());

                return mClear;
            }
        }

        public string Title
        {
            get { return Resources.IDS_TRACE; }
        }

        public ObservableCollection<TraceLoggerInfo> SelectedTraces
        {
            get
            {
                return mSelectedTraces;
            }
        }

        /// <summary>
        /// Gets the Copy command.
        /// </summary>
        public ICommand Copy
        {
            get
            {
                if (mCopy == null)
                    mCopy = new RelayCommand(cmd => ExecuteCopy(), o => (SelectedTraces.Count > 0));

                return mCopy;
            }
        }

        public ObservableCollection<TraceLoggerInfo> TraceLoggerInfoCollection
        {
            get
            {
                if (mTraceLoggerInfoCollection == null)
                    mTraceLoggerInfoCollection = new ObservableCollection<TraceLoggerInfo>();

                return mTraceLoggerInfoCollection;
            }
        }

        void ShowTraceWindow(TraceLoggerInfo trace)
        {
            // The pop-up is opened for an error only when the ShowErrorWindow setting is on or the
            // window is already showing. With the setting off, errors still append to a window
            // that is already open.
            bool showErrWindow = UISettingsUtility.Instance.ShowErrorWindow;
            if (!showErrWindow && !isShown)
                return;

            if (traceWindow == null)
            {
                traceWindow = new TraceLogWindow();
                traceWindow.Owner = Application.Current.MainWindow;
                traceWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                traceWindow.Show();
                isShown = true;

                // Closing is cancelled and the window is hidden instead, so the same instance and
                // this handler persist. Its text is cleared so the next showing starts empty, and
                // focus returns to the owner.
                traceWindow.Closing += new CancelEventHandler((sender, e) =>
                    {
                        e.Cancel = true;
                        (sender as Window).Hide();
                        isShown = false;

                        traceWindow.ClearLogs();
                        (sender as Window).Owner.Activate();
                    });
            }

            // Reopens a window that was hidden through its Closing handler when the next
            // qualifying error arrives.
            if (!isShown)
            {
                traceWindow.Show();
                isShown = true;
            }

            traceWindow.AddError(trace);
            traceWindow.Activate();
        }

        /// <summary>
        /// Add trace log to trace collection in event viewer.
        /// </summary>
        /// <param name="trace">TraceLoggerInfo object.</param>
        public void AddTraceInfo(TraceLoggerInfo trace)
        {
            // A null trace adds nothing and raises no notification, but the flags below are still
            // recomputed.
            if (trace != null)
            {
                TraceLoggerInfoCollection.Add(trace);

                // Only Error and Fatal entries open the pop-up and count as Severe; every other
                // event type notifies NotSevere.
                if (trace.EventType == FATraceEventType.Error || trace.EventType == FATraceEventType.Fatal)
                {
                    ShowTraceWindow(trace);
                    OnNotify(NotificationSeverity.Severe);
                }
                else
                {
                    OnNotify(NotificationSeverity.NotSevere);
                }
            }

            // For example, the first entry gives Count 1, so both flags become true and the bound
            // controls enable.
            CanExport = TraceLoggerInfoCollection.Count > 0;
            CanClear = TraceLoggerInfoCollection.Count > 0;
        }

        /// <summary>
        /// Export to file using Background thread
        /// </summary>
        public void ExportToFile()
        {
            if (TraceLoggerInfoCollection.Count > 0)
            {

                Logger.LogInternalMessage(InternalLogCategory.Informational, this.GetType().FullName, "ExportToFile() - Begin", string.Empty);

                Action ExportAction = () => BackgroundExport();
                // Invoke does not return until BackgroundExport has finished, so the End message
                // is logged after the dialog closes and the file is written.
                Dispatcher.CurrentDispatcher.Invoke(ExportAction, DispatcherPriority.Background, new object[0]);

                Logger.LogInternalMessage(InternalLogCategory.Informational, this.GetType().FullName, "ExportToFile() - End", string.Empty);
            }
            else
                Logger.LogInternalMessage(InternalLogCategory.Informational, this.GetType().FullName, "ExportToFile() - Trace Logger Information Collection is EMPTY.  No file is exported. ", string.Empty);
        }

        private void ExecuteCopy()
        {
            StringBuilder sb = new StringBuilder();
            foreach (TraceLoggerInfo trace in SelectedTraces)
            {
                // Each line holds the event type, timestamp, label and message separated by tabs,
                // in the selection's order.
                sb.AppendFormat("{0}\t{1}\t{2}\t{3}", trace.EventType, trace.TimeStamp, trace.DtmLabel, trace.Message);
                sb.AppendLine();
            }

            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Clear Trace log
        /// </summary>
        private void Clear()
        {
            TraceLoggerInfoCollection.Clear();
            // Only the main collection is emptied here; SelectedTraces is not touched.
            CanClear = false;
            CanExport = false;
        }

        /// <summary>
        /// Background export to file
        /// </summary>
        private void BackgroundExport()
        {
            // The default name is the local time as year-month-day, an underscore, then
            // hour-minute-second, followed by the .FdtTrace extension.
            string fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".FdtTrace";
            string traceAppDataPath = PathUtility.GetDtmWorksAppDataPath();


            // If the application-data folder does not exist, the method returns without showing a
            // dialog or a message.
            if (Directory.Exists(traceAppDataPath))
            {
                // The Trace subfolder is created on demand so the dialog can open in it.
                traceAppDataPath = Path.Combine(traceAppDataPath, "Trace");
                if (!Directory.Exists(traceAppDataPath))
                    Directory.CreateDirectory(traceAppDataPath);

                System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
                fileDialog.InitialDirectory = traceAppDataPath;
                fileDialog.Filter = "(*.FdtTrace) | *.FdtTrace";
                fileDialog.DefaultExt = "FdtTrace";
                fileDialog.RestoreDirectory = true;
                fileDialog.FileName = fileName;

                // Cancelling the dialog ends the export with nothing written.
                if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                string filePath = fileDialog.FileName;

                try
                {
                    // Passing false overwrites any existing file; the text is written as UTF-16
                    // (Encoding.Unicode).
                    using (StreamWriter file = new StreamWriter(filePath, false, Encoding.Unicode))
                    {
                        foreach (TraceLoggerInfo trace in TraceLoggerInfoCollection)
                        {
                            string formatedLine = string.Format("{0}\t{1}\t{2}\t{3}",
                                trace.EventType, trace.TimeStamp, trace.DtmLabel, trace.Message);

                            if (!string.IsNullOrEmpty(formatedLine))
                                file.WriteLine(formatedLine);
                        }

                    }
                    // On success, the chosen path is reported to the user in an information box.
                    FA.CommonUtil.Controls.CustomMessageBox.Show(null, string.Format("{0} {1}", Resources.IDS_TRACE_LOCATION, filePath), "", MessageType.Information);

                }
                catch (Exception ex)
                {

                    // Any exception from writing is logged and shown in an error box instead of
                    // propagating to the caller.
                    Logger.LogInternalMessage(InternalLogCategory.Informational, this.GetType().FullName, string.Format("BackgroundExport() - {0}", ex.Message), string.Empty);
                    FA.CommonUtil.Controls.CustomMessageBox.Show(null, ex.Message, "", MessageType.Error);
                }
            }
        }

        void OnNotify(NotificationSeverity severity)
        {
            if (Notify != null)
                Notify(severity);
        }

    }
}
