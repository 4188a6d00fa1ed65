using System;

namespace NORSABEX.Cache.CacheModel
{
    /// <summary>
    /// 日志数据
    /// </summary>
    public class LogModel
    {
        /// <summary>
        /// 日志生成时间
        /// </summary>
        public DateTime time;
        /// <summary>
        /// 日志内容
        /// </summary>
        public string log;
    }
}
