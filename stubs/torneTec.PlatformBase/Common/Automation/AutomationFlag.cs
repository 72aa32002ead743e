// Stand-in for the torneTec platform SDK, which can't be had here: marks automation calls.
using System;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Marks the calling thread as running an automation call until it is disposed.
    /// </summary>
    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool s_IsSet;

        private readonly bool m_Previous;

        public AutomationFlag(bool isSet)
        {
            m_Previous = s_IsSet;
            s_IsSet = isSet;
        }

        /// <summary>
        /// True while the calling thread runs an automation call.
        /// </summary>
        public static bool IsSet
        {
            get
            {
                return s_IsSet;
            }
        }

        public void Dispose()
        {
            s_IsSet = m_Previous;
        }
    }
}
