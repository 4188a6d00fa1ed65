/*
 * Wraps the winmm timer-resolution calls and stores each setting as a text file named after its
 * key plus ".setting" in the application folder.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NORSABEX.Radio
{
    public static class Utils
    {
        /// <summary>
        /// timeBeginPeriod takes a period in milliseconds, and each call must be matched by a
        /// timeEndPeriod call with the same value.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod")]
        public static extern int TimeBeginPeriod(int period);

        [DllImport("winmm.dll", EntryPoint = "timeEndPeriod")]
        public static extern int TimeEndPeriod(int period);

        /// <summary>
        /// Each setting is one file, named after its key, beside the executable.
        /// </summary>
        public static string GetStringSetting(string key, string defaultValue)
        {
            string path = Path.Combine(Application.StartupPath, key + ".setting");
            return File.Exists(path) ? File.ReadAllText(path) : defaultValue;
        }

        public static void SaveSetting(string key, string value)
        {
            File.WriteAllText(Path.Combine(Application.StartupPath, key + ".setting"), value);
        }
    }
}
