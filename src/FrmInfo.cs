using System.Windows.Forms;

namespace MyDuneMusic
{
    /// <summary>
    /// Progress window of the tree load. FrmMain writes labelInfo and progressBar1 and closes it
    /// itself; it has no control box, so the user cannot close it while it is in use.
    /// </summary>
    public partial class FrmInfo : Form
    {
        public FrmInfo()
        {
            InitializeComponent();
        }
    }
}
