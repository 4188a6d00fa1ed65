/*
 * Starts the WinForms application and holds the global user settings. Main loads the JSON settings
 * from userConfig.ini beside the executable into the shared static userConfig. It then hooks a
 * crash logger, raises process priority and timer resolution on Windows, and starts DSPThreadPool
 * before running Frm_Frame. After the main form closes it restores the timer period and terminates
 * the pool. Other code reads and changes Program.userConfig and calls SaveUserConfig to write it
 * back. SetOpenOrCloseForm keeps a "|"-terminated list of form marks in the LastForm setting.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NORSABEX.Model;
using NORSABEX.Radio;

namespace NORSABEX {
    /// <summary>
    /// 主线程类
    /// 实现了程序的入口
    /// </summary>
    public static class Program {
        /// <summary>
        /// Built from the executable's directory, so the settings file is found whatever the
        /// current directory is.
        /// </summary>
        private static string userConfigSavePath = Application.StartupPath + "\\userConfig.ini";
        /// <summary>
        /// Starts as a default instance; LoadUserConfig replaces the whole object only when the
        /// file exists and parses.
        /// </summary>
        public static UserConfig userConfig = new UserConfig();
        /// <summary>
        /// 主界面入口
        /// </summary>
        [STAThread]
        static void Main() {
            try {
                // Runs before the crash handler is attached and before any form exists; a failure
                // shows a message box and startup continues with defaults.
                LoadUserConfig();
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                if (Environment.OSVersion.Platform == PlatformID.Win32Windows || Environment.OSVersion.Platform == PlatformID.Win32NT) {
                    System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
                    current.PriorityBoostEnabled = true;
                    current.PriorityClass = System.Diagnostics.ProcessPriorityClass.RealTime;
                    // Paired with the TimeEndPeriod(1) call after the message loop, which must use
                    // the same argument.
                    Utils.TimeBeginPeriod(1);
                }

                // The pool is started before the main form exists and terminated only after
                // Application.Run returns.
                DSPThreadPool.Initialize();

                // Turns off the WinForms cross-thread check, so controls touched from non-UI
                // threads raise no exception.
                Control.CheckForIllegalCrossThreadCalls = false;
                Application.EnableVisualStyles();
                Application.Run(new Frm_Frame());

                if (Environment.OSVersion.Platform == PlatformID.Win32Windows || Environment.OSVersion.Platform == PlatformID.Win32NT) {
                    Utils.TimeEndPeriod(1);
                }

                DSPThreadPool.Terminate();

                Application.Exit();
                
            } catch (Exception ex) {
                // Exceptions caught here go to the same logger, marked as not terminating.
                CurrentDomain_UnhandledException(null, new UnhandledExceptionEventArgs(ex, false));
            }

        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            var exception = (Exception)e.ExceptionObject;
            // Overwrites crash.txt each time, keeping only the latest exception; the relative path
            // resolves against the current directory.
            File.WriteAllText("crash.txt",exception.Message + "\r\n" + exception.StackTrace);
        }

        /// <summary>
        /// 启用或关闭窗体
        /// </summary>
        /// <param name="formMark"></param>
        /// <param name="isOpen"></param>
        public static void SetOpenOrCloseForm(string formMark, bool isOpen) {
            try {
                // Each mark is stored with a trailing "|". For example, opening "A" then "B" gives
                // "A|B|", and closing "A" leaves "B|"; the Contains check stops a mark being added
                // twice.
                string markTag = formMark + "|";
                string lastForm = Utils.GetStringSetting("LastForm", "");
                if (isOpen) {
                    if (!lastForm.Contains(markTag)) {
                        lastForm += markTag;
                    }
                } else {
                    if (lastForm.Contains(markTag)) {
                        lastForm = lastForm.Replace(markTag, "");
                    }
                }
                Utils.SaveSetting("LastForm", lastForm);
            } catch (Exception) {

            }

        }

        /// <summary>
        /// 从配置文件中加载信息到全局类中
        /// </summary>
        public static void LoadUserConfig() {
            try {
                if (File.Exists(userConfigSavePath)) {
                    // Reads with Encoding.Default to match the encoding SaveUserConfig writes.
                    var content = File.ReadAllText(userConfigSavePath, Encoding.Default);
                    System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    userConfig = serializer.Deserialize<UserConfig>(content);
                }
            } catch (Exception ex) {
                MessageBox.Show("LoadUserConfig Error:" + ex.Message);
            }
        }

        /// <summary>
        /// 将配置信息从全局类中保存到配置文件中
        /// </summary>
        public static void SaveUserConfig() {
            try {
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                var content = serializer.Serialize(userConfig);
                File.WriteAllText(userConfigSavePath, content, Encoding.Default);
            } catch (Exception ex) {
                MessageBox.Show("LoadUserConfig Error:" + ex.Message);
            }

        }
    }
}
