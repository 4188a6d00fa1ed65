/*
 * Keeps a bounded first-in first-out queue of items and writes timestamped lines to hourly log
 * files. The fields are static in a generic class, so each closed type, such as
 * BaseCache<LogModel>, has its own queue, lock and limit, and its subclasses share them. Add and
 * Get take the same lock, so threads that add and threads that take see one consistent list.
 */
using NORSABEX.Cache.CacheModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace NORSABEX.Cache
{
    public class BaseCache<T>
    {
        static List<T> cache = new List<T>();//缓存队列
        static object cacheLocker=new object();//队列锁
        /// <summary>
        /// Sets the maximum queue length; zero or a negative value set through Ini turns the limit
        /// off in Add.
        /// </summary>
        static int listCount = 100;//队列设置长度
        static string logPath = "C:/CNSDRLOG";//日志路径
        /// <summary>
        /// A new limit does not trim items already queued: a full list drops only one item per Add,
        /// so its size stays where it was.
        /// </summary>
        public static void Ini(int count)
        {
            listCount = count;
        }

        /// <summary>
        /// 添加数据到缓存队列 当达到指定长度时剔除第一条数据
        /// </summary>
        /// <param name="data"></param>
        public static void Add(T data)
        {
            
            lock (cacheLocker)
            {
                // With a limit of 100 and 100 items held, the oldest item is dropped and the new
                // one takes its place, so the count stays at 100.
                if (listCount > 0 && cache.Count >= listCount)
                {
                    cache.Remove(cache[0]);//当 超过队列指定长度 剔除第一条数据
                }
                cache.Add(data);//添加数据
            }
        }
        /// <summary>
        /// 获取指定长度的数据
        /// </summary>
        /// <param name="count">获取数据的 数量</param>
        /// <returns></returns>
        public static List<T> Get(int count)
        {
            List<T> res = new List<T>();//要返回的数据
            lock (cacheLocker)
            {
                // Takes up to count of the oldest items in order and removes them; a count of zero
                // or less, or an empty queue, gives an empty list.
                for (int i = 0; i < count; i++)
                {
                    if (cache.Count > 0)
                    {
                        res.Add(cache[0]);//添加数据
                        cache.Remove(cache[0]);//删除数据
                    }
                }
                
            }
            return res;
        }
        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="tip"></param>
        public static void WriteLog(string msg, string tip)
        {
            try
            {
               // Uses one folder per day and one file per hour, named from the yyyyMMdd and
               // yyyyMMddHH formats of the current time.
               string Path= logPath + "/" + DateTime.Now.ToString("yyyyMMdd");
               if (!Directory.Exists(Path))
               {
                   Directory.CreateDirectory(Path);
               }
               string fileName = Path + "/plc" + DateTime.Now.ToString("yyyyMMddHH") + ".log";
               if (File.Exists(fileName))
               {
                   using (StreamWriter sw = File.AppendText(fileName))
                   {
                       sw.WriteLine($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}--{msg}--{tip}");
                   }                  
               }
               else
               {
                    using (StreamWriter sw = File.CreateText(fileName))
                   {
                       sw.WriteLine($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}--{msg}--{tip}");
                   }      
                    
               }
            }
            catch (Exception e)
            {               
                // Any failure in the try block goes to the console and is not thrown to the
                // caller.
                Console.Write(e.ToString());
            }
        }

    }
}
