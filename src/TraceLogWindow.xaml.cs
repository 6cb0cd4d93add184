/*
 * A pop-up window that accumulates error trace messages as text and keeps its text box sized to
 * the window. Each message is formatted from a resource string and followed by a blank line.
 */
using System;
using System.Windows;
using FA.UIFrameShared.EventViewer;
using Welbetor.ResourceLibrary.DTMWorks.Properties;

namespace FA.UIFrameShared
{
    /// <summary>
    /// Interaction logic for TraceLogWindow.xaml
    /// </summary>
    public partial class TraceLogWindow : Window
    {
        public TraceLogWindow()
        {
            InitializeComponent();

            this.Width = 450;
            this.Height = 420;
            // The text box tracks the window size minus fixed margins, never going below zero. For
            // example, a 450 by 420 window gives a 400 by 300 text box.
            this.SizeChanged += new SizeChangedEventHandler((sender, args) =>
                {
                    double width = Math.Max(0, this.Width - 50);
                    double height = Math.Max(0, this.Height - 120);
                    this.tbErrors.Height = height;
                    this.tbErrors.Width = width;
                });
        }

        internal void AddError(TraceLoggerInfo trace)
        {
            string traceMessage = String.Format(Welbetor.ResourceLibrary.DTMWorks.Properties.Resources.IDS_TRACEWINDOW_FORMAT + "\n\n", trace.TimeStamp, trace.DtmLabel, trace.Message);
            // Appends rather than replaces, then scrolls so the newest error is visible.
            this.tbErrors.Text += traceMessage;
            this.tbErrors.ScrollToEnd();
        }

        internal void ClearLogs()
        {
            this.tbErrors.Text = string.Empty;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
    }
}
