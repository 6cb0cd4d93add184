namespace FA.ServiceClients.ProxyClient
{
    /// <summary>
    /// Whether an operation on a device succeeded.
    /// </summary>
    public enum OperationStatus
    {
        Succeeded,
        Failed
    }
}
