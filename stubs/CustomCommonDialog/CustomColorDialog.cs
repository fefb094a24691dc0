// Stands in for CustomCommonDialog.CustomColorDialog, a Win32 ChooseColor dialog with an alpha
// field that cannot run on Mono: a Windows Forms ColorDialog, then a small dialog for the alpha.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomCommonDialog
{
    public class CustomColorDialog
    {
        private IWin32Window Owner;
        public Color InitColor;
        public int InitAlphaValue = 255;
        /// <summary>
        /// The chosen colour with the chosen alpha; set only when Show returns true.
        /// </summary>
        public Color SelectedColor;

        public CustomColorDialog(IntPtr owner)
        {
            Owner = Control.FromHandle(owner);
        }

        /// <summary>
        /// True when both steps end with OK.
        /// </summary>
        public bool Show()
        {
            using (ColorDialog dlgColor = new ColorDialog())
            using (Form dlgAlpha = new Form())
            {
                dlgColor.Color = InitColor;
                dlgColor.FullOpen = true;
                if (dlgColor.ShowDialog(Owner) != DialogResult.OK) return false;

                NumericUpDown alpha = new NumericUpDown();
                alpha.Maximum = 255;
                alpha.Value = InitAlphaValue;
                alpha.SetBounds(110, 12, 60, 20);
                Label label = new Label();
                label.Text = "Alpha (0-255)";
                label.SetBounds(10, 14, 95, 20);
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(10, 45, 75, 23);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(95, 45, 75, 23);

                dlgAlpha.Text = "Transparency";
                dlgAlpha.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlgAlpha.StartPosition = FormStartPosition.CenterParent;
                dlgAlpha.MinimizeBox = false;
                dlgAlpha.MaximizeBox = false;
                dlgAlpha.ShowInTaskbar = false;
                dlgAlpha.ClientSize = new Size(180, 78);
                dlgAlpha.AcceptButton = ok;
                dlgAlpha.CancelButton = cancel;
                dlgAlpha.Controls.AddRange(new Control[] { label, alpha, ok, cancel });
                if (dlgAlpha.ShowDialog(Owner) != DialogResult.OK) return false;

                SelectedColor = Color.FromArgb((int)alpha.Value, dlgColor.Color);
                return true;
            }
        }
    }
}
