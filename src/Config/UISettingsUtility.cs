using System.Collections.Generic;
using System.IO;

namespace Welbetor.Fa.Config.Utility.UISettingsConfiguration
{
    /// <summary>
    /// The user interface settings, read once from the key=value lines of UISettings.ini beside
    /// the library.
    /// </summary>
    public sealed class UISettingsUtility
    {
        private static readonly UISettingsUtility mInstance = new UISettingsUtility();

        private readonly Dictionary<string, string> mSettings = new Dictionary<string, string>();

        private UISettingsUtility()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(UISettingsUtility).Assembly.Location), "UISettings.ini");
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length == 2)
                    mSettings[pair[0].Trim()] = pair[1].Trim();
            }
        }

        public static UISettingsUtility Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Whether an error or fatal trace opens the trace log window.
        /// </summary>
        public bool ShowErrorWindow
        {
            get { return bool.Parse(mSettings["ShowErrorWindow"]); }
        }
    }
}
