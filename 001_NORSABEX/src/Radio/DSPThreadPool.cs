/*
 * Starts one background thread per processor, and each thread only blocks on a shared
 * ManualResetEvent. Terminate sets the event, which releases every thread, and then joins each
 * one. Initialize resets the event first so the pool can be started again, and Terminate must
 * follow an Initialize.
 */
using System;
using System.Threading;

namespace NORSABEX.Radio
{
    /// <summary>
    /// Worker threads that live from Initialize until Terminate.
    /// </summary>
    public static class DSPThreadPool
    {
        private static ManualResetEvent stopEvent = new ManualResetEvent(false);
        private static Thread[] workers;

        public static void Initialize()
        {
            stopEvent.Reset();
            workers = new Thread[Environment.ProcessorCount];
            for (int i = 0; i < workers.Length; i++)
            {
                workers[i] = new Thread(() => stopEvent.WaitOne());
                workers[i].Name = "DSPThreadPool";
                workers[i].IsBackground = true;
                workers[i].Start();
            }
        }

        public static void Terminate()
        {
            stopEvent.Set();
            foreach (Thread worker in workers)
            {
                worker.Join();
            }
        }
    }
}
