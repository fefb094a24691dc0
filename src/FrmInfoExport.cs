using System;
using System.Windows.Forms;

namespace MyDuneMusic
{
    /// <summary>
    /// Progress window of the export (Export.InfosWindowExport) and of the scan (FrmMain's
    /// InfosWindow). The callers hide and dispose it themselves.
    /// </summary>
    public partial class FrmInfoExport : Form
    {
        /// <summary>
        /// Set by Cancel or the window's X. A plain field, so it can still be read after Dispose.
        /// </summary>
        public bool Cancelled = false;

        public FrmInfoExport()
        {
            InitializeComponent();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            // Also stops the scan-and-export job, so the Dune or PC is not switched off after it.
            Export.DoJob = false;
            buttonCancel.Enabled = false;
        }

        private void FrmInfoExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The X only cancels: a closed modeless form is disposed, and Export still calls Show.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                buttonCancel_Click(sender, e);
            }
        }
    }
}
