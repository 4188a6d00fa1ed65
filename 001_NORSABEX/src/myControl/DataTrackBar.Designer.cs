namespace NORSABEX.myControl
{
    partial class DataTrackBar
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pal_left = new System.Windows.Forms.Panel();
            this.pb_bg = new System.Windows.Forms.PictureBox();
            this.pal_right = new System.Windows.Forms.Panel();
            this.pb_value = new System.Windows.Forms.PictureBox();
            this.lab_mode = new System.Windows.Forms.Label();
            this.sLab1 = new System.Windows.Forms.Label();
            this.sLab2 = new System.Windows.Forms.Label();
            this.sLab3 = new System.Windows.Forms.Label();
            this.sLab4 = new System.Windows.Forms.Label();
            this.sLab5 = new System.Windows.Forms.Label();
            this.sLab6 = new System.Windows.Forms.Label();
            this.sLab7 = new System.Windows.Forms.Label();
            this.sLab8 = new System.Windows.Forms.Label();
            this.sLab9 = new System.Windows.Forms.Label();
            this.sLab10 = new System.Windows.Forms.Label();
            this.sLab11 = new System.Windows.Forms.Label();
            this.sLab12 = new System.Windows.Forms.Label();
            this.sLab13 = new System.Windows.Forms.Label();
            this.sLab14 = new System.Windows.Forms.Label();
            this.sLab15 = new System.Windows.Forms.Label();
            this.sLab16 = new System.Windows.Forms.Label();
            this.sLab17 = new System.Windows.Forms.Label();
            this.sLab18 = new System.Windows.Forms.Label();
            this.sLab19 = new System.Windows.Forms.Label();
            this.sLab20 = new System.Windows.Forms.Label();
            this.sLab21 = new System.Windows.Forms.Label();
            this.sLab22 = new System.Windows.Forms.Label();
            this.sLab23 = new System.Windows.Forms.Label();
            this.sLab24 = new System.Windows.Forms.Label();
            this.sLab25 = new System.Windows.Forms.Label();
            this.sLab26 = new System.Windows.Forms.Label();
            this.sLab27 = new System.Windows.Forms.Label();
            this.sLab28 = new System.Windows.Forms.Label();
            this.sLab29 = new System.Windows.Forms.Label();
            this.sLab30 = new System.Windows.Forms.Label();
            this.sLab31 = new System.Windows.Forms.Label();
            this.sLab32 = new System.Windows.Forms.Label();
            this.sLab33 = new System.Windows.Forms.Label();
            this.sLab34 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pb_bg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_value)).BeginInit();
            this.SuspendLayout();
            // 
            // pal_left
            // 
            this.pal_left.BackColor = System.Drawing.Color.White;
            this.pal_left.Location = new System.Drawing.Point(0, 15);
            this.pal_left.Name = "pal_left";
            this.pal_left.Size = new System.Drawing.Size(145, 12);
            this.pal_left.TabIndex = 0;
            // 
            // pb_bg
            // 
            this.pb_bg.BackColor = System.Drawing.Color.Gray;
            this.pb_bg.Location = new System.Drawing.Point(0, 31);
            this.pb_bg.Name = "pb_bg";
            this.pb_bg.Size = new System.Drawing.Size(100, 8);
            this.pb_bg.TabIndex = 2;
            this.pb_bg.TabStop = false;
            this.pb_bg.Visible = false;
            // 
            // pal_right
            // 
            this.pal_right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(66)))), ((int)(((byte)(107)))));
            this.pal_right.Location = new System.Drawing.Point(147, 15);
            this.pal_right.Name = "pal_right";
            this.pal_right.Size = new System.Drawing.Size(200, 12);
            this.pal_right.TabIndex = 1;
            // 
            // pb_value
            // 
            this.pb_value.BackColor = System.Drawing.Color.Green;
            this.pb_value.Location = new System.Drawing.Point(121, 31);
            this.pb_value.Name = "pb_value";
            this.pb_value.Size = new System.Drawing.Size(100, 8);
            this.pb_value.TabIndex = 2;
            this.pb_value.TabStop = false;
            // 
            // lab_mode
            // 
            this.lab_mode.AutoSize = true;
            this.lab_mode.Font = new System.Drawing.Font("宋体", 8F);
            this.lab_mode.ForeColor = System.Drawing.Color.White;
            this.lab_mode.Location = new System.Drawing.Point(3, 1);
            this.lab_mode.Name = "lab_mode";
            this.lab_mode.Size = new System.Drawing.Size(17, 11);
            this.lab_mode.TabIndex = 3;
            this.lab_mode.Text = "10";
            this.lab_mode.Visible = false;
            // 
            // sLab1
            // 
            this.sLab1.AutoSize = true;
            this.sLab1.ForeColor = System.Drawing.Color.White;
            this.sLab1.Location = new System.Drawing.Point(3, 108);
            this.sLab1.Name = "sLab1";
            this.sLab1.Size = new System.Drawing.Size(17, 12);
            this.sLab1.TabIndex = 3;
            this.sLab1.Text = "10";
            this.sLab1.Visible = false;
            // 
            // sLab2
            // 
            this.sLab2.AutoSize = true;
            this.sLab2.ForeColor = System.Drawing.Color.White;
            this.sLab2.Location = new System.Drawing.Point(26, 108);
            this.sLab2.Name = "sLab2";
            this.sLab2.Size = new System.Drawing.Size(17, 12);
            this.sLab2.TabIndex = 3;
            this.sLab2.Text = "10";
            this.sLab2.Visible = false;
            // 
            // sLab3
            // 
            this.sLab3.AutoSize = true;
            this.sLab3.ForeColor = System.Drawing.Color.White;
            this.sLab3.Location = new System.Drawing.Point(49, 108);
            this.sLab3.Name = "sLab3";
            this.sLab3.Size = new System.Drawing.Size(17, 12);
            this.sLab3.TabIndex = 3;
            this.sLab3.Text = "10";
            this.sLab3.Visible = false;
            // 
            // sLab4
            // 
            this.sLab4.AutoSize = true;
            this.sLab4.ForeColor = System.Drawing.Color.White;
            this.sLab4.Location = new System.Drawing.Point(72, 108);
            this.sLab4.Name = "sLab4";
            this.sLab4.Size = new System.Drawing.Size(17, 12);
            this.sLab4.TabIndex = 3;
            this.sLab4.Text = "10";
            this.sLab4.Visible = false;
            // 
            // sLab5
            // 
            this.sLab5.AutoSize = true;
            this.sLab5.ForeColor = System.Drawing.Color.White;
            this.sLab5.Location = new System.Drawing.Point(109, 108);
            this.sLab5.Name = "sLab5";
            this.sLab5.Size = new System.Drawing.Size(17, 12);
            this.sLab5.TabIndex = 3;
            this.sLab5.Text = "10";
            this.sLab5.Visible = false;
            // 
            // sLab6
            // 
            this.sLab6.AutoSize = true;
            this.sLab6.ForeColor = System.Drawing.Color.White;
            this.sLab6.Location = new System.Drawing.Point(128, 108);
            this.sLab6.Name = "sLab6";
            this.sLab6.Size = new System.Drawing.Size(17, 12);
            this.sLab6.TabIndex = 3;
            this.sLab6.Text = "10";
            this.sLab6.Visible = false;
            // 
            // sLab7
            // 
            this.sLab7.AutoSize = true;
            this.sLab7.ForeColor = System.Drawing.Color.White;
            this.sLab7.Location = new System.Drawing.Point(171, 108);
            this.sLab7.Name = "sLab7";
            this.sLab7.Size = new System.Drawing.Size(17, 12);
            this.sLab7.TabIndex = 3;
            this.sLab7.Text = "10";
            this.sLab7.Visible = false;
            // 
            // sLab8
            // 
            this.sLab8.AutoSize = true;
            this.sLab8.ForeColor = System.Drawing.Color.White;
            this.sLab8.Location = new System.Drawing.Point(194, 108);
            this.sLab8.Name = "sLab8";
            this.sLab8.Size = new System.Drawing.Size(17, 12);
            this.sLab8.TabIndex = 3;
            this.sLab8.Text = "10";
            this.sLab8.Visible = false;
            // 
            // sLab9
            // 
            this.sLab9.AutoSize = true;
            this.sLab9.ForeColor = System.Drawing.Color.White;
            this.sLab9.Location = new System.Drawing.Point(234, 108);
            this.sLab9.Name = "sLab9";
            this.sLab9.Size = new System.Drawing.Size(17, 12);
            this.sLab9.TabIndex = 3;
            this.sLab9.Text = "10";
            this.sLab9.Visible = false;
            // 
            // sLab10
            // 
            this.sLab10.AutoSize = true;
            this.sLab10.ForeColor = System.Drawing.Color.White;
            this.sLab10.Location = new System.Drawing.Point(252, 108);
            this.sLab10.Name = "sLab10";
            this.sLab10.Size = new System.Drawing.Size(17, 12);
            this.sLab10.TabIndex = 3;
            this.sLab10.Text = "10";
            this.sLab10.Visible = false;
            // 
            // sLab11
            // 
            this.sLab11.AutoSize = true;
            this.sLab11.ForeColor = System.Drawing.Color.White;
            this.sLab11.Location = new System.Drawing.Point(3, 120);
            this.sLab11.Name = "sLab11";
            this.sLab11.Size = new System.Drawing.Size(17, 12);
            this.sLab11.TabIndex = 3;
            this.sLab11.Text = "10";
            this.sLab11.Visible = false;
            // 
            // sLab12
            // 
            this.sLab12.AutoSize = true;
            this.sLab12.ForeColor = System.Drawing.Color.White;
            this.sLab12.Location = new System.Drawing.Point(26, 120);
            this.sLab12.Name = "sLab12";
            this.sLab12.Size = new System.Drawing.Size(17, 12);
            this.sLab12.TabIndex = 3;
            this.sLab12.Text = "10";
            this.sLab12.Visible = false;
            // 
            // sLab13
            // 
            this.sLab13.AutoSize = true;
            this.sLab13.ForeColor = System.Drawing.Color.White;
            this.sLab13.Location = new System.Drawing.Point(49, 120);
            this.sLab13.Name = "sLab13";
            this.sLab13.Size = new System.Drawing.Size(17, 12);
            this.sLab13.TabIndex = 3;
            this.sLab13.Text = "10";
            this.sLab13.Visible = false;
            // 
            // sLab14
            // 
            this.sLab14.AutoSize = true;
            this.sLab14.ForeColor = System.Drawing.Color.White;
            this.sLab14.Location = new System.Drawing.Point(72, 120);
            this.sLab14.Name = "sLab14";
            this.sLab14.Size = new System.Drawing.Size(17, 12);
            this.sLab14.TabIndex = 3;
            this.sLab14.Text = "10";
            this.sLab14.Visible = false;
            // 
            // sLab15
            // 
            this.sLab15.AutoSize = true;
            this.sLab15.ForeColor = System.Drawing.Color.White;
            this.sLab15.Location = new System.Drawing.Point(109, 120);
            this.sLab15.Name = "sLab15";
            this.sLab15.Size = new System.Drawing.Size(17, 12);
            this.sLab15.TabIndex = 3;
            this.sLab15.Text = "10";
            this.sLab15.Visible = false;
            // 
            // sLab16
            // 
            this.sLab16.AutoSize = true;
            this.sLab16.ForeColor = System.Drawing.Color.White;
            this.sLab16.Location = new System.Drawing.Point(128, 120);
            this.sLab16.Name = "sLab16";
            this.sLab16.Size = new System.Drawing.Size(17, 12);
            this.sLab16.TabIndex = 3;
            this.sLab16.Text = "10";
            this.sLab16.Visible = false;
            // 
            // sLab17
            // 
            this.sLab17.AutoSize = true;
            this.sLab17.ForeColor = System.Drawing.Color.White;
            this.sLab17.Location = new System.Drawing.Point(171, 120);
            this.sLab17.Name = "sLab17";
            this.sLab17.Size = new System.Drawing.Size(17, 12);
            this.sLab17.TabIndex = 3;
            this.sLab17.Text = "10";
            this.sLab17.Visible = false;
            // 
            // sLab18
            // 
            this.sLab18.AutoSize = true;
            this.sLab18.ForeColor = System.Drawing.Color.White;
            this.sLab18.Location = new System.Drawing.Point(194, 120);
            this.sLab18.Name = "sLab18";
            this.sLab18.Size = new System.Drawing.Size(17, 12);
            this.sLab18.TabIndex = 3;
            this.sLab18.Text = "10";
            this.sLab18.Visible = false;
            // 
            // sLab19
            // 
            this.sLab19.AutoSize = true;
            this.sLab19.ForeColor = System.Drawing.Color.White;
            this.sLab19.Location = new System.Drawing.Point(234, 120);
            this.sLab19.Name = "sLab19";
            this.sLab19.Size = new System.Drawing.Size(17, 12);
            this.sLab19.TabIndex = 3;
            this.sLab19.Text = "10";
            this.sLab19.Visible = false;
            // 
            // sLab20
            // 
            this.sLab20.AutoSize = true;
            this.sLab20.ForeColor = System.Drawing.Color.White;
            this.sLab20.Location = new System.Drawing.Point(252, 120);
            this.sLab20.Name = "sLab20";
            this.sLab20.Size = new System.Drawing.Size(17, 12);
            this.sLab20.TabIndex = 3;
            this.sLab20.Text = "10";
            this.sLab20.Visible = false;
            // 
            // sLab21
            // 
            this.sLab21.AutoSize = true;
            this.sLab21.ForeColor = System.Drawing.Color.White;
            this.sLab21.Location = new System.Drawing.Point(3, 132);
            this.sLab21.Name = "sLab21";
            this.sLab21.Size = new System.Drawing.Size(17, 12);
            this.sLab21.TabIndex = 3;
            this.sLab21.Text = "10";
            this.sLab21.Visible = false;
            // 
            // sLab22
            // 
            this.sLab22.AutoSize = true;
            this.sLab22.ForeColor = System.Drawing.Color.White;
            this.sLab22.Location = new System.Drawing.Point(26, 132);
            this.sLab22.Name = "sLab22";
            this.sLab22.Size = new System.Drawing.Size(17, 12);
            this.sLab22.TabIndex = 3;
            this.sLab22.Text = "10";
            this.sLab22.Visible = false;
            // 
            // sLab23
            // 
            this.sLab23.AutoSize = true;
            this.sLab23.ForeColor = System.Drawing.Color.White;
            this.sLab23.Location = new System.Drawing.Point(49, 132);
            this.sLab23.Name = "sLab23";
            this.sLab23.Size = new System.Drawing.Size(17, 12);
            this.sLab23.TabIndex = 3;
            this.sLab23.Text = "10";
            this.sLab23.Visible = false;
            // 
            // sLab24
            // 
            this.sLab24.AutoSize = true;
            this.sLab24.ForeColor = System.Drawing.Color.White;
            this.sLab24.Location = new System.Drawing.Point(72, 132);
            this.sLab24.Name = "sLab24";
            this.sLab24.Size = new System.Drawing.Size(17, 12);
            this.sLab24.TabIndex = 3;
            this.sLab24.Text = "10";
            this.sLab24.Visible = false;
            // 
            // sLab25
            // 
            this.sLab25.AutoSize = true;
            this.sLab25.ForeColor = System.Drawing.Color.White;
            this.sLab25.Location = new System.Drawing.Point(109, 132);
            this.sLab25.Name = "sLab25";
            this.sLab25.Size = new System.Drawing.Size(17, 12);
            this.sLab25.TabIndex = 3;
            this.sLab25.Text = "10";
            this.sLab25.Visible = false;
            // 
            // sLab26
            // 
            this.sLab26.AutoSize = true;
            this.sLab26.ForeColor = System.Drawing.Color.White;
            this.sLab26.Location = new System.Drawing.Point(128, 132);
            this.sLab26.Name = "sLab26";
            this.sLab26.Size = new System.Drawing.Size(17, 12);
            this.sLab26.TabIndex = 3;
            this.sLab26.Text = "10";
            this.sLab26.Visible = false;
            // 
            // sLab27
            // 
            this.sLab27.AutoSize = true;
            this.sLab27.ForeColor = System.Drawing.Color.White;
            this.sLab27.Location = new System.Drawing.Point(171, 132);
            this.sLab27.Name = "sLab27";
            this.sLab27.Size = new System.Drawing.Size(17, 12);
            this.sLab27.TabIndex = 3;
            this.sLab27.Text = "10";
            this.sLab27.Visible = false;
            // 
            // sLab28
            // 
            this.sLab28.AutoSize = true;
            this.sLab28.ForeColor = System.Drawing.Color.White;
            this.sLab28.Location = new System.Drawing.Point(194, 132);
            this.sLab28.Name = "sLab28";
            this.sLab28.Size = new System.Drawing.Size(17, 12);
            this.sLab28.TabIndex = 3;
            this.sLab28.Text = "10";
            this.sLab28.Visible = false;
            // 
            // sLab29
            // 
            this.sLab29.AutoSize = true;
            this.sLab29.ForeColor = System.Drawing.Color.White;
            this.sLab29.Location = new System.Drawing.Point(234, 132);
            this.sLab29.Name = "sLab29";
            this.sLab29.Size = new System.Drawing.Size(17, 12);
            this.sLab29.TabIndex = 3;
            this.sLab29.Text = "10";
            this.sLab29.Visible = false;
            // 
            // sLab30
            // 
            this.sLab30.AutoSize = true;
            this.sLab30.ForeColor = System.Drawing.Color.White;
            this.sLab30.Location = new System.Drawing.Point(252, 132);
            this.sLab30.Name = "sLab30";
            this.sLab30.Size = new System.Drawing.Size(17, 12);
            this.sLab30.TabIndex = 3;
            this.sLab30.Text = "10";
            this.sLab30.Visible = false;
            // 
            // sLab31
            // 
            this.sLab31.AutoSize = true;
            this.sLab31.ForeColor = System.Drawing.Color.White;
            this.sLab31.Location = new System.Drawing.Point(3, 144);
            this.sLab31.Name = "sLab31";
            this.sLab31.Size = new System.Drawing.Size(17, 12);
            this.sLab31.TabIndex = 3;
            this.sLab31.Text = "10";
            this.sLab31.Visible = false;
            // 
            // sLab32
            // 
            this.sLab32.AutoSize = true;
            this.sLab32.ForeColor = System.Drawing.Color.White;
            this.sLab32.Location = new System.Drawing.Point(26, 144);
            this.sLab32.Name = "sLab32";
            this.sLab32.Size = new System.Drawing.Size(17, 12);
            this.sLab32.TabIndex = 3;
            this.sLab32.Text = "10";
            this.sLab32.Visible = false;
            // 
            // sLab33
            // 
            this.sLab33.AutoSize = true;
            this.sLab33.ForeColor = System.Drawing.Color.White;
            this.sLab33.Location = new System.Drawing.Point(49, 144);
            this.sLab33.Name = "sLab33";
            this.sLab33.Size = new System.Drawing.Size(17, 12);
            this.sLab33.TabIndex = 3;
            this.sLab33.Text = "10";
            this.sLab33.Visible = false;
            // 
            // sLab34
            // 
            this.sLab34.AutoSize = true;
            this.sLab34.ForeColor = System.Drawing.Color.White;
            this.sLab34.Location = new System.Drawing.Point(72, 144);
            this.sLab34.Name = "sLab34";
            this.sLab34.Size = new System.Drawing.Size(17, 12);
            this.sLab34.TabIndex = 3;
            this.sLab34.Text = "10";
            this.sLab34.Visible = false;
            // 
            // DataTrackBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pb_value);
            this.Controls.Add(this.pb_bg);
            this.Controls.Add(this.sLab34);
            this.Controls.Add(this.sLab30);
            this.Controls.Add(this.sLab20);
            this.Controls.Add(this.sLab10);
            this.Controls.Add(this.sLab33);
            this.Controls.Add(this.sLab29);
            this.Controls.Add(this.sLab19);
            this.Controls.Add(this.sLab9);
            this.Controls.Add(this.sLab32);
            this.Controls.Add(this.sLab28);
            this.Controls.Add(this.sLab18);
            this.Controls.Add(this.sLab8);
            this.Controls.Add(this.sLab31);
            this.Controls.Add(this.sLab27);
            this.Controls.Add(this.sLab17);
            this.Controls.Add(this.sLab7);
            this.Controls.Add(this.sLab26);
            this.Controls.Add(this.sLab16);
            this.Controls.Add(this.sLab6);
            this.Controls.Add(this.sLab25);
            this.Controls.Add(this.sLab15);
            this.Controls.Add(this.sLab5);
            this.Controls.Add(this.sLab24);
            this.Controls.Add(this.sLab14);
            this.Controls.Add(this.sLab4);
            this.Controls.Add(this.sLab23);
            this.Controls.Add(this.sLab13);
            this.Controls.Add(this.sLab3);
            this.Controls.Add(this.sLab22);
            this.Controls.Add(this.sLab12);
            this.Controls.Add(this.sLab2);
            this.Controls.Add(this.sLab21);
            this.Controls.Add(this.sLab11);
            this.Controls.Add(this.sLab1);
            this.Controls.Add(this.lab_mode);
            this.Controls.Add(this.pal_left);
            this.Controls.Add(this.pal_right);
            this.Name = "DataTrackBar";
            this.Size = new System.Drawing.Size(272, 171);
            this.SizeChanged += new System.EventHandler(this.DataTrackBar_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pb_bg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_value)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pal_left;
        private System.Windows.Forms.Panel pal_right;
        private System.Windows.Forms.PictureBox pb_bg;
        private System.Windows.Forms.Label lab_mode;
        private System.Windows.Forms.PictureBox pb_value;
        private System.Windows.Forms.Label sLab1;
        private System.Windows.Forms.Label sLab2;
        private System.Windows.Forms.Label sLab3;
        private System.Windows.Forms.Label sLab4;
        private System.Windows.Forms.Label sLab5;
        private System.Windows.Forms.Label sLab6;
        private System.Windows.Forms.Label sLab7;
        private System.Windows.Forms.Label sLab8;
        private System.Windows.Forms.Label sLab9;
        private System.Windows.Forms.Label sLab10;
        private System.Windows.Forms.Label sLab11;
        private System.Windows.Forms.Label sLab12;
        private System.Windows.Forms.Label sLab13;
        private System.Windows.Forms.Label sLab14;
        private System.Windows.Forms.Label sLab15;
        private System.Windows.Forms.Label sLab16;
        private System.Windows.Forms.Label sLab17;
        private System.Windows.Forms.Label sLab18;
        private System.Windows.Forms.Label sLab19;
        private System.Windows.Forms.Label sLab20;
        private System.Windows.Forms.Label sLab21;
        private System.Windows.Forms.Label sLab22;
        private System.Windows.Forms.Label sLab23;
        private System.Windows.Forms.Label sLab24;
        private System.Windows.Forms.Label sLab25;
        private System.Windows.Forms.Label sLab26;
        private System.Windows.Forms.Label sLab27;
        private System.Windows.Forms.Label sLab28;
        private System.Windows.Forms.Label sLab29;
        private System.Windows.Forms.Label sLab30;
        private System.Windows.Forms.Label sLab31;
        private System.Windows.Forms.Label sLab32;
        private System.Windows.Forms.Label sLab33;
        private System.Windows.Forms.Label sLab34;
    }
}
