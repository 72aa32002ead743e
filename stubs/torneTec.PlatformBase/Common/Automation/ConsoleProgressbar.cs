// Stand-in for the torneTec platform SDK, which can't be had here: the host's progress bar,
// written to the console.
using System;

namespace torneTec.Common.Automation
{
    public interface ISimpleProgressProvider
    {
        void StartNewGlobalProgress(string title, string text);

        void Progress(int percent);

        void CloseProgressbar();
    }

    /// <summary>
    /// Writes each call as a line on the console and keeps its last percentage and whether it
    /// is open.
    /// </summary>
    public class ConsoleProgressbar : ISimpleProgressProvider
    {
        private int m_Percent = 0;
        private bool m_IsOpen = false;

        public int Percent
        {
            get
            {
                return m_Percent;
            }
        }

        public bool IsOpen
        {
            get
            {
                return m_IsOpen;
            }
        }

        public void StartNewGlobalProgress(string title, string text)
        {
            m_IsOpen = true;
            Console.WriteLine("  [progress] open: {0}: {1}", title, text);
        }

        public void Progress(int percent)
        {
            m_Percent = percent;
            Console.WriteLine("  [progress] {0}%", percent);
        }

        public void CloseProgressbar()
        {
            m_IsOpen = false;
            Console.WriteLine("  [progress] closed");
        }
    }
}
