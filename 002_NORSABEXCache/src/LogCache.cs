/*
 * Wraps text or byte buffers as timestamped LogModel entries on the BaseCache<LogModel> queue;
 * only AddTxt also writes the text to the hourly log file.
 */
using NORSABEX.Cache.CacheModel;
using System;

namespace NORSABEX.Cache
{
    /// <summary>
    /// 日志缓存
    /// </summary>
    public class LogCache:BaseCache<LogModel>
    {
        public static void AddTxt(string txt)
        {
            LogModel log = new LogModel();
            log.time = DateTime.Now;
            log.log = txt;
            Add(log);
            // The written line carries this timestamp as well as the one WriteLog prepends.
            WriteLog(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"\t" + txt, "----");
        }
        public static void AddBuffer(string head, byte[] buffer)
        {
            LogModel log = new LogModel();
            log.time = DateTime.Now;
            log.log = head + BufferToTxt(buffer);
            Add(log);
        }
        /// <summary>
        /// The bytes {0x0A, 0xFF} give "0A-FF-" with a trailing dash, and an empty array gives an
        /// empty string.
        /// </summary>
        static string BufferToTxt(byte[] buffer)
        {
            string s = "";
            foreach (byte b in buffer)
            {
                s += b.ToString("X2") + "-";
            }
            return s;
        }
    }
}
