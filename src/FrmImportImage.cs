using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyDuneMusic
{
    /// <summary>
    /// Crops the picture the caller put in pictureBoxImport.BackgroundImage (after the ctor,
    /// before ShowDialog): the largest centred 16:9 area for a wallpaper, else the largest
    /// centred square. The red frame shows what is kept.
    /// </summary>
    public partial class FrmImportImage : Form
    {
        public bool ImportWallpaper = false;

        /// <summary>
        /// New Bitmap owned by the caller, set only by OK. Null means cancelled.
        /// </summary>
        public Image ImageTempo = null;

        public FrmImportImage()
        {
            InitializeComponent();
        }

        private Rectangle CropRectangle(Image Source)
        {
            int CropWidth = Source.Width;
            int CropHeight = ImportWallpaper ? CropWidth * 9 / 16 : CropWidth;
            if (CropHeight > Source.Height)
            {
                CropHeight = Source.Height;
                CropWidth = ImportWallpaper ? CropHeight * 16 / 9 : CropHeight;
            }
            return new Rectangle((Source.Width - CropWidth) / 2, (Source.Height - CropHeight) / 2, CropWidth, CropHeight);
        }

        private void pictureBoxImport_Paint(object sender, PaintEventArgs e)
        {
            Image Source = pictureBoxImport.BackgroundImage;
            if (Source == null)
            {
                return;
            }
            // Same placement as ImageLayout.Zoom: scaled to fit, centred.
            float Ratio = Math.Min((float)pictureBoxImport.Width / Source.Width, (float)pictureBoxImport.Height / Source.Height);
            float X = (pictureBoxImport.Width - Source.Width * Ratio) / 2;
            float Y = (pictureBoxImport.Height - Source.Height * Ratio) / 2;
            Rectangle Crop = CropRectangle(Source);
            using (Pen Frame = new Pen(Color.Red, 2))
            {
                e.Graphics.DrawRectangle(Frame, X + Crop.X * Ratio, Y + Crop.Y * Ratio, Crop.Width * Ratio - 1, Crop.Height * Ratio - 1);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ImageTempo = Dessin.Crop(pictureBoxImport.BackgroundImage, CropRectangle(pictureBoxImport.BackgroundImage));
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
