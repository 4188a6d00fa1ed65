namespace NORSABEX
{
    partial class Frm_Frame
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lab_settings = new System.Windows.Forms.Label();
            this.cmb_port = new System.Windows.Forms.ComboBox();
            this.cmb_baud = new System.Windows.Forms.ComboBox();
            this.cmb_stopBits = new System.Windows.Forms.ComboBox();
            this.cmb_dataBits = new System.Windows.Forms.ComboBox();
            this.cmb_parity = new System.Windows.Forms.ComboBox();
            this.btn_open = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.lab_state = new System.Windows.Forms.Label();
            this.txt_command = new System.Windows.Forms.TextBox();
            this.btn_send = new System.Windows.Forms.Button();
            this.btn_test = new System.Windows.Forms.Button();
            this.lst_log = new System.Windows.Forms.ListBox();
            this.timer_log = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lab_settings
            // 
            this.lab_settings.AutoSize = true;
            this.lab_settings.Location = new System.Drawing.Point(12, 9);
            this.lab_settings.Name = "lab_settings";
            this.lab_settings.Text = "Port / baud rate / stop bits / data bits / parity";
            // 
            // cmb_port
            // 
            this.cmb_port.Location = new System.Drawing.Point(12, 28);
            this.cmb_port.Name = "cmb_port";
            this.cmb_port.Size = new System.Drawing.Size(120, 20);
            // 
            // cmb_baud
            // 
            this.cmb_baud.Items.AddRange(new object[] { "4800", "9600", "19200", "38400", "57600", "115200" });
            this.cmb_baud.Location = new System.Drawing.Point(138, 28);
            this.cmb_baud.Name = "cmb_baud";
            this.cmb_baud.Size = new System.Drawing.Size(80, 20);
            // 
            // cmb_stopBits
            // 
            this.cmb_stopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_stopBits.Items.AddRange(new object[] { "0", "1", "1.5", "2" });
            this.cmb_stopBits.Location = new System.Drawing.Point(224, 28);
            this.cmb_stopBits.Name = "cmb_stopBits";
            this.cmb_stopBits.Size = new System.Drawing.Size(50, 20);
            // 
            // cmb_dataBits
            // 
            this.cmb_dataBits.Items.AddRange(new object[] { "5", "6", "7", "8" });
            this.cmb_dataBits.Location = new System.Drawing.Point(280, 28);
            this.cmb_dataBits.Name = "cmb_dataBits";
            this.cmb_dataBits.Size = new System.Drawing.Size(50, 20);
            // 
            // cmb_parity
            // 
            this.cmb_parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_parity.Items.AddRange(new object[] { "None", "Odd", "Even" });
            this.cmb_parity.Location = new System.Drawing.Point(336, 28);
            this.cmb_parity.Name = "cmb_parity";
            this.cmb_parity.Size = new System.Drawing.Size(70, 20);
            // 
            // btn_open
            // 
            this.btn_open.Location = new System.Drawing.Point(412, 26);
            this.btn_open.Name = "btn_open";
            this.btn_open.Size = new System.Drawing.Size(75, 23);
            this.btn_open.Text = "Open";
            this.btn_open.Click += new System.EventHandler(this.btn_open_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(493, 26);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.Text = "Close";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // lab_state
            // 
            this.lab_state.AutoSize = true;
            this.lab_state.Location = new System.Drawing.Point(574, 31);
            this.lab_state.Name = "lab_state";
            this.lab_state.Text = "Closed";
            // 
            // txt_command
            // 
            this.txt_command.Location = new System.Drawing.Point(12, 56);
            this.txt_command.Name = "txt_command";
            this.txt_command.Size = new System.Drawing.Size(394, 21);
            // 
            // btn_send
            // 
            this.btn_send.Location = new System.Drawing.Point(412, 55);
            this.btn_send.Name = "btn_send";
            this.btn_send.Size = new System.Drawing.Size(75, 23);
            this.btn_send.Text = "Send";
            this.btn_send.Click += new System.EventHandler(this.btn_send_Click);
            // 
            // btn_test
            // 
            this.btn_test.Location = new System.Drawing.Point(493, 55);
            this.btn_test.Name = "btn_test";
            this.btn_test.Size = new System.Drawing.Size(75, 23);
            this.btn_test.Text = "Frm_Test";
            this.btn_test.Click += new System.EventHandler(this.btn_test_Click);
            // 
            // lst_log
            // 
            this.lst_log.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lst_log.Location = new System.Drawing.Point(12, 86);
            this.lst_log.Name = "lst_log";
            this.lst_log.Size = new System.Drawing.Size(616, 304);
            // 
            // timer_log
            // 
            this.timer_log.Enabled = true;
            this.timer_log.Interval = 200;
            this.timer_log.Tick += new System.EventHandler(this.timer_log_Tick);
            // 
            // Frm_Frame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.lab_settings);
            this.Controls.Add(this.cmb_port);
            this.Controls.Add(this.cmb_baud);
            this.Controls.Add(this.cmb_stopBits);
            this.Controls.Add(this.cmb_dataBits);
            this.Controls.Add(this.cmb_parity);
            this.Controls.Add(this.btn_open);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.lab_state);
            this.Controls.Add(this.txt_command);
            this.Controls.Add(this.btn_send);
            this.Controls.Add(this.btn_test);
            this.Controls.Add(this.lst_log);
            this.Name = "Frm_Frame";
            this.Text = "NORSABEX";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm_Frame_FormClosing);
            this.Load += new System.EventHandler(this.Frm_Frame_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lab_settings;
        private System.Windows.Forms.ComboBox cmb_port;
        private System.Windows.Forms.ComboBox cmb_baud;
        private System.Windows.Forms.ComboBox cmb_stopBits;
        private System.Windows.Forms.ComboBox cmb_dataBits;
        private System.Windows.Forms.ComboBox cmb_parity;
        private System.Windows.Forms.Button btn_open;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Label lab_state;
        private System.Windows.Forms.TextBox txt_command;
        private System.Windows.Forms.Button btn_send;
        private System.Windows.Forms.Button btn_test;
        private System.Windows.Forms.ListBox lst_log;
        private System.Windows.Forms.Timer timer_log;
    }
}
