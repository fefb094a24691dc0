using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MyDuneMusic
{
    /// <summary>
    /// Artist editor, made like FrmEditAlbum: name, bio, portrait, wallpapers and genres.
    /// </summary>
    public partial class FrmEditArtist : Form
    {
        /// <summary>
        /// Staging folders, as in FrmEditAlbum: new portraits and wallpapers live here until Update
        /// copies them into the cache. Every close deletes them.
        /// </summary>
        private string TempoWallpaperPerso = Init.FolderCache + "\\TempoWallpaperPerso";
        private string TempoPortraitPerso = Init.FolderCache + "\\TempoPortraitPerso";
        // The user's own wallpapers of artists
        private string FolderWallpaperPerso = Init.FolderCache + "\\PersoArtists";

        /// <summary>
        /// Result read by the caller: mbid is null when the edit was cancelled. mbid and num are
        /// never changed here, because UpdateArtist finds the row by mbid and the images by num.
        /// </summary>
        public Info.Artist TheArtist;
        // As received, given back (with a null mbid) on a cancel
        private Info.Artist OldArtist;
        private string[] WallpaperToDelete = new string[0];

        public bool NewGenreDone = false;

        /// <summary>
        /// Set only by Update. FormClosing cannot rely on CloseReason: Mono reports UserClosing
        /// for every close of a modal form.
        /// </summary>
        private bool okPressed = false;

        public FrmEditArtist(Info.Artist Artist)
        {
            InitializeComponent();

            TheArtist = OldArtist = Artist;
            // Up and Down swap entries in place
            TheArtist.wallpaper = (string[])Artist.wallpaper?.Clone();
            this.Shown += new System.EventHandler(this.LoadInfos);

            Tools.CreateDirectories(TempoWallpaperPerso);
            Tools.CreateDirectories(TempoPortraitPerso);
            Tools.CreateDirectories(FolderWallpaperPerso);
        }

        private void LoadInfos(Object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            textBoxName.Text = TheArtist.Name;
            textBoxBio.Text = TheArtist.bio;
            this.Refresh();
            ShowPortrait(Download.DownloadImage(TheArtist, TheArtist.Name));
            updateAffichageWallpaper();
            this.UseWaitCursor = false;
        }

        private void ShowPortrait(string fileName)
        {
            if (fileName != null)
            {
                // A copy, so the file stays free
                using (Image imageTempo = Image.FromFile(Fichiers.CheminLocal(fileName)))
                {
                    pictureBoxPortrait.BackgroundImage?.Dispose();
                    pictureBoxPortrait.BackgroundImage = new Bitmap(imageTempo);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from TheArtist.wallpaper; each item's Tag holds the local path and
        /// its Name the entry's index in TheArtist.wallpaper.
        /// </summary>
        private void updateAffichageWallpaper()
        {
            listViewImageWallPaper.Items.Clear(); imageListWallpaper.Images.Clear();
            string[] wallpapers = TheArtist.wallpaper ?? new string[0];
            for (int i = 0; i < wallpapers.Length; i++)
            {
                string fileName = htbackdrops.LoadWallPaper(wallpapers[i], TheArtist.Name);
                if (fileName != null)
                {
                    using (Image imageTempo = Image.FromFile(Fichiers.CheminLocal(fileName)))
                    {
                        imageListWallpaper.Images.Add(Dessin.RetailleImage(imageTempo, imageListWallpaper.ImageSize.Width));
                    }
                    ListViewItem itemImage = new ListViewItem(fileName.IndexOf(Init.FolderCacheWallPapper) == 0 ? "WallPaper by MyDuneMusic" : "Your WallPaper");
                    itemImage.ImageIndex = imageListWallpaper.Images.Count - 1;
                    itemImage.Tag = fileName;
                    itemImage.Name = i.ToString();
                    listViewImageWallPaper.Items.Add(itemImage);
                }
                Application.DoEvents();
            }
        }

        private void AddWallpaper(string fileName)
        {
            TheArtist.wallpaper = (TheArtist.wallpaper ?? new string[0]).Concat(new[] { fileName }).ToArray();
            TheArtist.regenre = 1;
        }

        private void buttonChangeImage_Click(object sender, EventArgs e)
        {
            FrmFindImage frm = new FrmFindImage(0, textBoxName.Text);
            frm.ShowDialog();
            if (frm.PathImage != "")
            {
                // Saved as <mbid>.jpg in the staging folder, copied into the cache by Update
                string fileNameExchange = TempoPortraitPerso + "\\" + TheArtist.mbid + ".jpg";
                using (Image imageTempo = Image.FromFile(Fichiers.CheminLocal(frm.PathImage)))
                {
                    imageTempo.Save(Fichiers.CheminLocal(fileNameExchange), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                TheArtist.image = new string[] { fileNameExchange };
                TheArtist.regenre = 1;
                ShowPortrait(fileNameExchange);
            }
            frm.Close(); frm.Dispose();
            // FrmFindImage leaves its downloads in the FindImage cache folder
            Fichiers.DeleteDirectoryFull(Init.FolderCache + "\\FindImage");
        }

        private void buttonAddArtistwallpaper_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = "";
            openFileDialog1.ShowDialog();
            if (openFileDialog1.FileName != "")
            {
                using (Image imageTempo = Image.FromFile(Fichiers.CheminLocal(openFileDialog1.FileName)))
                using (FrmImportImage frm = new FrmImportImage())
                {
                    frm.ImportWallpaper = true;
                    frm.pictureBoxImport.BackgroundImage = imageTempo;
                    frm.ShowDialog();
                    if (frm.ImageTempo != null)
                    {
                        // <mbid>-<ticks>.jpg, so repeated adds get distinct files
                        string FileNameNew = TempoWallpaperPerso + "\\" + TheArtist.mbid + "-" + DateTime.Now.Ticks.ToString() + ".jpg";
                        frm.ImageTempo.Save(Fichiers.CheminLocal(FileNameNew), System.Drawing.Imaging.ImageFormat.Jpeg);
                        frm.ImageTempo.Dispose();
                        AddWallpaper(FileNameNew);
                        updateAffichageWallpaper();
                    }
                }
            }
        }

        private void buttonDeleteArtistWallpaper_Click(object sender, EventArgs e)
        {
            // Files are deleted on Update only, so Cancel leaves them on disk
            string[] selected = listViewImageWallPaper.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag.ToString()).ToArray();
            WallpaperToDelete = WallpaperToDelete.Concat(selected).ToArray();
            TheArtist.wallpaper = TheArtist.wallpaper.Where(w => !selected.Contains(htbackdrops.LoadWallPaper(w, TheArtist.Name))).ToArray();
            if (TheArtist.wallpaper.Length == 0) TheArtist.wallpaper = null;
            TheArtist.regenre = 1;
            updateAffichageWallpaper();
        }

        /// <summary>
        /// Up (-1) and Down (+1). The items' Names give their entries in TheArtist.wallpaper, as in
        /// FrmEditAlbum.
        /// </summary>
        private void MoveWallpaper(int Step)
        {
            int i = listViewImageWallPaper.SelectedIndices[0];
            int IndexSelected = int.Parse(listViewImageWallPaper.Items[i].Name), IndexOther = int.Parse(listViewImageWallPaper.Items[i + Step].Name);
            string SelectedWallpaper = TheArtist.wallpaper[IndexSelected];
            TheArtist.wallpaper[IndexSelected] = TheArtist.wallpaper[IndexOther]; TheArtist.wallpaper[IndexOther] = SelectedWallpaper;
            TheArtist.regenre = 1;
            updateAffichageWallpaper();
            listViewImageWallPaper.Items[i + Step].Selected = true;
            listViewImageWallPaper.Select();
        }

        private void buttonPosArtistwallpaperUp_Click(object sender, EventArgs e)
        {
            MoveWallpaper(-1);
        }

        private void buttonPosArtistwallpaperDown_Click(object sender, EventArgs e)
        {
            MoveWallpaper(1);
        }

        private void listViewImageWallPaper_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Count = listViewImageWallPaper.SelectedIndices.Count;
            int i = Count == 1 ? listViewImageWallPaper.SelectedIndices[0] : -1;
            buttonDeleteArtistWallpaper.Enabled = Count > 0;
            buttonPosArtistwallpaperUp.Enabled = i > 0;
            buttonPosArtistwallpaperDown.Enabled = i >= 0 && i < listViewImageWallPaper.Items.Count - 1;
        }

        private void buttonFindWallpaper_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            foreach (string wallpaper in htbackdrops.getWallpaper(TheArtist.Name) ?? new string[0])
            {
                // The local path is kept, as FrmEditAlbum does; one already listed is skipped
                string fileName = htbackdrops.LoadWallPaper(wallpaper, TheArtist.Name);
                if (fileName != null && !listViewImageWallPaper.Items.Cast<ListViewItem>().Any(i => i.Tag.ToString() == fileName))
                {
                    AddWallpaper(fileName);
                }
            }
            updateAffichageWallpaper();
            // Auto find is allowed once per dialog
            buttonFindWallpaper.Enabled = false;
            this.Cursor = Cursors.Default;
        }

        private void buttonFindWithGoogle_Click(object sender, EventArgs e)
        {
            // Only "&" and spaces are escaped, as in FrmEditAlbum
            Tools.OpenUrl("https://www.google.com/search?site=imghp&tbm=isch&source=hp&biw=1680&bih=965&q=" + textBoxName.Text.Replace("&", "%26").Replace(" ", "+") + "+Wallpaper+HD");
            buttonFindWithGoogle.Enabled = false;
        }

        private void buttonFindDescription_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // By mbid first (a "MyDuneMusic" one is looked up by name), then by the typed name
            string Bio = LastFm.getInfoArtist(textBoxName.Text, TheArtist.mbid).bio ?? LastFm.getInfoArtist(textBoxName.Text).bio;
            this.Cursor = Cursors.Default;

            if (Bio == null)
            {
                MessageBox.Show("Sorry, I can't find any biography for this artist.", "No results", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (textBoxBio.Text == "")
            {
                if (MessageBox.Show("Find this:\r\n\r\n" + Bio + "\r\n\r\n- Ok for Add.\r\n- Cancel for...", "Find results", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    textBoxBio.Text = Bio;
                }
            }
            else
            {
                // Yes replaces the bio, No appends it after a space, Cancel keeps the text
                switch (MessageBox.Show("Find this:\r\n\r\n" + Bio + "\r\n\r\n- Yes for remplace.\r\n- No for Add.\r\n- Cancel for...", "Find results", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk))
                {
                    case DialogResult.Yes:
                        textBoxBio.Text = Bio;
                        break;
                    case DialogResult.No:
                        textBoxBio.Text += " " + Bio;
                        break;
                }
            }
            this.Focus();
        }

        private void textBoxNewGenre_TextChanged(object sender, EventArgs e)
        {
            buttonAddToThisGenre.Enabled = textBoxNewGenre.Text.Trim() != "";
        }

        private void buttonAddToThisGenre_Click(object sender, EventArgs e)
        {
            // Every file of every track of the artist
            Info.File[] files = (BaseDeDonnees.GetTracksUnArtist(TheArtist.Name, TheArtist.mbid) ?? new Info.Track[0])
                .SelectMany(t => BaseDeDonnees.FindFiles("Num_Track = " + t.num.ToString()) ?? new Info.File[0]).ToArray();
            // NewGenreDone tells the caller that genres changed through this form
            NewGenreDone = true;
            BaseDeDonneesExploitation.GenresAddGenreToFiles(files, textBoxNewGenre.Text.Trim());
            textBoxNewGenre.Text = "";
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

            // A new portrait becomes the cached <mbid>.jpg, which wins over any address
            if (TheArtist.image != null && TheArtist.image[0].IndexOf(TempoPortraitPerso) == 0)
            {
                string fileName = Init.FolderCacheArtist + "\\" + TheArtist.mbid + ".jpg";
                File.Copy(TheArtist.image[0], fileName, true);
                File.SetLastWriteTime(fileName, DateTime.Now);
                TheArtist.image[0] = fileName;
            }
            // New wallpapers move from the staging folder to the artists' own
            for (int i = 0; TheArtist.wallpaper != null && i < TheArtist.wallpaper.Length; i++)
            {
                if (TheArtist.wallpaper[i].IndexOf(TempoWallpaperPerso) == 0)
                {
                    File.Copy(TheArtist.wallpaper[i], TheArtist.wallpaper[i].Replace(TempoWallpaperPerso, FolderWallpaperPerso), true);
                    TheArtist.wallpaper[i] = TheArtist.wallpaper[i].Replace(TempoWallpaperPerso, FolderWallpaperPerso);
                }
            }
            // Removed wallpapers are deleted, except the downloaded ones
            foreach (string fileName in WallpaperToDelete)
            {
                if (fileName.IndexOf(Init.FolderCacheWallPapper) < 0)
                {
                    File.Delete(fileName);
                }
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
            pictureBoxPortrait.BackgroundImage?.Dispose(); pictureBoxPortrait.BackgroundImage = null;
            Fichiers.DeleteDirectoryFull(TempoWallpaperPerso);
            Fichiers.DeleteDirectoryFull(TempoPortraitPerso);
            if (!okPressed)
            {
                TheArtist = OldArtist;
                TheArtist.mbid = null;
            }
        }
    }
}
