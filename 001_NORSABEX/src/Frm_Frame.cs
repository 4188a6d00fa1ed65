/*
 * Main window of a serial tool. The constructor fills the settings boxes from Program.userConfig,
 * the buttons open, close and write to the port through SerialPortControl, and a 200 ms timer
 * reads incoming data and moves LogCache entries into the list. Open errors and bad hex input only
 * add a LogCache line; no dialog is shown. Closing the window writes the boxes back into
 * userConfig and saves it. The Frm_Test window is reopened at start when the saved LastForm
 * setting contains "Frm_Test|".
 */
using System;
using System.Windows.Forms;
using NORSABEX.Cache.CacheModel;
using NORSABEX.Radio;

namespace NORSABEX
{
    /// <summary>
    /// The main window: serial settings, open and close, a command and its reply, and the log.
    /// </summary>
    public partial class Frm_Frame : Form
    {
        public Frm_Frame()
        {
            InitializeComponent();
            // cmb_port is an editable drop-down, so a saved port name that is missing from the
            // system list still shows as text.
            cmb_port.Items.AddRange(SerialPortControl.GetAllCom());
            cmb_port.Text = Program.userConfig.PortName;
            cmb_baud.Text = Program.userConfig.BaudRate.ToString();
            cmb_stopBits.SelectedItem = Program.userConfig.StopBits;
            cmb_dataBits.Text = Program.userConfig.DataBits.ToString();
            // Parity is an index into None, Odd, Even, so the saved value must be 0 to 2, or -1
            // for no selection; ComboBox throws on any other index.
            cmb_parity.SelectedIndex = Program.userConfig.Parity;
        }

        private void Frm_Frame_Load(object sender, EventArgs e)
        {
            if (Utils.GetStringSetting("LastForm", "").Contains("Frm_Test|"))
            {
                // The test window is reopened by calling the button handler, so it is tracked the
                // same way as one opened by a click.
                btn_test_Click(sender, e);
            }
        }

        private void btn_open_Click(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on a non-numeric baud or data-bits box, and that lands in the
                // same catch as a failed open, so either case only adds a log line.
                SerialPortControl.OpenCom(cmb_port.Text, int.Parse(cmb_baud.Text), (string)cmb_stopBits.SelectedItem, int.Parse(cmb_dataBits.Text), cmb_parity.SelectedIndex);
            }
            catch (Exception ee)
            {
                Cache.LogCache.AddTxt(cmb_port.Text + " Open Error:" + ee.Message);
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            SerialPortControl.CloseCom();
        }

        private void btn_send_Click(object sender, EventArgs e)
        {
            // The command is typed as hex bytes separated by spaces, e.g. "FE FE 94 E0".
            string[] hex = txt_command.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] buffer = new byte[hex.Length];
            try
            {
                for (int i = 0; i < hex.Length; i++)
                {
                    // Each token is read as base 16, so "7" gives 0x07; a token above FF or with a
                    // non-hex character throws, and nothing is sent.
                    buffer[i] = Convert.ToByte(hex[i], 16);
                }
            }
            catch (Exception ee)
            {
                Cache.LogCache.AddTxt(" Send Error:" + ee.Message);
                return;
            }
            SerialPortControl.SendBuffer(buffer, 100, true);
        }

        private void btn_test_Click(object sender, EventArgs e)
        {
            // A new window is created on every click, and it is marked open before Show.
            Frm_Test frm = new Frm_Test();
            frm.FormClosed += Frm_Test_FormClosed;
            Program.SetOpenOrCloseForm("Frm_Test", true);
            frm.Show();
        }

        private void Frm_Test_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only a close by the user clears the mark, so a test window still open at exit
            // reopens at the next start.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Program.SetOpenOrCloseForm("Frm_Test", false);
            }
        }

        private void timer_log_Tick(object sender, EventArgs e)
        {
            if (SerialPortControl.GetSeriaState())
            {
                SerialPortControl.GetBuffer();
            }
            foreach (LogModel log in Cache.LogCache.Get(100))
            {
                lst_log.Items.Add(log.time.ToString("HH:mm:ss.fff") + "  " + log.log);
                // Setting TopIndex after each added line keeps the newest entry scrolled into
                // view.
                lst_log.TopIndex = lst_log.Items.Count - 1;
            }
            lab_state.Text = SerialPortControl.GetSeriaState() ? "Open" : "Closed";
        }

        private void Frm_Frame_FormClosing(object sender, FormClosingEventArgs e)
        {
            Program.userConfig.PortName = cmb_port.Text;
            // A box that does not hold a number keeps its last saved value.
            int number;
            if (int.TryParse(cmb_baud.Text, out number))
            {
                Program.userConfig.BaudRate = number;
            }
            // An empty stop-bits selection stores null, and an empty parity selection stores -1.
            Program.userConfig.StopBits = (string)cmb_stopBits.SelectedItem;
            if (int.TryParse(cmb_dataBits.Text, out number))
            {
                Program.userConfig.DataBits = number;
            }
            Program.userConfig.Parity = cmb_parity.SelectedIndex;
            Program.SaveUserConfig();
        }
    }
}
