/*
 * Holds the audit trail shown in the event viewer as a flat, bindable list of rows, one per audit
 * notification. AddAuditTrailInfo turns each logger info into rows, raises a NotSevere notification
 * for each row, and switches on the Clear and Export flags. The Clear command empties the list and
 * switches both flags off again. The Copy command puts the selected rows on the clipboard as
 * tab-separated text. The Export command asks for a file name in a save dialog and writes every
 * row in the same tab-separated layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using Welbetor.ResourceLibrary.DTMWorks.Properties;
using FA.CommonUtil.Controls;
using FA.CommonUtil.Utility;
using Logging;
using System.Text;

namespace FA.UIFrameShared.EventViewer 
{
    /// <summary>
    /// One display row: a single notification message together with the label and time stamp of the
    /// logger info it came from.
    /// </summary>
    public class AuditTrailVMData
    {
        private System.DateTime timeStamp;

        public string DtmLabel
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public System.DateTime TimeStamp
        {
            get;
            set;
        }

        public FAAuditEventType AuditType
        {
            get;
            set;
        }
    }

    /// <summary>
    /// AuditTrailViewModel
    /// </summary>
    public class AuditTrailViewModel : ModelBase, IExportable, INotify
    {
        #region Fields

        /// <summary>
        /// Handler that signals notifications raised by the ViewModel
        /// </summary>
        private NotificationsHandler notifyHandler;
        /// <summary>
        /// Created lazily by the AuditTrailLoggerInfoCollection getter, so the collection must
        /// always be read through that property and not through this field.
        /// </summary>
        private ObservableCollection<AuditTrailVMData> mAuditTrailLoggerInfoCollection;
        private ICommand mClear;
        private ICommand mExport;
        private ICommand mCopy;
        /// <summary>
        /// The Copy command is enabled only while this collection holds at least one row; its
        /// contents are whatever rows have been added to it, and Clear does not empty it.
        /// </summary>
        private ObservableCollection<AuditTrailVMData> mSelectedAudits = new ObservableCollection<AuditTrailVMData>();
        /// <summary>
        /// Backs CanClear and CanExport, which bound buttons read; AddAuditTrailInfo sets both to
        /// true and Clear sets both to false.
        /// </summary>
        private bool mCanClear;
        private bool mCanExport;
        #endregion

        //---------------------------------------------------------------------
        #region Events

        /// <summary>
        /// Event raised when the ViewModel notifies
        /// </summary>
        public event NotificationsHandler Notify
        {
            // Lock-free add: the loop rereads the handler and retries whenever another thread
            // changed the field between the read and the CompareExchange, so no concurrent
            // subscription is lost.
            add
            {
                NotificationsHandler preValue, newValue;
                do
                {
                    preValue = notifyHandler;
                    // Delegate.Combine with a null first argument returns the new handler itself,
                    // so the first subscriber needs no special case.
                    newValue = (NotificationsHandler)Delegate.Combine(preValue, value);
                } while (preValue != System.Threading.Interlocked.CompareExchange(ref notifyHandler, newValue, preValue));
            }
            remove
            {
                NotificationsHandler preValue, newValue;
                do
                {
                    preValue = notifyHandler;
                    // Delegate.Remove returns null once the last handler is removed, which is why
                    // OnNotify checks for null before invoking.
                    newValue = (NotificationsHandler)Delegate.Remove(preValue, value);
                } while (preValue != System.Threading.Interlocked.CompareExchange(ref notifyHandler, newValue, preValue));
            }
        }
        #endregion

        //---------------------------------------------------------------------
        #region Commands

        /// <summary>
        /// Gets a value indicating whether this instance is clear enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is clear enabled; otherwise, <c>false</c>.</value>
        public bool CanClear
        {
            get { return mCanClear; }
            private set
            {
                mCanClear = value;
                // Raised on every assignment, even when the value is unchanged, so bound controls
                // always re-read the flag.
                OnPropertyChanged("CanClear");
            }
        } 

        /// <summary>
        /// Gets a value indicating whether this instance is export enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is export enabled; otherwise, <c>false</c>.</value>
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
        /// Gets the Export command.
        /// </summary>
        /// <value>The Export command.</value>
        public ICommand Export
        {
            get
            {
                if (mExport == null)
                {
                    // This command has no CanExecute of its own; ExportToFile checks for an empty
                    // list itself and only logs when there is nothing to write.
                    mExport = new RelayCommand(cmd => ExportToFile());
                }
                return mExport;
            }      
        }

        /// <summary>
        /// Gets the clear audit trail.
        /// </summary>
        /// <value>The clear audit trail.</value>
        public ICommand ClearAuditTrail
        {
            get
            {
                if (mClear == null)
                {
                    // Created once and cached, so every binding to ClearAuditTrail shares the same
                    // command instance.
                    mClear = new RelayCommand(cmd => Clear());
                }
                return mClear;
            }   
        }
        #endregion

        //---------------------------------------------------------------------
        #region View Properties & Fields

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get { return Resources.IDS_AUDITTRAIL; }
        }
      
        /// <summary>
        /// Gets the audit trail logger info collection.
        /// </summary>
        /// <value>The audit trail logger info collection.</value>
        public ObservableCollection<AuditTrailVMData> AuditTrailLoggerInfoCollection
        {
            get
            {
                if (mAuditTrailLoggerInfoCollection == null)
                {
                    mAuditTrailLoggerInfoCollection = new ObservableCollection<AuditTrailVMData>();
                }
                return mAuditTrailLoggerInfoCollection;
            }
        }

        /// <summary>
        /// Gets the selected audits.
        /// </summary>
        /// <value>The selected audits.</value>
        public ObservableCollection<AuditTrailVMData> SelectedAudits
        {
            get { return mSelectedAudits; }
        }

        /// <summary>
        /// Gets the copy command.
        /// </summary>
        /// <value>The copy command.</value>
        public ICommand Copy
        {
            get
            {
                if (mCopy == null)
                {
                    // The predicate makes Copy disabled while no rows are selected, so ExecuteCopy
                    // is never reached through the command with an empty selection.
                    mCopy = new RelayCommand(cmd => ExecuteCopy(), o => SelectedAudits.Count > 0);
                }
                return mCopy;
            }
        }    

        #endregion

        //---------------------------------------------------------------------
        #region Public Methods

        /// <summary>
        /// Adds the audit trail info.
        /// </summary>
        /// <param name="auditTrail">The audit trail.</param>
        public void AddAuditTrailInfo(AuditTrailLoggerInfo auditTrail)
        {
            // A null info or a null notification list adds nothing, but the flag check below still
            // runs.
            if (auditTrail != null
                && auditTrail.AuditTrailNotifications != null)
            {
                //auditTrail shows up in UI
                foreach (FAAuditTrailNotification auditInnerData in auditTrail.AuditTrailNotifications)
                {
                    if (auditInnerData != null)
                    {
                        // Every notification of one logger info becomes its own row, and these
                        // rows share the info's DtmLabel and TimeStamp; for example, three
                        // notifications with one null among them add two rows.
                        var auditLoggerInfo = new AuditTrailVMData
                        {
                            DtmLabel = auditTrail.DtmLabel,
                            TimeStamp = auditTrail.TimeStamp,
                            Message = auditInnerData.AuditMessage,
                            AuditType = auditInnerData.AuditType
                        };
                        AuditTrailLoggerInfoCollection.Add(auditLoggerInfo);
                        OnNotify(NotificationSeverity.NotSevere);
                    }
                }

            }

            // The flags only turn on here, never off, and they turn on whenever the list is
            // non-empty, even if this call added nothing.
            if (AuditTrailLoggerInfoCollection.Count > 0)
            {
                //enable export and clear
                CanExport = true;
                CanClear = true;
            }
        }

        /// <summary>
        /// Exports all to file.
        /// </summary>
        public void ExportToFile()
        {
            if (AuditTrailLoggerInfoCollection.Count > 0)
            {
                Logger.LogInternalMessage(InternalLogCategory.Informational, "FA.UIFrameShared.EventViewer.AuditTrailViewModel", "ExportToFile() - " + "Begin", "");
                Action command = BackgroundExport;
                // Invoke waits until the export finishes, so the End log entry is written only
                // after the dialog is closed and the file is written. When called on the
                // dispatcher's own thread, work already queued at a higher priority than
                // Background can run first.
                Dispatcher.CurrentDispatcher.Invoke(command, DispatcherPriority.Background);
                Logger.LogInternalMessage(InternalLogCategory.Informational, "FA.UIFrameShared.EventViewer.AuditTrailViewModel", "ExportToFile() - " + "End", "");
            }
            else
            {
                Logger.LogInternalMessage(InternalLogCategory.Informational, "FA.UIFrameShared.EventViewer.AuditTrailViewModel", "ExportToFile() - " + "Audit Trail Information Collection is EMPTY.  No file is exported. ", "");
            }
        }

        #endregion

        //---------------------------------------------------------------------
        #region Private Methods

        /// <summary>
        /// Clears all objects off the AuditTrailInfoCollection.
        /// </summary>
        private void Clear()
        {
            // Only the displayed rows are removed; the selection collection is left as it is.
            AuditTrailLoggerInfoCollection.Clear();
            CanClear = false;
            CanExport = false;
        }

        /// <summary>
        /// Execute copy command
        /// </summary>
        private void ExecuteCopy()
        {
            // Builds one line per selected row, in selection order, with the type, time stamp,
            // label and message separated by tabs; the time stamp is formatted with the current
            // culture.
            StringBuilder content = new StringBuilder();
            foreach (var selectedAudit in SelectedAudits)
            {
                content.AppendFormat("{0}\t{1}\t{2}\t{3}", selectedAudit.AuditType, selectedAudit.TimeStamp, selectedAudit.DtmLabel, selectedAudit.Message);
                content.AppendLine();
            }
            System.Windows.Clipboard.SetText(content.ToString());
        }

        /// <summary>
        /// Background export.
        /// </summary>
        private void BackgroundExport()
        {
            //create a date string for the file name
            string fileNameDate = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
            // The default name is a local-time stamp in the yyyyMMdd_HHmmss pattern followed by
            // the .FdtAudit extension, offered to the user as a suggestion.
            string fileName = fileNameDate + ".FdtAudit";

            //create a default location for the file to get stored
            string path = PathUtility.GetDtmWorksAppDataPath();

            // If the application data folder does not exist, the method returns silently, with no
            // dialog and no message.
            if (System.IO.Directory.Exists(path))
            {
                path = Path.Combine(path, "AuditTrail");
                if (!System.IO.Directory.Exists(path))
                {
                    // The AuditTrail subfolder is created on first use so the dialog can open
                    // inside it.
                    System.IO.Directory.CreateDirectory(path);
                }
                //display a file save dialog box
                System.Windows.Forms.SaveFileDialog sfd = new SaveFileDialog();
                sfd.InitialDirectory = path;
                sfd.Filter = "(*.FdtAudit) | *.FdtAudit";
                sfd.DefaultExt = "FdtAudit";
                // RestoreDirectory makes the dialog put the process's current directory back after
                // it closes.
                sfd.RestoreDirectory = true;
                sfd.FileName = fileName;
                // Cancel or any result other than OK leaves without writing a file.
                if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                //create the file name with full path including date based file name
                string fullPathFileName = sfd.FileName;

                // write out the log file
                try
                {
                    // Append is false, so an existing file of that name is overwritten;
                    // Encoding.Unicode writes UTF-16 text with a byte order mark.
                    using (StreamWriter swrite = new StreamWriter(fullPathFileName, false, System.Text.Encoding.Unicode))
                    {
                        foreach (var auditTrailInfo in AuditTrailLoggerInfoCollection)
                        {
                            // Uses the same four tab-separated fields as the clipboard copy, so an
                            // exported line and a copied line look alike.
                            string logMessage = string.Format("{0}\t{1}\t{2}\t{3}", auditTrailInfo.AuditType, auditTrailInfo.TimeStamp, auditTrailInfo.DtmLabel, auditTrailInfo.Message);

                            if (!string.IsNullOrEmpty(logMessage))
                            {
                                swrite.WriteLine(logMessage);
                            }
                        }
                        swrite.Close();
                    } 
                    // The location message is shown only after the whole file was written without
                    // an exception.
                    CustomMessageBox.Show(null, string.Format("{0} {1}", Resources.IDS_AUDITTRAIL_LOCATION, fullPathFileName), String.Empty, MessageType.Information);
                }
                catch (Exception ex)
                {
                    // Any failure while writing or showing the message is caught, logged and shown
                    // to the user.
                    Logger.LogInternalMessage(InternalLogCategory.Informational, "FA.UIFrameShared.EventViewer.AuditTrailViewModel", string.Format("BackgroundExport() - {0}", ex.Message), "");
                    CustomMessageBox.Show(null, ex.Message, String.Empty, MessageType.Error);
                }
            }
        }

        /// <summary>
        /// Fires the Notify with the given NotificationSeverity Severity
        /// </summary>
        /// <param name="severity">NotificationSeverity</param>
        private void OnNotify(NotificationSeverity severity)
        {
            // With no subscribers the field is null and nothing is raised.
            if (notifyHandler != null)
            {
                notifyHandler(severity);
            }
        }
        #endregion
    }
}
