/*
 * Form whose constructor only builds the controls declared in InitializeComponent.
 */
using System.Windows.Forms;

namespace NORSABEX
{
    public partial class Frm_Test : Form
    {
        public Frm_Test()
        {
            InitializeComponent();
        }
    }
}
