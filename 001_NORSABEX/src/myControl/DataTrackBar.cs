/*
 * Draws a horizontal bar split into two coloured panels, with numbered scale labels and a value
 * strip below. SetLeft sets the split fraction and the colours, and SetValue sets the strip length
 * in scale units. The SizeChanged handler snaps the pixel width to 34 units and lays out the sLab
 * labels. The width, unitWidth and the panel colours are shared state. The constructor and SetLeft
 * rerun the layout, so label positions and colours follow the current split.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NORSABEX.myControl {
    public partial class DataTrackBar : UserControl {
        /// <summary>
        /// Last fraction given to SetLeft, kept for change detection.
        /// </summary>
        public double _percent;
        int _value = 0;
        /// <summary>
        /// Snapped bar width in pixels; the first layout in the constructor replaces the starting
        /// value.
        /// </summary>
        int width = 272;
        int unitWidth = 8;
        Color _leftColor, _rightColor;
        List<Label> showInterval = new List<Label>();

        Color whiteColor = Color.White;
        Color greenColor = ColorTranslator.FromHtml("#1CC141");
        Color redColor = ColorTranslator.FromHtml("#EC426B");

        public DataTrackBar() {
            InitializeComponent();
            // Lays out once so width and unitWidth match the designer size before any SetLeft or
            // SetValue call.
            DataTrackBar_SizeChanged(new object(), new EventArgs());
        }

        public void SetLeft(double percent, Color leftColor, Color rightColor) {
            try {
                // Calls with unchanged arguments do nothing.
                if (_percent != percent || leftColor != _leftColor || rightColor != _rightColor) {
                    _percent = percent;
                    _leftColor = leftColor;
                    _rightColor = rightColor;
                    pal_left.BackColor = leftColor;
                    pal_right.BackColor = rightColor;

                    // percent is a fraction of the snapped width: width 272 and 0.5 give 136 px on
                    // each side. Truncation falls on the left panel, and the right panel takes the
                    // remainder, so the two always add up to width.
                    pal_left.Width = (int)(width * percent);
                    pal_right.Width = width - pal_left.Width;

                    pal_right.Top = pal_left.Top;
                    pal_right.Left = pal_left.Right;

                    // Reruns the layout so each label picks up the colour of the panel now under
                    // it.
                    DataTrackBar_SizeChanged(new object(), new EventArgs());
                }
            } catch (Exception) {
            }

        }

        public void SetValue(int value) {
            if (_value != value) {
                _value = value;
                // The value is in scale units of unitWidth pixels. With unitWidth = 8, a value of 10
                // draws 80 px, and 34 fills the bar.
                pb_value.Width = value * unitWidth;
            }
        }

        void DataTrackBar_SizeChanged(object sender, EventArgs e) {
            try {
                // Snaps the width to a multiple of 34 units. For example, 280 gives unitWidth = 8 and
                // a width of 272.
                width = this.Width;
                // Below 34 px, unitWidth and width become 0, the count division below throws, and
                // the catch leaves every label hidden.
                unitWidth = width / 34;
                width = unitWidth * 34;

                pb_bg.Width = width;
                pb_bg.Left = 1;
                pb_bg.Top = pal_left.Top + 2;
                pb_value.Left = 1;
                pb_value.Top = pal_left.Top + 2;

                showInterval.Clear();

                // Hides every sLab label first, so a narrower width leaves no stale ones showing.
                foreach (Control control in this.Controls) {
                    if (control.Name.Contains("sLab")) {
                        control.Visible = false;
                    }
                }
                int spacing = 20;
                // Width 272 gives 13 labels 20 px apart (272 / 13 = 20). Only sLab1 to sLab34
                // exist, so a Find that returns nothing is skipped.
                int count = width / spacing;
                int distance = width / count;

                for (int i = 0; i < count; i++) {
                    string name = "sLab" + (i + 1);
                    var control = this.Controls.Find(name, true);
                    if (control.Length > 0) {
                        control[0].Visible = true;
                        control[0].Font = lab_mode.Font;
                        int offset = i * distance;
                        // The text is in scale units: i = 3 gives offset 60, and 60 / 8 shows "7".
                        control[0].Text = (offset / unitWidth).ToString();
                        control[0].Left = offset;
                        control[0].AutoSize = true;
                        control[0].Top = 0;
                        if (control[0].Left >= pal_right.Left) {
                            control[0].ForeColor = pal_right.BackColor;
                        } else {
                            control[0].ForeColor = pal_left.BackColor;
                        }
                        if (control[0].Text.Length >= 2) {
                            // The shift comes after the colour choice, so the colour still follows
                            // the unshifted position.
                            control[0].Left -= 8;
                        }
                    }
                }
            } catch (Exception) {
            }
        }
    }
}
