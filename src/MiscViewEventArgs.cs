using System;


namespace FA.UIFrameShared
{
    /// <summary>
	/// Delivers event information about a misc view.
	/// </summary>
    public class MiscViewEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the misc view.
        /// </summary>
        public MiscViewPanel MiscView { get; set; }

        /// <summary>
        /// Gets or sets the type of event ocurring on the MiscView.
        /// </summary>
        public MiscViewEventType EventType { get; set; }
    }
}
