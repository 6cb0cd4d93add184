using System;
using FA.UIFrameShared.EventViewer;

namespace FA.ServiceClients
{
    /// <summary>
    /// Hands the trace and audit logs that arrive from the business-logic server to the frame's
    /// views.
    /// </summary>
    public class FrameLogger
    {
        public event Action<TraceLoggerInfo> BLTraceLogReceivedHandlerEvent;

        public event Action<AuditTrailLoggerInfo> BLAuditLogReceivedHandlerEvent;

        /// <summary>
        /// Passes a trace log from the server on to the subscribers.
        /// </summary>
        public void BLTraceLogReceived(TraceLoggerInfo trace)
        {
            if (BLTraceLogReceivedHandlerEvent != null)
                BLTraceLogReceivedHandlerEvent(trace);
        }

        /// <summary>
        /// Passes an audit log from the server on to the subscribers.
        /// </summary>
        public void BLAuditLogReceived(AuditTrailLoggerInfo auditTrail)
        {
            if (BLAuditLogReceivedHandlerEvent != null)
                BLAuditLogReceivedHandlerEvent(auditTrail);
        }
    }
}
