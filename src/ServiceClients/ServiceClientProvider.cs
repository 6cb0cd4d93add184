using System;

namespace FA.ServiceClients
{
    /// <summary>
    /// Gives access to the clients of one business-logic server.
    /// </summary>
    public interface IServiceClientProvider
    {
        FrameLogger FrameLogger { get; }
    }

    public class ServiceClientProvider : IServiceClientProvider
    {
        private readonly FrameLogger mFrameLogger = new FrameLogger();

        public FrameLogger FrameLogger
        {
            get { return mFrameLogger; }
        }
    }

    /// <summary>
    /// Thrown when the business-logic server can no longer be reached.
    /// </summary>
    public class FAServerNotFoundException : Exception
    {
    }
}
