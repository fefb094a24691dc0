/*
 * Dialog that edits one track's title, artists and album, plus the genres stored on the track's
 * files. The constructor keeps the track and hooks LoadInfos to Shown, so the database lookups run
 * once the window is on screen; LoadInfos fills the controls and sets TheAlbum, LesFiles and
 * TextGenreBase, which the other handlers read later. Two hidden list boxes act as pickers, one to
 * change the album and one to add an artist. Each hides when it loses focus or the form is
 * clicked. Update writes the track and any changed genres back and saves the database; every other
 * way out sets the track's mbid to null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;

namespace MyDuneMusic
{
    public partial class FrmEditSong : Form
    {
        /// <summary>
        /// Track being edited. The caller passes it in and reads it back once the dialog ends:
        /// Update rewrites its artists, album number and title, and a cancel sets its mbid to null.
        /// </summary>
        public Info.Track TheTrack;

        /// <summary>
        /// Album shown in labelAlbum. LoadInfos sets it from the track's Num_Albums, a double-click
        /// in the album picker replaces it, and Update copies its num back into the track.
        /// </summary>
        Info.Album TheAlbum;
        /// <summary>
        /// File records of the track, set once in LoadInfos and never null after it, so
        /// buttonTagFiles_Click can read its Length.
        /// </summary>
        Info.File[] LesFiles;
        /// <summary>
        /// Genre text as LoadInfos built it; Update rewrites file genres only when the box no
        /// longer matches this.
        /// </summary>
        string TextGenreBase;

        /// <summary>
        /// Stays false until LoadInfos has finished, so filling textBoxGenres during loading does
        /// not flag the track for regeneration.
        /// </summary>
        bool charge;

        public FrmEditSong(Info.Track Track)
        {
            InitializeComponent();
            TheTrack = Track;
            this.Shown += new EventHandler(LoadInfos);
        }


        private void FrmEditSong_Load(object sender, EventArgs e)
        {
            
        }


        /// <summary>
        /// Runs on Shown. The Stop button is enabled only when the player at Init.DuneIp answers a
        /// ping.
        /// </summary>
        private void LoadInfos(object sender, EventArgs e)
        {
            buttonStop.Enabled = (Tools.Ping(Init.DuneIp) > -1);

            textBoxSong.Text = TheTrack.Title;

            // Each artist becomes a ComboboxItem holding mbid as Value and name as Text; Update
            // and the add-artist query read these back.
            if (TheTrack.artist != null)
            {
                for (int i = 0; i < TheTrack.artist.Length; i++)
                {
                    Tools.ComboboxItem item = new Tools.ComboboxItem();

                    item.Value = TheTrack.artist[i].mbid;
                    item.Text = TheTrack.artist[i].Name;
                    
                    listBoxArtist.Items.Add(item);
                }
            }

            TheAlbum = BaseDeDonnees.FindAlbum("num = " + TheTrack.Num_Albums.ToString());
            if (TheAlbum.Compilation)
            {
                labelAlbum.Text = "Compilation : " + TheAlbum.Title;
            }
            else
            {
                labelAlbum.Text = "Album : " + TheAlbum.Title;
            }

            // A null result becomes an empty array, so the file list and genres stay empty and
            // later code can still take Length.
            LesFiles = BaseDeDonnees.FindFiles("Num_Track = " + TheTrack.num.ToString()) ?? new Info.File[0];
            if (LesFiles != null)
            {
                for (int i = 0; i < LesFiles.Length; i++)
                {
                    listBoxFile.Items.Add(LesFiles[i].FullPath);
                    if (LesFiles[i].Genres != null)
                    {
                        for (int j = 0; j < LesFiles[i].Genres.Length; j++)
                        {
                            // Genres from all files are merged into one text, each followed by " ;
                            // ". The check is a substring test: once "Hard Rock" is in the box, a
                            // later "Rock" is not added.
                            if (textBoxGenres.Text.IndexOf(LesFiles[i].Genres[j]) == -1)
                            {
                                textBoxGenres.Text += LesFiles[i].Genres[j] + " ; ";
                            }
                        }
                    }
                    
                }
            }

            TextGenreBase = textBoxGenres.Text;


            // The cover is downloaded into the picture box; a failed download is swallowed and the
            // box stays empty.
            if (TheAlbum.image != null)
            {
                try
                {
                    System.Drawing.Image image = Download.DownloadImage(TheAlbum.image, "dummy");
                    pictureBoxAlbum.BackgroundImage = image;
                }
                catch { }
            }

            charge = true;

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try { pictureBoxAlbum.BackgroundImage.Dispose(); }
            catch { }

            // The null mbid marks a cancel. The dialog ends without being disposed, so TheTrack
            // can still be read (Hide would leave the main window disabled under Mono). The
            // Update button leaves mbid as loaded.
            TheTrack.mbid = null;
            this.DialogResult = DialogResult.Cancel;
        }

        private void FrmEditSong_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close but Update's clears mbid: under Mono every close is a user one.
            if (this.DialogResult != DialogResult.OK)
            {
                TheTrack.mbid = null;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The cover is disposed before saving; the try covers the case where no image was
            // loaded.
            try { pictureBoxAlbum.BackgroundImage.Dispose(); }
            catch { }

            // Artists are rebuilt from the list box in display order, so additions and deletions
            // made in the dialog replace the old array whole.
            TheTrack.artist = new Info.Artist[listBoxArtist.Items.Count];
            for (int i = 0; i < listBoxArtist.Items.Count; i++)
            {
                TheTrack.artist[i].Name = listBoxArtist.Items[i].ToString();
                TheTrack.artist[i].mbid = ((Tools.ComboboxItem)listBoxArtist.Items[i]).Value.ToString();
                
            }

            TheTrack.Num_Albums =  TheAlbum.num;

            TheTrack.Title = textBoxSong.Text;
            
            BaseDeDonnees.UpdateAlbum_OneTrack(TheTrack);

            string GenreE = "";
            // File genres change only when the box is not empty and differs from the loaded text;
            // clearing the box leaves the files' genres unchanged.
            if (textBoxGenres.Text != "" & TextGenreBase != textBoxGenres.Text)
            {
                // Example: "Rock ; Pop ; " splits into "Rock ", " Pop " and " "; after trimming,
                // the blank piece is dropped, giving ["Rock", "Pop"].
                string[] GenreS = textBoxGenres.Text.Split(';');
                string[] AllGenre = new string[0];
                for (int i = 0; i < GenreS.Length; i++)
                {
                    GenreE = GenreS[i].Trim();
                    if (GenreE != "")
                    {
                        Array.Resize(ref AllGenre, AllGenre.Length + 1);
                        AllGenre[AllGenre.Length-1] = GenreE;
                    }
                }
                for (int i = 0; i < listBoxFile.Items.Count; i++)
                {
                    // Each file is fetched again by its path, with single quotes doubled for the
                    // SQL literal, and gets the same genre array.
                    Info.File TheFile = BaseDeDonnees.FindFile("FullPath = '" + listBoxFile.Items[i].ToString().Replace("'", "''") + "'");
                    TheFile.Genres = AllGenre;

                    GestionDate.ResetToNow("LastModifGenres");
                    BaseDeDonnees.UpdateFile(TheFile);
                }
            }

            BaseDeDonnees.Sauve_DB_Music();
            this.DialogResult = DialogResult.OK;
        }




        private void buttonChangeAlbum_Click(object sender, EventArgs e)
        {
            // The wait cursor is set and events are pumped so it appears before the slow load of
            // every album.
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            Application.DoEvents();

            Info.Album[] AllAlbums = BaseDeDonneesExploitation.GetTousAlbums(true, true);
            listBoxOtherAlbums.Items.Clear();
            int num = -1;
            for (int i = 0; i < AllAlbums.Length; i++)
            {
                // The current album is left out, and its position in AllAlbums is kept in num.
                if (AllAlbums[i].mbid != TheAlbum.mbid)
                {
                    Tools.ComboboxItem item = new Tools.ComboboxItem();
                    item.Value = AllAlbums[i].mbid;
                    if (AllAlbums[i].Track != null)
                    {
                        item.Text = AllAlbums[i].Title + " (" + AllAlbums[i].Track.Length.ToString() + " songs)";
                    }
                    else
                    {
                        item.Text = AllAlbums[i].Title + " (empty)";
                    }

                    listBoxOtherAlbums.Items.Add(item);
                }
                else
                {
                    num = i;
                }
            }
            if (num != -1)
            {
                try
                {
                    // All albums before num were added, so index num - 1 is the album just before
                    // the current one in the full list. When num is 0 this is -1, which leaves
                    // nothing selected.
                    listBoxOtherAlbums.SelectedIndex = num - 1;
                }
                catch { }
            }

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Refresh();
            Application.DoEvents();
            listBoxOtherAlbums.Visible = true;
            listBoxOtherAlbums.Focus();

        }

        private void listBoxOtherAlbums_Leave(object sender, EventArgs e)
        {
            listBoxOtherAlbums.Visible = false;
        }

        private void FrmEditSong_MouseClick(object sender, MouseEventArgs e)
        {
            listBoxOtherAlbums.Visible = false;
        }

        /// <summary>
        /// Only a double-click switches albums. The new album is looked up by mbid and just
        /// relabelled here; the track keeps its old album until Update.
        /// </summary>
        private void listBoxOtherAlbums_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBoxOtherAlbums.SelectedItem != null)
            {
                if (listBoxOtherAlbums.SelectedItem.ToString() != "")
                {

                    string mbid = ((Tools.ComboboxItem)listBoxOtherAlbums.SelectedItem).Value.ToString();

                    TheAlbum = BaseDeDonnees.FindAlbum("mbid = '" + mbid.Replace("'", "''") + "'");
                    if (TheAlbum.Compilation)
                    {
                        labelAlbum.Text = "Compilation : " + TheAlbum.Title;
                    }
                    else
                    {
                        labelAlbum.Text = "Album : " + TheAlbum.Title;
                    }
                    listBoxOtherAlbums.Visible = false;
                }
            }
            else
            {
                listBoxOtherAlbums.Visible = false;
            }
        }

        private void listBoxArtist_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is enabled only when more than one artist is listed, so the track always
            // keeps at least one.
            buttonDeleteArtist.Enabled = (listBoxArtist.SelectedItem != null && listBoxArtist.Items.Count > 1);
        }

        private void buttonDeleteArtist_Click(object sender, EventArgs e)
        {
            if (listBoxArtist.SelectedIndex != -1)
            {
                listBoxArtist.Items.Remove(listBoxArtist.Items[listBoxArtist.SelectedIndex]);
                listBoxArtist.Refresh();

                this.Refresh();
                Application.DoEvents();
                
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        private void buttonAddArtist_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            Application.DoEvents();

            // Builds a filter such as "mbid <> 'a' AND mbid <> 'b'" so the picker offers only
            // artists not yet on the track; with no artists the filter is empty.
            string ReqExcept = "";
            for (int i = 0; i < listBoxArtist.Items.Count; i++)
            {
                ReqExcept += "mbid <> '" + Convert.ToString(((Tools.ComboboxItem)listBoxArtist.Items[i]).Value).Replace("'", "''") + "'";
                if (i < listBoxArtist.Items.Count - 1)
                {
                    ReqExcept += " AND ";
                }
            }

            listBoxAddArtist.Items.Clear();
            Info.Artist[] Arts = BaseDeDonnees.FindAllArtists(ReqExcept, false);
            for (int i = 0; i < Arts.Length; i++)
            {
                Tools.ComboboxItem item = new Tools.ComboboxItem();
                item.Value = Arts[i].mbid;
                item.Text = Arts[i].Name;
                listBoxAddArtist.Items.Add(item);
            }

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Refresh();
            Application.DoEvents();
            listBoxAddArtist.Visible = true;

            listBoxAddArtist.Focus();
        }

        /// <summary>
        /// A double-click copies the chosen item into listBoxArtist as a new ComboboxItem, hides
        /// the picker and rechecks the Delete button's rule.
        /// </summary>
        private void listBoxAddArtist_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBoxAddArtist.SelectedIndex != -1)
            {
                Tools.ComboboxItem item = new Tools.ComboboxItem();
                item.Value = ((Tools.ComboboxItem)listBoxAddArtist.Items[listBoxAddArtist.SelectedIndex]).Value;
                item.Text = ((Tools.ComboboxItem)listBoxAddArtist.Items[listBoxAddArtist.SelectedIndex]).Text;
                listBoxArtist.Items.Add(item);
                listBoxAddArtist.Visible = false;
                buttonDeleteArtist.Enabled = (listBoxArtist.SelectedItem != null && listBoxArtist.Items.Count > 1);
                
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        private void listBoxAddArtist_Leave(object sender, EventArgs e)
        {
            listBoxAddArtist.Visible = false;
        }

        private void FrmEditSong_Click(object sender, EventArgs e)
        {
            listBoxAddArtist.Visible = false;
            listBoxOtherAlbums.Visible = false;
        }

        /// <summary>
        /// Editing genres after loading sets regenere to 1 on the track, whether or not Update is
        /// pressed later.
        /// </summary>
        private void textBoxGenres_TextChanged(object sender, EventArgs e)
        {
            if (charge)
            {
                TheTrack.regenere = 1;
            }
        }

        /// <summary>
        /// Plays the selected file's path on the player at Init.DuneIp; with no selection nothing
        /// happens, and errors are swallowed.
        /// </summary>
        private void button1PlayOnDune_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBoxFile.SelectedIndex != -1)
                {
                    Tools.StartPlayBack(Init.DuneIp, listBoxFile.Items[listBoxFile.SelectedIndex].ToString());
                }
            }
            catch { }
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            Tools.StopPlayBack(Init.DuneIp);
        }

        /// <summary>
        /// Play is enabled only if the player answers a ping, and it is never disabled again here.
        /// Open in Explorer is enabled only when the selected path exists as a local file.
        /// </summary>
        private void listBoxFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxFile.SelectedIndex != -1)
            {
                if (Tools.Ping(Init.DuneIp) > -1)
                {
                    button1PlayOnDune.Enabled = true;
                }

                buttonOpenInExplorer.Enabled = File.Exists(listBoxFile.Items[listBoxFile.SelectedIndex].ToString());
            }
            
        }

        /// <summary>
        /// Passes the current album, title, artists, the genre text as typed and the cover image,
        /// along with every file path, to FrmTag. The artists come from TheTrack, so artists
        /// changed in the dialog but not yet saved with Update are not included.
        /// </summary>
        private void buttonTagFiles_Click(object sender, EventArgs e)
        {
            InfoMedia.Tag Tag = new InfoMedia.Tag();
            
            Tag.album = TheAlbum.Title;
            Tag.iscompil = TheAlbum.Compilation;
            Tag.title = TheTrack.Title;
            Tag.artists = TheTrack.artist;
            Tag.genres = textBoxGenres.Text;
            Tag.image  =  pictureBoxAlbum.BackgroundImage;

            string[] Files = new string[LesFiles.Length];
            for (int i = 0; i < LesFiles.Length; i++)
            {
                Files[i] = LesFiles[i].FullPath;
            }
            
            FrmTag TheFrm = new FrmTag(Tag,Files);
            TheFrm.ShowDialog();

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after it returns.
            TheFrm.Close();
            TheFrm.Dispose();
        }

        private void listBoxOtherAlbums_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void buttonOpenInExplorer_Click(object sender, EventArgs e)
        {
            // /select with a quoted path opens the folder with the file highlighted. The quotes
            // keep paths with spaces or commas whole; the path has the system's separator, since a
            // child process gets no path mapping.
            System.Diagnostics.Process.Start("explorer.exe", "/select," + '"' + Fichiers.CheminLocal(listBoxFile.Items[listBoxFile.SelectedIndex].ToString()) + '"');
            
        }

        private void listBoxAddArtist_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
