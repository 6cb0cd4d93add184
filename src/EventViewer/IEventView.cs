namespace FA.UIFrameShared.EventViewer
{
    /// <summary>
    /// Defines a interface for event ViewModel
    /// </summary>
    internal interface IEventView
    {
        /// <summary>
        /// Makes visible end of log event
        /// </summary>
        void GoToEnd();
    }
}
