using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NORSABEX.myControl;

namespace DataTrackBarExample
{
    /// <summary>
    /// A window holding the DataTrackBar: DataTrackBarExample.exe LEFT LEVEL, e.g. 0.25 20 gives
    /// a green zone over the first quarter of the scale, a red zone over the rest, and a level
    /// of 20 units. Widen the window and the tick labels follow.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var form = new Form { Text = "DataTrackBar", BackColor = Color.FromArgb(9, 38, 72), ClientSize = new Size(400, 60) };
            var bar = new DataTrackBar { Dock = DockStyle.Top };
            form.Controls.Add(bar);
            bar.SetLeft(double.Parse(args[0], CultureInfo.InvariantCulture), ColorTranslator.FromHtml("#1CC141"), ColorTranslator.FromHtml("#EC426B"));
            bar.SetValue(int.Parse(args[1]));
            Application.Run(form);
        }
    }
}
