using System;
using System.Windows.Forms;

namespace MyDuneMusic
{
    public partial class FrmEditArtist : Form
    {
        /// <summary>
        /// Result read by the caller: mbid is null when the edit was cancelled. mbid and num are
        /// never changed here, because UpdateArtist finds the row by mbid and the images by num.
        /// </summary>
        public Info.Artist TheArtist;

        public bool NewGenreDone = false;

        /// <summary>
        /// Set only by Update. FormClosing cannot rely on CloseReason: Mono reports UserClosing
        /// for every close of a modal form.
        /// </summary>
        private bool okPressed = false;

        public FrmEditArtist(Info.Artist Artist)
        {
            InitializeComponent();

            TheArtist = Artist;
            this.Shown += new System.EventHandler(this.LoadInfos);
        }

        private void LoadInfos(Object sender, EventArgs e)
        {
            textBoxName.Text = TheArtist.Name;
            textBoxBio.Text = TheArtist.bio;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Same normalisation as BaseDeDonnees.AddArtist, so names still match on lookup.
            TheArtist.Name = textBoxName.Text.Replace("/", "-").Replace("’", "'");
            if ((TheArtist.bio ?? "") != textBoxBio.Text)
            {
                TheArtist.bio = textBoxBio.Text;
                // The bio is drawn on the artist's info wallpaper, which must be rebuilt.
                TheArtist.regenre = 1;
            }
            okPressed = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmEditArtist_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!okPressed)
            {
                TheArtist.mbid = null;
            }
        }
    }
}
