using FA.ServiceClients.ProxyClient;

namespace FA.CommonUtil.Controls
{
    /// <summary>
    /// The outcome of an operation on a device, with the error that it reported.
    /// </summary>
    public class FAOperationStatusInfo
    {
        public OperationStatus Status { get; set; }

        public FAErrorInfo Error { get; set; }
    }

    /// <summary>
    /// An error as the server reports it; TimeStamp is the server's text until the error log
    /// rewrites it in the UI culture.
    /// </summary>
    public class FAErrorInfo
    {
        public string TimeStamp { get; set; }

        public string ErrorCode { get; set; }

        public string Reason { get; set; }

        public string Description { get; set; }

        public string StackTraceMessage { get; set; }
    }
}
