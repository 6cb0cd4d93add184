using System;
using System.Collections.Generic;

namespace FA.UIFrameShared.EventViewer
{
    public enum FATraceEventType
    {
        Information,
        Error,
        Fatal
    }

    /// <summary>
    /// A trace log that a device sends through the business-logic server.
    /// </summary>
    public class TraceLoggerInfo
    {
        public DateTime TimeStamp { get; set; }

        public string DtmLabel { get; set; }

        public string Message { get; set; }

        public FATraceEventType EventType { get; set; }
    }

    public enum FAAuditEventType
    {
    }

    /// <summary>
    /// The audit notifications of one device at one time.
    /// </summary>
    public class AuditTrailLoggerInfo
    {
        public string DtmLabel { get; set; }

        public DateTime TimeStamp { get; set; }

        public List<FAAuditTrailNotification> AuditTrailNotifications { get; set; }
    }

    public class FAAuditTrailNotification
    {
        public string AuditMessage { get; set; }

        public FAAuditEventType AuditType { get; set; }
    }
}
