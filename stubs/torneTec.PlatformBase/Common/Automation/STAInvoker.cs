// Stand-in for the torneTec platform SDK, which can't be had here: runs calls on an STA thread.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Runs a call on an STA thread for callers that are not in STA context.
    /// </summary>
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();

        public delegate void STACallWrapperVoid();

        /// <summary>
        /// True when the calling thread is not an STA thread.
        /// </summary>
        public bool InvokeRequired
        {
            get
            {
                return Thread.CurrentThread.GetApartmentState() != ApartmentState.STA;
            }
        }

        /// <summary>
        /// Runs the call on a new STA thread, waits for it, and returns its result or rethrows
        /// what it threw.
        /// </summary>
        public T Call<T>(STACallWrapper<T> func)
        {
            T result = default(T);
            Exception error = null;
            Thread thread = new Thread(delegate()
            {
                try
                {
                    result = func();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        public void Call(STACallWrapperVoid act)
        {
            Call<object>(delegate()
            {
                act();
                return null;
            });
        }
    }
}
