/*
 * Checks the audit trail, trace and error log view models on their own, without the frame core.
 * Each test adds entries, records the severities sent through Notify, and then checks the rows,
 * the CanClear and CanExport flags and the effect of clearing. The error log tests also cover
 * culture formatting, null input and filtering by operation status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FA.CommonUtil.Controls;
using FA.ServiceClients.ProxyClient;
using FA.UIFrameShared.EventViewer;
using Xunit;

namespace FA.UIFrameShared.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void AuditTrailAddsARowForEachNotificationAndClears()
        {
            var viewModel = new AuditTrailViewModel();
            var severities = new List<NotificationSeverity>();
            viewModel.Notify += severities.Add;
            var time = new DateTime(2026, 12, 18, 10, 0, 0);

            // Neither a null info nor an info whose notification list is null is expected to add a
            // row or enable clearing.
            viewModel.AddAuditTrailInfo(null);
            viewModel.AddAuditTrailInfo(new AuditTrailLoggerInfo { DtmLabel = "Device 1" });
            Assert.Empty(viewModel.AuditTrailLoggerInfoCollection);
            Assert.False(viewModel.CanClear);

            viewModel.AddAuditTrailInfo(new AuditTrailLoggerInfo
            {
                DtmLabel = "Device 1",
                TimeStamp = time,
                AuditTrailNotifications = new List<FAAuditTrailNotification>
                {
                    new FAAuditTrailNotification { AuditMessage = "range changed" },
                    null,
                    new FAAuditTrailNotification { AuditMessage = "unit changed" }
                }
            });

            // The null between the two notifications is skipped, and the order of the rest is
            // kept.
            Assert.Equal(new[] { "range changed", "unit changed" }, viewModel.AuditTrailLoggerInfoCollection.Select(row => row.Message));
            // Every row is compared against the label and time stamp of the single enclosing info,
            // as one tuple.
            Assert.All(viewModel.AuditTrailLoggerInfoCollection, row => Assert.Equal(("Device 1", time), (row.DtmLabel, row.TimeStamp)));
            Assert.Contains(NotificationSeverity.NotSevere, severities);
            // Audit notifications are expected to count as not severe only.
            Assert.DoesNotContain(NotificationSeverity.Severe, severities);
            Assert.True(viewModel.CanClear && viewModel.CanExport);

            viewModel.ClearAuditTrail.Execute(null);
            Assert.Empty(viewModel.AuditTrailLoggerInfoCollection);
            // Clearing is expected to disable Clear and Export together once the collection is
            // empty.
            Assert.False(viewModel.CanClear || viewModel.CanExport);
        }

        [Fact]
        public void TraceThatIsNoErrorNotifiesNotSevereAndClears()
        {
            var viewModel = new TraceViewModel();
            var severities = new List<NotificationSeverity>();
            viewModel.Notify += severities.Add;

            viewModel.AddTraceInfo(new TraceLoggerInfo { Message = "online", EventType = FATraceEventType.Information });

            // One Information trace is expected to give exactly one notification, and a not-severe
            // one.
            Assert.Equal(new[] { NotificationSeverity.NotSevere }, severities);
            Assert.Single(viewModel.TraceLoggerInfoCollection);
            Assert.True(viewModel.CanClear && viewModel.CanExport);

            viewModel.ClearTrace.Execute(null);
            Assert.Empty(viewModel.TraceLoggerInfoCollection);
            Assert.False(viewModel.CanClear || viewModel.CanExport);
        }

        [Fact]
        public void ErrorLogShowsTheTimeStampInTheUiCultureAndNotifiesSevere()
        {
            // Saves both cultures of the current thread, because the finally block must restore
            // them for tests that run later on it.
            CultureInfo culture = CultureInfo.CurrentCulture, uiCulture = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            // The two cultures differ (en-US puts the month first, de-DE puts the day first with
            // dots), so the assertion shows which culture formats the time stamp.
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                var viewModel = new ErrorLogViewModel();
                var severities = new List<NotificationSeverity>();
                viewModel.Notify += severities.Add;
                var info = new FAOperationStatusInfo
                {
                    Status = OperationStatus.Failed,
                    Error = new FAErrorInfo { TimeStamp = "2026-12-18T09:30:15", ErrorCode = "E42" }
                };

                viewModel.UpdateErrorLog("device1", info);

                // The error's own TimeStamp is expected to be rewritten in place, in the UI
                // culture's format.
                Assert.Equal("18.12.2026 09:30:15", info.Error.TimeStamp);
                // Errors is expected to hold the same instance that was passed in.
                Assert.Equal(new[] { info }, viewModel.Errors);
                // A failed operation is expected to notify as severe.
                Assert.Equal(new[] { NotificationSeverity.Severe }, severities);
                Assert.True(viewModel.CanClear && viewModel.CanExport);

                viewModel.ClearErrors.Execute(null);
                Assert.Empty(viewModel.Errors);
                Assert.False(viewModel.CanClear || viewModel.CanExport);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                CultureInfo.CurrentUICulture = uiCulture;
            }
        }

        [Fact]
        public void SidePanelContainerWithoutPanelsCountsNoContent()
        {
            Assert.Equal(0, new MiscViewPanelContainerViewModel().ContentCount);
        }

        [Fact]
        public void ErrorLogIgnoresANullInfoAndFiltersAnEmptyLog()
        {
            var viewModel = new ErrorLogViewModel();
            var severities = new List<NotificationSeverity>();
            viewModel.Notify += severities.Add;

            // A null info is expected to add nothing and send no notification.
            viewModel.UpdateErrorLog("device1", null);
            // Filtering an empty log must leave it empty and not throw.
            viewModel.SelectedOperationStatus = OperationStatus.Failed;

            Assert.Empty(viewModel.Errors);
            Assert.Empty(severities);
            Assert.False(viewModel.CanClear);
        }

        [Fact]
        public void ErrorLogFilterKeepsTheEntriesOfTheChosenStatus()
        {
            var viewModel = new ErrorLogViewModel();
            var failed = new FAOperationStatusInfo { Status = OperationStatus.Failed, Error = new FAErrorInfo() };
            // A Succeeded entry added before the Failed one gives the filter something to remove.
            viewModel.UpdateErrorLog("device1", new FAOperationStatusInfo { Status = OperationStatus.Succeeded, Error = new FAErrorInfo() });
            viewModel.UpdateErrorLog("device1", failed);

            viewModel.SelectedOperationStatus = OperationStatus.Failed;

            // After the filter is set, only the Failed instance is expected to remain visible.
            Assert.Equal(new[] { failed }, viewModel.Errors);
        }
    }
}
