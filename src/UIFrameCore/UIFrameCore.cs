using System.Collections.Generic;
using FA.ServiceClients;

namespace FA.UIFrameCore
{
    /// <summary>
    /// The frame's core: its own service client provider and one provider for each named server.
    /// </summary>
    public sealed class UIFrameCore
    {
        private static readonly UIFrameCore mInstance = new UIFrameCore();

        private readonly IServiceClientProvider mServiceClientProvider = new ServiceClientProvider();
        private readonly Dictionary<string, IServiceClientProvider> mProviders = new Dictionary<string, IServiceClientProvider>();

        private UIFrameCore()
        {
        }

        public static UIFrameCore Instance
        {
            get { return mInstance; }
        }

        public IServiceClientProvider ServiceClientProvider
        {
            get { return mServiceClientProvider; }
        }

        /// <summary>
        /// Creates the provider for the given name on first call and returns the same one after.
        /// </summary>
        public IServiceClientProvider GetServiceClientProvider(string name)
        {
            IServiceClientProvider provider;
            if (!mProviders.TryGetValue(name, out provider))
            {
                provider = new ServiceClientProvider();
                mProviders.Add(name, provider);
            }
            return provider;
        }
    }
}
