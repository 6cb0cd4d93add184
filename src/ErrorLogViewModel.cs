/*
 * Collects operation status entries for a fault view and offers bound commands to clear them, copy
 * the selected ones to the clipboard and export all of them to a file. Entries arrive through
 * UpdateErrorLog, which reformats the timestamp, adds the entry to Errors, raises Notify as Severe
 * and enables the clear and export flags. Clear empties Errors and turns both flags off again.
 * Export goes through ExportToFile, which hands BackgroundExport to the current thread's
 * dispatcher; BackgroundExport asks for a target path and writes one tab-separated line per entry.
 * Choosing a status filter rewrites Errors in place rather than keeping a separate filtered view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using FA.CommonUtil.Controls;
using FA.CommonUtil.Utility;
using FA.ServiceClients.ProxyClient;
using Logging;
using Welbetor.ResourceLibrary.DTMWorks.Properties;

namespace FA.UIFrameShared
{
    /// <summary>
    /// Interface which defines the Notify event
    /// </summary>
    internal interface INotify
    {
        /// <summary>
        /// Raised with a severity each time the implementer wants listeners to react to new
        /// content.
        /// </summary>
        event NotificationsHandler Notify;
    }
    //Events
    /// <summary>
    /// Notification event handler
    /// </summary>
    /// <param name="severity"></param>
    public delegate void NotificationsHandler(NotificationSeverity severity);

    /// <summary>
    /// This class is used to wrap up current Operation Status Information and its history.
    /// </summary>
    public class ErrorLogViewModel : ModelBase, INotify
    {
        /// <summary>
        /// Created once and never replaced here; only Copy's CanExecute test and ExecuteCopy read
        /// it, so clipboard copies come from this collection and not from Errors.
        /// </summary>
        private ErrorLogCollection mSelectedErrors = new ErrorLogCollection();

        /// <summary>
        /// Event to propagate data binding, button and grid events to listeners
        /// </summary>
        public event NotificationsHandler Notify;
        private ErrorLogCollection mErrors;

        /// <summary>
        /// Built lazily by OperationStatusFilters and then reused, so its two entries are created
        /// only once.
        /// </summary>
        private System.Collections.Generic.List<OperationStatus> mOperationStatusFilters;
        private OperationStatus mSelectedOperationStatus;
        private bool mCanClear;
        private bool mCanExport;

        private System.Windows.Input.ICommand mClear;
        private System.Windows.Input.ICommand mExport;
        private System.Windows.Input.ICommand mCopy;

        public ErrorLogViewModel()
        {
        }

        /// <summary>
        /// Set true by every accepted UpdateErrorLog call and false by Clear; the private setter
        /// raises PropertyChanged so bound buttons refresh.
        /// </summary>
        public bool CanClear
        {
            get => mCanClear;
            private set
            {
                mCanClear = value;
                OnPropertyChanged(nameof(CanClear));
            }
        }

        public bool CanExport
        {
            get => mCanExport;
            private set
            {
                mCanExport = value;
                OnPropertyChanged(nameof(CanExport));
            }
        }

        /// <summary>
        /// Command to export fault log to file.
        /// </summary>
        public ICommand Export
        {
            get
            {
                // The RelayCommand is created on first read and cached, so every binding gets the
                // same instance; no CanExecute is passed, so emptiness is checked inside
                // ExportToFile instead.
                return mExport
                    ?? (mExport = new RelayCommand(cmd =>
                        {
                            this.ExportToFile();
                        }));
            }
        }

        /// <summary>
        /// Command to clear errors.
        /// </summary>
        public ICommand ClearErrors
        {
            get
            {
                return mClear
                    ?? (mClear = new RelayCommand(cmd =>
                        {
                            this.Clear();
                        }));
            }
        }

        /// <summary>
        /// Gets or sets active operation status's filter
        /// </summary>
        public OperationStatus SelectedOperationStatus
        {
            get { return mSelectedOperationStatus; }
            set
            {
                // Setting the filter immediately rewrites Errors through UpdateErrorsCollection.
                mSelectedOperationStatus = value;
                UpdateErrorsCollection();
            }
        }

        /// <summary>
        /// List of available operation status's filter view
        /// </summary>
        public List<OperationStatus> OperationStatusFilters
        {
            get
            {
                // Succeeded and Failed are the only filter choices offered.
                if (mOperationStatusFilters == null)
                {
                    mOperationStatusFilters = new List<OperationStatus>();
                    mOperationStatusFilters.Add(OperationStatus.Succeeded);
                    mOperationStatusFilters.Add(OperationStatus.Failed);
                }

                return mOperationStatusFilters;
            }
        }

        /// <summary>
        /// Gets or sets list of <see cref="OperationStatus"/> depending on selected status's collection
        /// </summary>
        public ErrorLogCollection Errors
        {
            get
            {
                // Lazy creation means callers always get a non-null collection, and
                // UpdateErrorsCollection relies on this before it uses the field directly.
                if (mErrors == null)
                {
                    mErrors = new ErrorLogCollection();
                }

                return mErrors;
            }
        }
        /// <summary>
        /// Gets or sets selected error log collection
        /// </summary>
        public ErrorLogCollection SelectedErrors
        {
            get { return mSelectedErrors; }
        }

        /// <summary>
        /// Copy fault information to Clipboard, each item separated by tab space
        /// </summary>
        public ICommand Copy
        {
            get
            {
                // CanExecute returns true only while at least one entry is selected, so
                // ExecuteCopy never runs on an empty selection through this command.
                return mCopy
                    ?? (mCopy = new RelayCommand(cmd =>
                    {
                        ExecuteCopy();
                    },
                        o =>
                        {
                            return SelectedErrors.Count > 0;
                        }));
            }
        }

        /// <summary>
        /// Export Fault Data to a text file.
        /// </summary>
        public void ExportToFile()
        {
            // Exports every entry in Errors, not just the selected ones; with no entries nothing
            // is shown to the user and only a trace message is logged.
            if (this.Errors.Count > 0)
            {
                Logger.LogInternalMessage(InternalLogCategory.Trace, typeof(ErrorLogViewModel).FullName, "ExportToFile() - Begin", string.Empty);
                Action exportFile = new Action(BackgroundExport);

                // Invoke waits until BackgroundExport has returned, so the "End" trace is written
                // after the dialog closes and the file is written.
                Dispatcher.CurrentDispatcher.Invoke(exportFile, DispatcherPriority.Background);
                Logger.LogInternalMessage(InternalLogCategory.Trace, typeof(ErrorLogViewModel).FullName, "ExportToFile() - End", string.Empty);
            }
            else
            {
                Logger.LogInternalMessage(InternalLogCategory.Trace, typeof(ErrorLogViewModel).FullName, "ExportToFile() - Error Log Information Collection is EMPTY.  No file is exported. ", string.Empty);
            }
        }

        private void UpdateErrorsCollection()
        {
            // ToList materializes the matches before mErrors is cleared, because the query
            // enumerates that same collection and clearing it first would leave nothing to select.
            IEnumerable<FAOperationStatusInfo> filteredStatusInfo = (from info in Errors
                                                                    where info.Status == this.SelectedOperationStatus
                                                                    select info).ToList();

            // If nothing matches, Errors stays unchanged. Example: two Failed and one Succeeded
            // entry, select Succeeded, and Errors keeps only the Succeeded entry; selecting Failed
            // afterwards finds no match and leaves that one entry in place.
            if (filteredStatusInfo != null && filteredStatusInfo.Count() > 0)
            {
                mErrors.Clear();
                foreach (FAOperationStatusInfo statusInfo in filteredStatusInfo)
                {
                    if (statusInfo != null)
                    {
                        mErrors.Add(statusInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Update error log in Fault View
        /// </summary>
        /// <param name="uniqueDeviceTag"></param>
        /// <param name="operationStatusInfo"></param>
        public void UpdateErrorLog(string uniqueDeviceTag, FAOperationStatusInfo operationStatusInfo)
        {
            if (operationStatusInfo != null)
            {
                // The timestamp is parsed and rewritten in UI culture format on the caller's own
                // object; entries without an error or with an empty timestamp are added as they
                // are.
                if (operationStatusInfo.Error != null && !string.IsNullOrEmpty(operationStatusInfo.Error.TimeStamp))
                {
                    operationStatusInfo.Error.TimeStamp = DateTimeUtil.ToUiCultureDateTimeString(DateTimeUtil.ToDateTime(operationStatusInfo.Error.TimeStamp));
                }

                this.Errors.Add(operationStatusInfo);
                // Every accepted entry raises Severe, whatever its own status.
                this.OnNotify(NotificationSeverity.Severe);
                this.CanClear = true;
                this.CanExport = true;
            }
        }

        /// <summary>
        /// Raise an event of notification with a specified severity
        /// </summary>
        /// <param name="severity"></param>
        private void OnNotify(NotificationSeverity severity)
        {
            // Without subscribers Notify is null, so the check skips the call.
            if (this.Notify != null)
            {
                this.Notify(severity);
            }
        }

        /// <summary>
        /// Clear all fault information in View
        /// </summary>
        private void Clear()
        {
            // SelectedErrors is left untouched, so a copy can still use entries selected before
            // the clear.
            this.Errors.Clear();
            this.CanClear = false;
            this.CanExport = false;
        }

        /// <summary>
        /// Execute copying errors to Clipboard with {tab seperator}
        /// </summary>
        private void ExecuteCopy()
        {
            StringBuilder builder = new StringBuilder();

            foreach (FAOperationStatusInfo info in this.SelectedErrors)
            {
                // Each selected entry gives one line with five tab-separated fields; when Error is
                // null the null-conditional reads yield empty fields, so the line is just four
                // tabs.
                builder.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}", info.Error?.TimeStamp, info.Error?.ErrorCode, info.Error?.Reason, info.Error?.Description, info.Error?.StackTraceMessage);
                builder.AppendLine();
            }

            Clipboard.SetText(builder.ToString());
        }

        /// <summary>
        /// Background thread for file exporting.
        /// </summary>
        private void BackgroundExport()
        {
            // The default name follows the pattern yyyyMMdd_HHmmss from local time, so exports
            // sort by the time they were made.
            string fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".FdtError";

            string outputPath = PathUtility.GetDtmWorksAppDataPath();

            // check if the application data directory exists and create the error log folder if not
            if (Directory.Exists(outputPath))
            {
                outputPath = Path.Combine(outputPath, "ErrorLog");
                if (!Directory.Exists(outputPath))
                {
                    Directory.CreateDirectory(outputPath);
                }

                // configure save file dialog box
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.InitialDirectory = outputPath;
                // Filter files by extension
                dialog.Filter = "(*.FdtError) | *.FdtError";
                dialog.DefaultExt = "FdtError";
                // RestoreDirectory resets the process's current directory after the dialog closes,
                // so browsing elsewhere does not change later relative paths.
                dialog.RestoreDirectory = true;
                dialog.FileName = fileName;
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();

                // Cancelling or closing the dialog writes nothing.
                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                string name = dialog.FileName;

                // generate error log file.
                try
                {
                    // false truncates an existing file, and Encoding.Unicode writes UTF-16
                    // little-endian with a byte order mark.
                    using (System.IO.StreamWriter streamWriter = new StreamWriter(name, false, System.Text.Encoding.Unicode))
                    {
                        foreach (FAOperationStatusInfo info in this.Errors)
                        {
                            string fileData = string.Format("{0}\t{1}\t{2}\t{3}\t{4}", info.Error?.TimeStamp, info.Error?.ErrorCode, info.Error?.Reason, info.Error?.Description, info.Error?.StackTraceMessage);

                            // The format string always yields at least four tabs, so every entry
                            // writes a line, including one whose Error is null.
                            if (!string.IsNullOrEmpty(fileData))
                            {
                                streamWriter.WriteLine(fileData);
                            }
                        }
                    }

                    CustomMessageBox.Show(null, string.Format("{0} {1}", Resources.IDS_ERROR_LOCATION, name), "", MessageType.Information);
                }
                catch (Exception ex)
                {
                    // Any failure while opening or writing the file is logged at trace level and
                    // shown to the user in an error box; it is not rethrown.
                    Logger.LogInternalMessage(InternalLogCategory.Trace, typeof(ErrorLogViewModel).FullName, $"BackgroundExport() - {ex.Message}", string.Empty);
                    CustomMessageBox.Show(null, ex.Message, "", MessageType.Error);
                }
            }
        }
    }
}
