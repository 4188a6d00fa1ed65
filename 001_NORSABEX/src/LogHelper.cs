using System;

namespace NORSABEX
{
    /// <summary>
    /// Writes serial traffic and errors to the daily log file.
    /// </summary>
    public static class LogHelper
    {
        public static void WriteBufferSouce(byte[] buffer, string tip, int type)
        {
            Cache.LogCache.WriteLog(BitConverter.ToString(buffer), tip);
        }

        public static void WriteTxtSouce(string txt, string tip, int type)
        {
            Cache.LogCache.WriteLog(txt, tip);
        }
    }
}
