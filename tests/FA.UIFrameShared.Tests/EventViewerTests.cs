/*
 * Checks that an event viewer view model picks up the trace and audit logs raised through the
 * frame core's FrameLogger instances, both the default one and the one named "fdt1", and that it
 * stops taking them once disposed. Both tests go through the process-wide frame core, so the
 * providers and their subscribers outlive a single test.
 */
using System;
using System.Collections.Generic;
using FA.UIFrameShared.EventViewer;
using Xunit;
using Frame = FA.UIFrameCore.UIFrameCore;

namespace FA.UIFrameShared.Tests
{
    public class EventViewerTests
    {
        [Fact]
        public void LogsOfBothProvidersLandInTheEventViewer()
        {
            var eventViewer = new EventViewerViewModel();
            var severities = new List<NotificationSeverity>();
            // Records the severity of each notification in arrival order, so the first one can be
            // checked later.
            eventViewer.Notify += severities.Add;

            var trace = new TraceLoggerInfo { DtmLabel = "Device 1", Message = "connected", EventType = FATraceEventType.Information };
            Frame.Instance.ServiceClientProvider.FrameLogger.BLTraceLogReceived(trace);
            // The audit goes through the "fdt1" provider while the trace used the default one, so
            // the test needs the viewer to listen on both.
            Frame.Instance.GetServiceClientProvider("fdt1").FrameLogger.BLAuditLogReceived(new AuditTrailLoggerInfo
            {
                DtmLabel = "Device 2",
                TimeStamp = new DateTime(2026, 12, 18, 9, 30, 0),
                AuditTrailNotifications = new List<FAAuditTrailNotification>
                {
                    new FAAuditTrailNotification { AuditMessage = "parameter written" },
                    null,
                    new FAAuditTrailNotification { AuditMessage = "device locked" }
                }
            });

            Assert.Equal(new[] { trace }, eventViewer.TraceViewModel.TraceLoggerInfoCollection);
            var audits = eventViewer.AuditTrailViewModel.AuditTrailLoggerInfoCollection;
            // Three notifications with a null in the middle are expected to give two rows, so
            // audits[1] is the last one.
            Assert.Equal(2, audits.Count);
            Assert.Equal("device locked", audits[1].Message);
            // The row carries the label of the enclosing AuditTrailLoggerInfo, since the
            // notification itself has none.
            Assert.Equal("Device 2", audits[1].DtmLabel);
            // The first notification comes from the Information trace, which is expected to count
            // as not severe.
            Assert.Equal(NotificationSeverity.NotSevere, severities[0]);
            // Unsubscribes the viewer so that it does not keep receiving logs from the shared
            // loggers in later tests.
            eventViewer.Dispose();
        }

        [Fact]
        public void DisposedEventViewerTakesNoMoreLogs()
        {
            var eventViewer = new EventViewerViewModel();
            // Disposing before any log arrives; the logs sent below must then leave both
            // collections empty.
            eventViewer.Dispose();

            // Both providers are tried, so a subscription left on either one would make the
            // assertions fail.
            foreach (var provider in new[] { Frame.Instance.ServiceClientProvider, Frame.Instance.GetServiceClientProvider("fdt1") })
            {
                provider.FrameLogger.BLTraceLogReceived(new TraceLoggerInfo { Message = "late" });
                provider.FrameLogger.BLAuditLogReceived(new AuditTrailLoggerInfo
                {
                    AuditTrailNotifications = new List<FAAuditTrailNotification> { new FAAuditTrailNotification() }
                });
            }

            Assert.Empty(eventViewer.TraceViewModel.TraceLoggerInfoCollection);
            Assert.Empty(eventViewer.AuditTrailViewModel.AuditTrailLoggerInfoCollection);
        }
    }
}
