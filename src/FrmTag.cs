using System;
using System.Linq;
using System.Windows.Forms;

namespace MyDuneMusic
{
    /// <summary>
    /// Writes the song's values into its audio files. Unticked fields are left unchanged in the
    /// files; the compilation flag is always written. Cancel writes nothing.
    /// </summary>
    public partial class FrmTag : Form
    {
        private InfoMedia.Tag TheTag;
        private string[] TheFiles;

        public FrmTag(InfoMedia.Tag Tag, string[] Files)
        {
            InitializeComponent();

            TheTag = Tag;
            TheFiles = Files;

            textBoxAlbum.Text = Tag.album;
            textBoxTitle.Text = Tag.title;
            if (Tag.artists != null)
            {
                textBoxArtists.Text = string.Join(" ; ", Tag.artists.Select(a => a.Name));
            }
            textBoxGenres.Text = Tag.genres;
            checkBoxCompilation.Checked = Tag.iscompil;
            // Shown only: the image belongs to FrmEditSong, which disposes it.
            pictureBoxImage.BackgroundImage = Tag.image;
            listBoxFiles.Items.AddRange(Files);

            // A field with no value has nothing to write.
            checkBoxAlbum.Checked = checkBoxAlbum.Enabled = Tag.album != null;
            checkBoxTitle.Checked = checkBoxTitle.Enabled = Tag.title != null;
            checkBoxArtists.Checked = checkBoxArtists.Enabled = Tag.artists != null;
            checkBoxGenres.Checked = checkBoxGenres.Enabled = Tag.genres != null;
            checkBoxImage.Checked = checkBoxImage.Enabled = Tag.image != null;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            InfoMedia.Tag Tag = TheTag;
            Tag.album = checkBoxAlbum.Checked ? textBoxAlbum.Text : null;
            Tag.title = checkBoxTitle.Checked ? textBoxTitle.Text : null;
            if (!checkBoxArtists.Checked)
            {
                Tag.artists = null;
            }
            // UpdateTag does not trim the items, so " Rock ; Pop ; " is passed as "Rock;Pop".
            Tag.genres = checkBoxGenres.Checked ? string.Join(";", textBoxGenres.Text.Split(';').Select(g => g.Trim()).Where(g => g != "")) : null;
            Tag.iscompil = checkBoxCompilation.Checked;
            if (!checkBoxImage.Checked)
            {
                Tag.image = null;
            }

            this.Cursor = Cursors.WaitCursor;
            InfoMedia.UpdateTag(TheFiles, Tag);
            this.Cursor = Cursors.Default;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
