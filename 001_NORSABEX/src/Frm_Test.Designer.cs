namespace NORSABEX
{
    partial class Frm_Test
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
            this.pal_radio = new System.Windows.Forms.Panel();
            this.grb_powerHilow = new System.Windows.Forms.GroupBox();
            this.rb_low = new System.Windows.Forms.RadioButton();
            this.rb_hi = new System.Windows.Forms.RadioButton();
            this.lab_PowerHiLow = new System.Windows.Forms.Label();
            this.grb_sendPower = new System.Windows.Forms.GroupBox();
            this.lab_sendPower = new System.Windows.Forms.Label();
            this.tcb_PA = new System.Windows.Forms.TrackBar();
            this.label36 = new System.Windows.Forms.Label();
            this.pal_radio.SuspendLayout();
            this.grb_powerHilow.SuspendLayout();
            this.grb_sendPower.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcb_PA)).BeginInit();
            this.SuspendLayout();
            // 
            // pal_radio
            // 
            this.pal_radio.AutoScroll = true;
            this.pal_radio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(38)))), ((int)(((byte)(72)))));
            this.pal_radio.Controls.Add(this.grb_powerHilow);
            this.pal_radio.Controls.Add(this.grb_sendPower);
            this.pal_radio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pal_radio.Location = new System.Drawing.Point(0, 0);
            this.pal_radio.Name = "pal_radio";
            this.pal_radio.Size = new System.Drawing.Size(1216, 1018);
            this.pal_radio.TabIndex = 172;
            // 
            // grb_powerHilow
            // 
            this.grb_powerHilow.Controls.Add(this.rb_low);
            this.grb_powerHilow.Controls.Add(this.rb_hi);
            this.grb_powerHilow.Controls.Add(this.lab_PowerHiLow);
            this.grb_powerHilow.Location = new System.Drawing.Point(205, 15650);
            this.grb_powerHilow.Name = "grb_powerHilow";
            this.grb_powerHilow.Size = new System.Drawing.Size(202, 82);
            this.grb_powerHilow.TabIndex = 170;
            this.grb_powerHilow.TabStop = false;
            // 
            // rb_low
            // 
            this.rb_low.AutoSize = true;
            this.rb_low.ForeColor = System.Drawing.Color.White;
            this.rb_low.Location = new System.Drawing.Point(67, 37);
            this.rb_low.Name = "rb_low";
            this.rb_low.Size = new System.Drawing.Size(41, 16);
            this.rb_low.TabIndex = 170;
            this.rb_low.TabStop = true;
            this.rb_low.Text = "low";
            this.rb_low.UseVisualStyleBackColor = true;
            // 
            // rb_hi
            // 
            this.rb_hi.AutoSize = true;
            this.rb_hi.ForeColor = System.Drawing.Color.White;
            this.rb_hi.Location = new System.Drawing.Point(15, 37);
            this.rb_hi.Name = "rb_hi";
            this.rb_hi.Size = new System.Drawing.Size(35, 16);
            this.rb_hi.TabIndex = 170;
            this.rb_hi.TabStop = true;
            this.rb_hi.Text = "Hi";
            this.rb_hi.UseVisualStyleBackColor = true;
            // 
            // lab_PowerHiLow
            // 
            this.lab_PowerHiLow.AutoSize = true;
            this.lab_PowerHiLow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(38)))), ((int)(((byte)(72)))));
            this.lab_PowerHiLow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_PowerHiLow.Font = new System.Drawing.Font("宋体", 13F);
            this.lab_PowerHiLow.ForeColor = System.Drawing.Color.White;
            this.lab_PowerHiLow.Location = new System.Drawing.Point(7, 200);
            this.lab_PowerHiLow.Name = "lab_PowerHiLow";
            this.lab_PowerHiLow.Size = new System.Drawing.Size(125, 18);
            this.lab_PowerHiLow.TabIndex = 166;
            this.lab_PowerHiLow.Text = "Power HiLow -";
            // 
            // grb_sendPower
            // 
            this.grb_sendPower.Controls.Add(this.lab_sendPower);
            this.grb_sendPower.Controls.Add(this.tcb_PA);
            this.grb_sendPower.Controls.Add(this.label36);
            this.grb_sendPower.Location = new System.Drawing.Point(-205, 15550);
            this.grb_sendPower.Name = "grb_sendPower";
            this.grb_sendPower.Size = new System.Drawing.Size(205, 82);
            this.grb_sendPower.TabIndex = 170;
            this.grb_sendPower.TabStop = false;
            // 
            // lab_sendPower
            // 
            this.lab_sendPower.AutoSize = true;
            this.lab_sendPower.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(38)))), ((int)(((byte)(72)))));
            this.lab_sendPower.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lab_sendPower.Font = new System.Drawing.Font("宋体", 13F);
            this.lab_sendPower.ForeColor = System.Drawing.Color.White;
            this.lab_sendPower.Location = new System.Drawing.Point(7, 2);
            this.lab_sendPower.Name = "lab_sendPower";
            this.lab_sendPower.Size = new System.Drawing.Size(116, 18);
            this.lab_sendPower.TabIndex = 166;
            this.lab_sendPower.Text = "Send Power -";
            // 
            // tcb_PA
            // 
            this.tcb_PA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(38)))), ((int)(((byte)(72)))));
            this.tcb_PA.Location = new System.Drawing.Point(51, 22);
            this.tcb_PA.Maximum = 100;
            this.tcb_PA.Name = "tcb_PA";
            this.tcb_PA.RightToLeftLayout = true;
            this.tcb_PA.Size = new System.Drawing.Size(203, 45);
            this.tcb_PA.TabIndex = 168;
            this.tcb_PA.TickFrequency = 5;
            this.tcb_PA.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.ForeColor = System.Drawing.Color.White;
            this.label36.Location = new System.Drawing.Point(18, 33);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(17, 12);
            this.label36.TabIndex = 169;
            this.label36.Text = "PA";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Frm_Test
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1216, 1018);
            this.Controls.Add(this.pal_radio);
            this.Name = "Frm_Test";
            this.Text = "Frm_Test";
            this.pal_radio.ResumeLayout(false);
            this.grb_powerHilow.ResumeLayout(false);
            this.grb_powerHilow.PerformLayout();
            this.grb_sendPower.ResumeLayout(false);
            this.grb_sendPower.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcb_PA)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pal_radio;
        private System.Windows.Forms.GroupBox grb_powerHilow;
        private System.Windows.Forms.RadioButton rb_low;
        private System.Windows.Forms.RadioButton rb_hi;
        private System.Windows.Forms.Label lab_PowerHiLow;
        private System.Windows.Forms.GroupBox grb_sendPower;
        private System.Windows.Forms.Label lab_sendPower;
        private System.Windows.Forms.TrackBar tcb_PA;
        public System.Windows.Forms.Label label36;
    }
}
