// Stand-in for the torneTec platform SDK, which can't be had here: the host's features by name.
using System.Collections.Generic;

using torneTec.Common.Automation;

namespace torneTec.PlatformBase.Dynamic
{
    /// <summary>
    /// The features that the host offers a device extension, by name.
    /// </summary>
    public class FeatureManager
    {
        private readonly Dictionary<string, object> m_Features = new Dictionary<string, object>();

        /// <summary>
        /// Holds the host's progress bar from the start.
        /// </summary>
        public FeatureManager()
        {
            m_Features["ProgressbarProvider"] = new ConsoleProgressbar();
        }

        /// <summary>
        /// Returns the feature of that name, or null when the host has none.
        /// </summary>
        public object GetFeature(string name)
        {
            object feature = null;
            m_Features.TryGetValue(name, out feature);
            return feature;
        }
    }
}
