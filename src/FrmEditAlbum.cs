/*
 * Edits one album in a modal dialog: its title, summary, album or compilation flag, portrait,
 * ordered wallpaper list, and bulk actions on its tracks. Data loads on Shown. Every edit changes
 * TheAlbum in memory, and images the user adds are saved into two temporary cache folders. Only
 * Update copies those files into the permanent cache folders, writes the tracks and saves the
 * database; Cancel or any other close empties the temporary folders and sets TheAlbum.mbid to
 * null. The wallpaper list view mirrors TheAlbum.wallpaper, so updateAffichageWallpaper must run
 * again after every change to that array.
 */
using static MyDuneMusic.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MyDuneMusic
{
    public partial class FrmEditAlbum : Form
    {
        /// <summary>
        /// Holds wallpapers added during this session until Update copies them into
        /// Init.FolderCacheWallPapperAlbumsPerso; CleanTempoFolder deletes the folder on every exit
        /// path.
        /// </summary>
        private string TempoWallpaperPerso = Init.FolderCache + "\\TempoWallpaperPerso";
        /// <summary>
        /// Holds the portrait chosen during this session, named after the album's mbid, until
        /// Update copies it into Init.FolderCacheAlbum.
        /// </summary>
        private string TempoPortraitPerso = Init.FolderCache + "\\TempoPortraitPerso";

        /// <summary>
        /// Read by the caller after the dialog closes. Picking another album in listBoxOtherAlbums
        /// replaces the whole object, and a null mbid is the cancel marker.
        /// </summary>
        public Info.Album TheAlbum;
        /// <summary>
        /// Tracks of the album loaded in LoadInfos; the ?? fallback makes it an empty array rather
        /// than null, so the loops over it in Update, genre and description handling simply run
        /// zero times.
        /// </summary>
        private Info.Track[] TracksWithFileOfAlbum;
        /// <summary>
        /// Paths queued by Remove Wallpaper; files are deleted only when Update runs, so a
        /// cancelled session keeps them on disk.
        /// </summary>
        private string[] WallpaperToDelete = new string[0];

        /// <summary>
        /// Set once the genre action has written to the database, so the caller can tell that
        /// genres changed even if the dialog is cancelled.
        /// </summary>
        public bool NewGenreDone = false;

        public FrmEditAlbum(Info.Album Album)
        {
            InitializeComponent();

            TheAlbum = Album;
            // Loading is deferred to Shown so the window is already visible with its wait cursor
            // while portrait and wallpapers are fetched.
            this.Shown += new System.EventHandler(this.LoadInfos);

            // Both temporary folders must exist before the portrait or wallpaper handlers save
            // JPEG files into them.
            Tools.CreateDirectories(TempoWallpaperPerso);
            Tools.CreateDirectories(TempoPortraitPerso);
        }

        private void LoadInfos(Object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            // Refresh and DoEvents let the wait cursor paint before the slow lookups that follow.
            this.Refresh();
            Application.DoEvents();
            textBoxName.Text = TheAlbum.Title;
            textBoxSummary.Text = TheAlbum.summary;
            
            TracksWithFileOfAlbum = BaseDeDonneesExploitation.GetTracksOfAlbumWithFile(TheAlbum) ?? new Info.Track[0];
            if (TracksWithFileOfAlbum != null)
            {
                for (int i = 0; i < TracksWithFileOfAlbum.Length; i++)
                {
                    listBoxSongs.Items.Add(TracksWithFileOfAlbum[i].Title);
                }
            }

            // For a compilation the name box is widened to 368, the summary box's width, covering
            // the space of the hidden description button, which this form only offers for plain
            // albums.
            if (TheAlbum.Compilation == true)
            {
                textBoxName.Width = 368;
                radioButtonCompilation.Checked = true;
                buttonFindDescription.Visible = false;
            }

            // The form stays disabled while images load, so input handled by the DoEvents calls
            // inside the loaders cannot start other handlers.
            Application.DoEvents(); this.Enabled = false;
            this.Refresh(); Application.DoEvents();

            // Portrait first, then wallpapers; the form is re-enabled only after both finish.
            updateImagePortrait();
            updateAffichageWallpaper();

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Enabled = true;
            this.Refresh();
            this.Focus();
        }

        /// <summary>
        /// Next index in imageListWallpaper. Images and items are always added in pairs, so it
        /// equals the item count; buttonFindWallpaper_Click resumes from the current count.
        /// </summary>
        private int IndexListImage;
        /// <summary>
        /// Rebuilds the thumbnails from TheAlbum.wallpaper from scratch. Entries that fail to load
        /// are skipped, so an item's position can differ from its array index. For example,
        /// wallpaper [a, b, c] with b failing gives item 0 named "0" and item 1 named "2".
        /// </summary>
        private void updateAffichageWallpaper()
        {
            // Both lists are cleared together so that ImageIndex values, restarting at 0, line up
            // with the images added below.
            listViewImageWallPaper.Items.Clear(); imageListWallpaper.Images.Clear();
            listViewImageWallPaper.Refresh();

            IndexListImage = 0;
            if (TheAlbum.wallpaper != null)
            {
                for (int i = 0; i < TheAlbum.wallpaper.Length; i++)
                {
                    // An entry starting with "htbackdrops:" is a reference, not a path.
                    // LoadWallPaper turns it into a local file name and keeps a path whose file
                    // exists; a null result leaves that entry out of the list.
                    string fileNameWallPaperToLoad = htbackdrops.LoadWallPaper(TheAlbum.wallpaper[i], TheAlbum.Title);

                    this.Focus();
                    if (fileNameWallPaperToLoad != null)
                    {
                        // The thumbnail is scaled to the image list's 256-pixel width.
                        Image imageTempo = Image.FromFile(Fichiers.CheminLocal(fileNameWallPaperToLoad));
                        // The resized thumbnail is a new Bitmap, so the source can be disposed.
                        // Image.FromFile keeps the file open until disposal, so this releases the
                        // wallpaper file.
                        Image ImageWallPaper = Dessin.RetailleImage(imageTempo, this.imageListWallpaper.ImageSize.Width);
                        imageTempo.Dispose(); imageTempo = null;
                        Application.DoEvents(); this.Focus();

                        this.imageListWallpaper.Images.Add(ImageWallPaper);
                        ListViewItem itemImage = new ListViewItem();
                        itemImage.ImageIndex = IndexListImage;
                        // Tag holds the resolved local path. Deletion and duplicate checks compare
                        // against this value, not against the raw entry. Name holds the entry's
                        // index in TheAlbum.wallpaper, which Up and Down move.
                        itemImage.Tag = fileNameWallPaperToLoad;
                        itemImage.Name = i.ToString();
                        // A path beginning with Init.FolderCacheWallPapper gets the application
                        // label; any other location, including the temporary folder, counts as the
                        // user's.
                        if (fileNameWallPaperToLoad.IndexOf(Init.FolderCacheWallPapper) == 0)
                        {
                            itemImage.Text = "WallPaper by MyDuneMusic";
                        }
                        else
                        {
                            itemImage.Text = "Your WallPaper";
                        }
                        this.listViewImageWallPaper.Items.Add(itemImage);

                        listViewImageWallPaper.Refresh(); Application.DoEvents();
                        IndexListImage = IndexListImage + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Opens FrmFindImage with the typed title and an artist name: for a compilation the
        /// album-level artist if set, otherwise the first track's first artist. A non-empty
        /// PathImage means the user picked one, which becomes the album's only image.
        /// </summary>
        private void buttonChangeImage_Click(object sender, EventArgs e)
        {
            string fileNameImageSelected = "";

            FrmFindImage frm = new FrmFindImage(1, textBoxName.Text);
            if (TheAlbum.Compilation)
            {
                if (TheAlbum.artist.Name != null)
                {
                    frm._Nom2 = TheAlbum.artist.Name;
                }
            }
            else
            {
                frm._Nom2 = TheAlbum.Track[0].artist[0].Name;
            }
            frm.IsCompilation = TheAlbum.Compilation;
            frm.ShowDialog();
            if (frm.PathImage != "")
            {
                fileNameImageSelected = frm.PathImage;
                Image imageTempo = Image.FromFile(Fichiers.CheminLocal(fileNameImageSelected));

                // The shown portrait may be loaded from the same exchange file, and Image.FromFile
                // keeps that file open, so it is released before Save overwrites it on a second
                // change.
                if (pictureBoxPortrait.BackgroundImage != null)
                {
                    pictureBoxPortrait.BackgroundImage.Dispose(); pictureBoxPortrait.BackgroundImage = null;
                }
                // One file per album: choosing again in the same session overwrites it.
                string fileNameExchange = TempoPortraitPerso + "\\" + TheAlbum.mbid + ".jpg";
                try
                {
                    // Re-encoding as JPEG matches the .jpg name; an exception from Save is
                    // swallowed.
                    imageTempo.Save(Fichiers.CheminLocal(fileNameExchange), System.Drawing.Imaging.ImageFormat.Jpeg); //Change to JPEG type
                }
                catch
                {
                }
                imageTempo.Dispose(); TheAlbum.image = new string[] { fileNameExchange };
                TheAlbum.regenre = 1;
                // The portrait is shown straight from the temporary file, which is why Update and
                // the next change dispose it first.
                pictureBoxPortrait.BackgroundImage = Image.FromFile(Fichiers.CheminLocal(TheAlbum.image[0]));
                pictureBoxPortrait.Refresh(); Application.DoEvents();
            }
            // FrmFindImage's scratch folder under the cache is emptied and removed whatever the
            // user chose; errors, such as a missing folder, are ignored.
            frm.Close(); frm.Dispose();
            try
            {
                Fichiers.DeleteFiles(Init.FolderCache + "\\FindImage", "*.*");
                Directory.Delete(Init.FolderCache + "\\FindImage");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Download.DownloadImage returns a local path or null. The loaded image is copied into a
        /// new Bitmap and disposed so the file is not held open; on null the current portrait
        /// stays.
        /// </summary>
        private void updateImagePortrait()
        {
            string filenameToLoad = Download.DownloadImage(TheAlbum, TheAlbum.Title);
            if (filenameToLoad != null)
            {
                Image imageTempo = Image.FromFile(Fichiers.CheminLocal(filenameToLoad));
                Image ImagePortrait = new Bitmap(imageTempo);
                imageTempo.Dispose();
                pictureBoxPortrait.BackgroundImage = ImagePortrait;
            }
            pictureBoxPortrait.Refresh();
            Application.DoEvents();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Temporary files go first, since nothing will copy them out after a cancel.
            CleanTempoFolder();

            TheAlbum.mbid = null;
            // The dialog ends without being disposed, so TheAlbum can still be read. Setting mbid
            // to null is the cancel marker left on TheAlbum. (Hide would leave the main window
            // disabled under Mono.)
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Deletes both folders' contents, then the folders. The first exception skips all
        /// remaining steps silently.
        /// </summary>
        private void CleanTempoFolder()
        {
            try
            {
                Fichiers.DeleteFiles(TempoWallpaperPerso, "*.*");
                Fichiers.DeleteFiles(TempoPortraitPerso, "*.*");
                Directory.Delete(TempoWallpaperPerso);
                Directory.Delete(TempoPortraitPerso);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Update sets OK before closing, so its already-copied files are left alone. Cancel passes
        /// through here as well; cleaning again then finds nothing, and any error is swallowed.
        /// </summary>
        private void FrmEditAlbum_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close but Update's counts as a cancel: under Mono every close is a user one.
            if (this.DialogResult != DialogResult.OK)
            {
                CleanTempoFolder();

                TheAlbum.mbid = null;
            }
        }

        /// <summary>
        /// Commits the edits in order: text fields, tracks, portrait, compilation flag, wallpapers,
        /// deletions, then cleanup and a database save.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            TheAlbum.Title = textBoxName.Text;
            TheAlbum.summary = textBoxSummary.Text;
            for (int i = 0; i < TracksWithFileOfAlbum.Length; i++)
            {
                // Every track gets this album's num and is saved. If another album was picked in
                // listBoxOtherAlbums, TheAlbum is that album, so this loop is what moves the
                // songs.
                TracksWithFileOfAlbum[i].Num_Albums = TheAlbum.num;
                BaseDeDonnees.UpdateAlbum_OneTrack(TracksWithFileOfAlbum[i]);
            }

            if (pictureBoxPortrait.BackgroundImage != null)
            {
                // Releases the portrait file opened by Image.FromFile before it is copied and the
                // temporary folder is deleted.
                pictureBoxPortrait.BackgroundImage.Dispose();
            }
            if (TheAlbum.image != null) //portrait
            {
                try
                {
                    // The paths differ only when image[0] lies in the temporary portrait folder.
                    // For example, TempoPortraitPerso\X.jpg becomes Init.FolderCacheAlbum\X.jpg;
                    // portraits already in place are left as they are.
                    if (TheAlbum.image[0] != TheAlbum.image[0].Replace(TempoPortraitPerso, Init.FolderCacheAlbum))
                    {
                        System.IO.File.Copy(TheAlbum.image[0], TheAlbum.image[0].Replace(TempoPortraitPerso, Init.FolderCacheAlbum), true);
                        // File.Copy keeps the source's last-write time, so the copy is stamped
                        // with the current time.
                        System.IO.File.SetLastWriteTime(TheAlbum.image[0].Replace(TempoPortraitPerso, Init.FolderCacheAlbum), DateTime.Now);
                        TheAlbum.image[0] = TheAlbum.image[0].Replace(TempoPortraitPerso, Init.FolderCacheAlbum);
                        TheAlbum.regenre = 1;
                    }
                }
                catch { }
            }

            // The album or compilation choice is read from the radio buttons only here, so Cancel
            // discards it.
            TheAlbum.Compilation = radioButtonCompilation.Checked;

            // The first pass moves temporary wallpapers to the permanent folder and checks each
            // htbackdrops reference again, setting to null any that no longer load. The second
            // pass drops the nulls. Any exception ends wallpaper handling with the array as it
            // stands.
            if (TheAlbum.wallpaper != null) // Gestion des ArtistWallpapers
            {
                try
                {
                    for (int i = 0; i < TheAlbum.wallpaper.Length; i++)
                    {
                        if (TheAlbum.wallpaper[i].IndexOf("htbackdrops:") < 0) // NOT from htbackdrops
                        {
                            if (TheAlbum.wallpaper[i].Substring(0, TempoWallpaperPerso.Length) == TempoWallpaperPerso)
                            {
                                System.IO.File.Copy(TheAlbum.wallpaper[i], TheAlbum.wallpaper[i].Replace(TempoWallpaperPerso, Init.FolderCacheWallPapperAlbumsPerso), true);
                                System.IO.File.SetLastWriteTime(TheAlbum.wallpaper[i].Replace(TempoWallpaperPerso, Init.FolderCacheWallPapperAlbumsPerso), DateTime.Now);
                                TheAlbum.wallpaper[i] = TheAlbum.wallpaper[i].Replace(TempoWallpaperPerso, Init.FolderCacheWallPapperAlbumsPerso);
                                TheAlbum.regenre = 1;
                            }
                        }
                        else
                        {
                            // The typed title is passed here, while the display code passes
                            // TheAlbum.Title.
                            string fileName = htbackdrops.LoadWallPaper(TheAlbum.wallpaper[i], textBoxName.Text);
                            if (fileName == null)
                            {
                                Array.Clear(TheAlbum.wallpaper, i, 1);
                            }
                        }
                    }
                    // Example: [a, null, c] gives tabTempo [a, c] and wallpaperRemoved true. If
                    // every entry is null, tabTempo stays null.
                    bool wallpaperRemoved = false; string[] tabTempo = null; int j = 0;
                    for (int i = 0; i < TheAlbum.wallpaper.Length; i++)
                    {
                        if (TheAlbum.wallpaper[i] != null)
                        {
                            j++; Array.Resize(ref tabTempo, j);
                            tabTempo[tabTempo.Length - 1] = TheAlbum.wallpaper[i];
                        }
                        else
                        {
                            wallpaperRemoved = true;
                        }
                    }
                    if (wallpaperRemoved == true)
                    {
                        TheAlbum.wallpaper = tabTempo;
                        // This extra album write happens only when entries were dropped.
                        BaseDeDonnees.UpdateAlbum(TheAlbum);
                    }
                }
                catch { }
            }

            // Cleaning the wallpapers deleted
            for (int i = 0; i < WallpaperToDelete.Length; i++)
            {
                try
                {
                    // Files under Init.FolderCacheWallPapper are kept; only paths outside it are
                    // deleted, and failures are ignored.
                    if (WallpaperToDelete[i].IndexOf(Init.FolderCacheWallPapper) < 0)
                    {
                        System.IO.File.Delete(WallpaperToDelete[i]);
                    }
                }
                catch
                {
                }
            }

            // Temporary folders are emptied only after their files were copied out above. Setting
            // OK closes the modal dialog and makes FormClosing skip the cancel path.
            CleanTempoFolder();
            BaseDeDonnees.Sauve_DB_Music();

            Application.DoEvents(); this.DialogResult = DialogResult.OK;
        }

        private void buttonAddArtistwallpaper_Click(object sender, EventArgs e)
        {
            // ShowDialog leaves FileName unchanged on cancel, so resetting it first makes an empty
            // string mean nothing was chosen.
            openFileDialog1.FileName = "";
            openFileDialog1.ShowDialog();
            if (openFileDialog1.FileName != "")
            {
                Image imageTempo = Image.FromFile(Fichiers.CheminLocal(openFileDialog1.FileName));

                FrmImportImage frm = new FrmImportImage();
                frm.ImportWallpaper = true;
                // The picked image is passed as FrmImportImage's background; a non-null ImageTempo
                // afterwards is the image to keep.
                frm.pictureBoxImport.BackgroundImage = imageTempo;
                frm.ShowDialog();

                if (frm.ImageTempo != null)
                {
                    // mbid plus the current tick count gives each added wallpaper in the session
                    // its own file name.
                    String FileNameNew = TempoWallpaperPerso + "\\" + TheAlbum.mbid + "-" + DateTime.Now.Ticks.ToString() + ".jpg";
                    if (TheAlbum.wallpaper == null)
                    {
                        // Array.Resize on a null array creates a new array of the given length, so
                        // both branches end with one free slot at the end.
                        Array.Resize(ref TheAlbum.wallpaper, 1);
                    }
                    else
                    {
                        Array.Resize(ref TheAlbum.wallpaper, TheAlbum.wallpaper.Length + 1);
                    }
                    frm.ImageTempo.Save(Fichiers.CheminLocal(FileNameNew), System.Drawing.Imaging.ImageFormat.Jpeg);
                    TheAlbum.wallpaper[TheAlbum.wallpaper.Length - 1] = FileNameNew;
                    // Redrawing adds the new file as a "Your WallPaper" item, since it lies in the
                    // temporary folder.
                    updateAffichageWallpaper(); frm.ImageTempo.Dispose();
                }
                // The original image is disposed only after FrmImportImage has closed, because it
                // was that form's background.
                imageTempo.Dispose();
            }
        }

        /// <summary>
        /// Finds every array entry whose resolved path equals a selected item's Tag, clears it in a
        /// copy, and queues the path for deletion on Update. The array is then compacted, and it
        /// becomes null if everything was removed.
        /// </summary>
        private void buttonDeleteArtistWallpaper_Click(object sender, EventArgs e)
        {
            string[] tabTempo = new string[TheAlbum.wallpaper.Length];
            TheAlbum.wallpaper.CopyTo(tabTempo, 0);

            // Matching reads the unchanged TheAlbum.wallpaper while clearing tabTempo, so indices
            // stay stable across several selections.
            for (int i = 0; i < listViewImageWallPaper.SelectedItems.Count; i++)//Selected
            {
                string fileNameWallPaperSelected = listViewImageWallPaper.SelectedItems[i].Tag.ToString();
                for (int j = 0; j < TheAlbum.wallpaper.Length; j++)
                {
                    string fileNameWallPaperToLoad = TheAlbum.wallpaper[j];
                    if (fileNameWallPaperToLoad.Substring(0, "htbackdrops:".Length) == "htbackdrops:")
                    {
                        // "htbackdrops:" is 12 characters long, so Substring(12) is the reference
                        // after the prefix. The entry matches only if this built path equals the
                        // Tag that LoadWallPaper produced.
                        fileNameWallPaperToLoad = Init.FolderCacheWallPapper + "\\" + Tools.ValideFileName(fileNameWallPaperToLoad.Substring(12));
                    }

                    if (fileNameWallPaperToLoad == fileNameWallPaperSelected)
                    {
                        Array.Clear(tabTempo, j, 1);
                        Array.Resize(ref WallpaperToDelete, WallpaperToDelete.Length + 1);
                        WallpaperToDelete[WallpaperToDelete.Length - 1] = fileNameWallPaperSelected;
                    }
                }
            }
            TheAlbum.wallpaper = tabTempo;
            // Resize:
            string[] wallpapersResize = null; int k = 0;
            for (int j = 0; j < TheAlbum.wallpaper.Length; j++)
            {
                if (TheAlbum.wallpaper[j] != null)
                {
                    k++; Array.Resize(ref wallpapersResize, k);
                    wallpapersResize[wallpapersResize.Length - 1] = TheAlbum.wallpaper[j];
                }
            }
            TheAlbum.wallpaper = wallpapersResize;
            TheAlbum.regenre = 1;
            updateAffichageWallpaper();
        }

        private void buttonPosArtistwallpaperUp_Click(object sender, EventArgs e)
        {
            // Disabled at once so a double click cannot swap twice; reselecting the moved item
            // fires SelectedIndexChanged, which enables it again as the new position allows.
            buttonPosArtistwallpaperUp.Enabled = false;
            if (listViewImageWallPaper.SelectedItems.Count > 0)
            {
                int i = listViewImageWallPaper.SelectedIndices[0];
                // The items' Names give their entries in TheAlbum.wallpaper, which also holds the
                // entries that failed to load. Up is enabled only when the selected index is
                // above 0.
                int IndexSelected = int.Parse(listViewImageWallPaper.Items[i].Name), IndexOther = int.Parse(listViewImageWallPaper.Items[i - 1].Name);
                // Example: items named "0" and "2" with item 1 selected swap wallpaper[2] and
                // wallpaper[0], leaving any skipped entry in between where it is.
                string SelectedWallpaper = TheAlbum.wallpaper[IndexSelected];
                String OtherWallpaper = TheAlbum.wallpaper[IndexOther];

                TheAlbum.wallpaper[IndexSelected] = OtherWallpaper; TheAlbum.wallpaper[IndexOther] = SelectedWallpaper;
                TheAlbum.regenre = 1;
                updateAffichageWallpaper();
                // After the rebuild the moved wallpaper sits one place higher, so that item is
                // selected again.
                this.listViewImageWallPaper.Items[i - 1].Selected = true;
                this.listViewImageWallPaper.Select();
            }
        }

        private void buttonPosArtistwallpaperDown_Click(object sender, EventArgs e)
        {
            // Mirror of Up, swapping with the next item's entry; Down is enabled only when the
            // selection is not the last item.
            buttonPosArtistwallpaperDown.Enabled = false;
            if (listViewImageWallPaper.SelectedItems.Count > 0)
            {
                int i = listViewImageWallPaper.SelectedIndices[0];
                int IndexSelected = int.Parse(listViewImageWallPaper.Items[i].Name), IndexOther = int.Parse(listViewImageWallPaper.Items[i + 1].Name);
                string SelectedWallpaper = TheAlbum.wallpaper[IndexSelected];
                String OtherWallpaper = TheAlbum.wallpaper[IndexOther];

                TheAlbum.wallpaper[IndexSelected] = OtherWallpaper; TheAlbum.wallpaper[IndexOther] = SelectedWallpaper;
                TheAlbum.regenre = 1;
                updateAffichageWallpaper();
                this.listViewImageWallPaper.Items[i + 1].Selected = true;
                this.listViewImageWallPaper.Select();
            }
        }

        private void listViewImageWallPaper_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete works on any selection; Up and Down need exactly one selected item. Example
            // with 3 items: index 0 enables only Down, index 2 only Up, index 1 both.
            buttonDeleteArtistWallpaper.Enabled = (this.listViewImageWallPaper.SelectedItems.Count > 0);
            if (listViewImageWallPaper.SelectedItems.Count == 1)
            {
                if (listViewImageWallPaper.SelectedIndices[0] == 0)
                {
                    buttonPosArtistwallpaperUp.Enabled = false;
                    if (listViewImageWallPaper.Items.Count > 1)
                    {
                        buttonPosArtistwallpaperDown.Enabled = true;
                    }
                    else
                    {
                        buttonPosArtistwallpaperDown.Enabled = false;
                    }
                }
                else if (listViewImageWallPaper.SelectedIndices[0] == listViewImageWallPaper.Items.Count - 1)
                {
                    buttonPosArtistwallpaperDown.Enabled = false;
                    if (listViewImageWallPaper.Items.Count > 1)
                    {
                        buttonPosArtistwallpaperUp.Enabled = true;
                    }
                    else
                    {
                        buttonPosArtistwallpaperUp.Enabled = false;
                    }
                }
                else if (listViewImageWallPaper.SelectedIndices[0] > 0 & listViewImageWallPaper.SelectedIndices[0] < listViewImageWallPaper.Items.Count - 1)
                {
                    buttonPosArtistwallpaperUp.Enabled = true; buttonPosArtistwallpaperDown.Enabled = true;
                }
            }
            else
            {
                buttonPosArtistwallpaperUp.Enabled = false; buttonPosArtistwallpaperDown.Enabled = false;
            }
        }

        /// <summary>
        /// Replaces TheAlbum with the chosen album's database record and redraws the fields from
        /// it. listBoxSongs and TracksWithFileOfAlbum keep the current songs, so Update assigns
        /// them to the chosen album.
        /// </summary>
        private void listBoxOtherAlbums_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBoxOtherAlbums.SelectedItem != null)
            {
                if (listBoxOtherAlbums.SelectedItem.ToString() != "")
                {
                    string val = ((MyDuneMusic.Tools.ComboboxItem)listBoxOtherAlbums.SelectedItem).Value.ToString();
                    // Single quotes in the mbid are doubled so the value stays inside the quoted
                    // literal of the filter string.
                    TheAlbum = BaseDeDonnees.FindAlbum("mbid = '" + val.Replace("'", "''") + "'");
                    if (TheAlbum.Compilation == true)
                    {
                        radioButtonCompilation.Checked = true;
                    }
                    else
                    {
                        radioButtonAlbum.Checked = true;
                    }
                    updateImagePortrait();
                    updateAffichageWallpaper();
                    textBoxName.Text = TheAlbum.Title;
                    textBoxSummary.Text = TheAlbum.summary;
                    listBoxOtherAlbums.Visible = false;
                }
            }
            else
            {
                listBoxOtherAlbums.Visible = false;
            }
        }

        /// <summary>
        /// The album picker acts as a popup: losing focus or a click on the form hides it without a
        /// choice.
        /// </summary>
        private void listBoxOtherAlbums_Leave(object sender, EventArgs e)
        {
            listBoxOtherAlbums.Visible = false;
        }

        private void FrmEditAlbum_Click(object sender, EventArgs e)
        {
            listBoxOtherAlbums.Visible = false;
        }

        /// <summary>
        /// Fills the hidden picker with every album except the current one, then shows and focuses
        /// it. Text example: "Abc (12 songs) Of X"; a non-compilation with no tracks reads "Abc
        /// (empty) Various Artists".
        /// </summary>
        private void buttonChangeAllSongForOneOtherAlbum_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            Application.DoEvents();

            Info.Album[] AllAlbum = BaseDeDonneesExploitation.GetTousAlbums(true, true);
            listBoxOtherAlbums.Items.Clear();
            int actual = -1;
            for (int i = 0; i < AllAlbum.Length; i++)
            {
                if (AllAlbum[i].mbid != TheAlbum.mbid)
                {
                    ComboboxItem Item = new ComboboxItem();
                    Item.Value = AllAlbum[i].mbid;
                    if (AllAlbum[i].Track != null)
                    {
                        Item.Text = AllAlbum[i].Title + " (" + AllAlbum[i].Track.Length + " songs)";
                    }
                    else
                    {
                        Item.Text = AllAlbum[i].Title + " (empty)";
                    }

                    if (AllAlbum[i].Compilation == false)
                    {
                        if (AllAlbum[i].Track != null)
                        {
                            Item.Text = Item.Text + " Of " + AllAlbum[i].Track[0].artist[0].Name;
                        }
                        else
                        {
                            Item.Text = Item.Text + " Various Artists";
                        }
                    }

                    this.listBoxOtherAlbums.Items.Add(Item);
                }
                else
                {
                    // The current album is skipped, so list positions after it are one less than
                    // their index in AllAlbum.
                    actual = i;
                }
            }
            if (actual != -1)
            {
                // actual - 1 is the album just before the current one. When the current album is
                // first this is -1, which leaves nothing selected.
                try { listBoxOtherAlbums.SelectedIndex = actual - 1; }
                catch { }
            }

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Refresh();
            Application.DoEvents();
            this.listBoxOtherAlbums.Visible = true;
            this.listBoxOtherAlbums.Focus();
        }

        /// <summary>
        /// The button is enabled and names the genre only when the trimmed text is non-empty.
        /// </summary>
        private void textBoxNewGenre_TextChanged(object sender, EventArgs e)
        {
            if (textBoxNewGenre.Text.Trim() != "")
            {
                this.buttonAddToThisGenre.Enabled = textBoxNewGenre.Text.Trim() != "";
                this.buttonAddToThisGenre.Text = "Add all songs to " + textBoxNewGenre.Text.Trim() + " genre...";
            }
            else
            {
                this.buttonAddToThisGenre.Enabled = false;
                this.buttonAddToThisGenre.Text = "Add all songs to one genre...";
            }
        }

        /// <summary>
        /// Collects the file records of every track with a Num_Track lookup and adds the trimmed
        /// genre to all of them in one call. Clearing the box then resets the button through
        /// TextChanged.
        /// </summary>
        private void buttonAddToThisGenre_Click(object sender, EventArgs e)
        {
            Info.File[] files = new Info.File[0];

            for (int i = 0; i < TracksWithFileOfAlbum.Length; i++)
            {
                Info.File[] fileTracks = BaseDeDonnees.FindFiles("Num_Track = " + TracksWithFileOfAlbum[i].num.ToString());

                for (int j = 0; j < fileTracks.Length; j++)
                {
                    Array.Resize(ref files, files.Length + 1);
                    files[files.Length - 1] = fileTracks[j];
                }
            }
            NewGenreDone = true;
            BaseDeDonneesExploitation.GenresAddGenreToFiles(files, textBoxNewGenre.Text.Trim()); 
            textBoxNewGenre.Text = "";
        }

        /// <summary>
        /// Builds an image search URL from the typed title and the artist name chosen as in
        /// buttonChangeImage_Click. Only "&amp;" (as %26) and spaces (as +) are encoded. The button
        /// works once per dialog.
        /// </summary>
        private void buttonFindWithGoogle_Click(object sender, EventArgs e)
        {
            string TempoNameArtist = "";
            if (TheAlbum.Compilation)
            {
                if (TheAlbum.artist.Name != null)
                {
                    TempoNameArtist = TheAlbum.artist.Name;
                }
            }
            else
            {
                TempoNameArtist = TheAlbum.Track[0].artist[0].Name;
            }
            Tools.OpenUrl("https://www.google.com/search?site=imghp&tbm=isch&source=hp&biw=1680&bih=965&q=" + textBoxName.Text.Replace("&", "%26").Replace(" ", "+") + "+" + TempoNameArtist.Replace("&", "%26").Replace(" ", "+") + "+Wallpaper+HD");
            buttonFindWithGoogle.Enabled = false;
        }

        private void buttonFindDescription_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            Application.DoEvents();

            Info.Album TempoAlbum = new Info.Album();
            // An mbid containing "MyDuneMusic" is not looked up by id. The code then falls back to
            // a lookup by the first track's first artist and the typed title, when a track is listed.
            if (TheAlbum.mbid.IndexOf("MyDuneMusic") < 0)
            {
                TempoAlbum = LastFm.getInfoAlbum(TheAlbum.mbid);
            }
            // A second lookup runs only when the first gave no summary and at least one track is
            // listed.
            if (TempoAlbum.summary == null && TracksWithFileOfAlbum.Length > 0)
            {
                TempoAlbum = LastFm.getInfoAlbum(TracksWithFileOfAlbum[0].artist[0].Name, textBoxName.Text);
            }

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Refresh();
            Application.DoEvents();

            // With text already present, Yes replaces it, No appends the result after a space, and
            // Cancel keeps it; with an empty box, OK fills it.
            if (TempoAlbum.summary != null)
            {
                if (textBoxSummary.Text != "")
                {
                    DialogResult Rep = MessageBox.Show("Find this:\r\n\r\n" + TempoAlbum.summary + "\r\n\r\n- Yes for remplace.\r\n- No for Add.\r\n- Cancel for...", "Find results", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                    switch (Rep)
                    {
                        case DialogResult.Yes:
                            textBoxSummary.Text = TempoAlbum.summary;
                            break;
                        case DialogResult.No:
                            textBoxSummary.Text += " " + TempoAlbum.summary;
                            break;
                    }
                }
                else
                {
                    DialogResult Rep = MessageBox.Show("Find this:\r\n\r\n" + TempoAlbum.summary + "\r\n\r\n- Ok for Add.\r\n- Cancel for...", "Find results", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    switch (Rep)
                    {
                        case DialogResult.OK:
                            textBoxSummary.Text = TempoAlbum.summary;
                            break;
                    }
                }
            }
            else
            {
                MessageBox.Show("Sorry, I can't find any summary for this album.", "No results", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            this.Focus();
        }

        /// <summary>
        /// Asks htbackdrops for wallpapers by artist name. For a compilation without an album
        /// artist, the first track's first artist is used.
        /// </summary>
        private void buttonFindWallpaper_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            Application.DoEvents();

            string TempoNameArtist = "";
            if (TheAlbum.Compilation)
            {

                if (TheAlbum.artist.Name != null)
                {
                    TempoNameArtist = TheAlbum.artist.Name;
                }
                else
                {
                    TempoNameArtist = TheAlbum.Track[0].artist[0].Name;
                }
            }
            else
            {
                TempoNameArtist = TheAlbum.Track[0].artist[0].Name;
            }

            string[] fileNamesWallPaper = htbackdrops.getWallpaper(TempoNameArtist); 
            if (fileNamesWallPaper != null)
            {
                IndexListImage = listViewImageWallPaper.Items.Count;

                for (int i = 0; i < fileNamesWallPaper.Length;i++)
                {
                    // Only "htbackdrops:" references are used; other returned entries are skipped.
                    if (fileNamesWallPaper[i].Substring(0, "htbackdrops:".Length) == "htbackdrops:")
                    {
                        string fileNameWallPaperToLoad = htbackdrops.LoadWallPaper(fileNamesWallPaper[i], TempoNameArtist);
                        // A reference is kept only if its local file exists and no list item
                        // already has that path as its Tag, so running again adds no duplicates.
                        if (Fichiers.Exists2(fileNameWallPaperToLoad) == true)
                        {
                            for (int j = 0; j < listViewImageWallPaper.Items.Count; j++)
                            {
                                if (listViewImageWallPaper.Items[j].Tag.ToString() == fileNameWallPaperToLoad)
                                {
                                    fileNameWallPaperToLoad = null;
                                    break;
                                }
                            }
                            if (fileNameWallPaperToLoad!=null)
                            {
                                Image imageTempo = Image.FromFile(Fichiers.CheminLocal(fileNameWallPaperToLoad));
                                Image ImageWallPaper = new Bitmap(Dessin.RetailleImage(imageTempo, this.imageListWallpaper.ImageSize.Width));
                                imageTempo.Dispose(); imageTempo = null;
                                Application.DoEvents();

                                this.imageListWallpaper.Images.Add(ImageWallPaper);
                                ListViewItem itemImage = new ListViewItem();
                                itemImage.ImageIndex = IndexListImage;
                                itemImage.Tag = fileNameWallPaperToLoad;
                                if (fileNameWallPaperToLoad.IndexOf(Init.FolderCacheWallPapper) == 0)
                                {
                                    itemImage.Text = "WallPaper by MyDuneMusic";
                                }
                                else
                                {
                                    itemImage.Text = "Your WallPaper";
                                }
                                this.listViewImageWallPaper.Items.Add(itemImage);

                                listViewImageWallPaper.Refresh(); Application.DoEvents();

                                if (TheAlbum.wallpaper == null)
                                {
                                    Array.Resize(ref TheAlbum.wallpaper, 1);
                                }
                                else
                                {
                                    Array.Resize(ref TheAlbum.wallpaper, TheAlbum.wallpaper.Length + 1);
                                }
                                // The array gets the resolved local path, not the reference. Name
                                // gets the new last index so Up and Down can find it before the
                                // next rebuild.
                                TheAlbum.wallpaper[TheAlbum.wallpaper.Length - 1] = fileNameWallPaperToLoad;
                                itemImage.Name = (TheAlbum.wallpaper.Length - 1).ToString();

                                IndexListImage = IndexListImage + 1;
                            }
                        }
                    }
                }
            }

            // Disabled after one search, whether or not anything was found.
            buttonFindWallpaper.Enabled = false;
            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Refresh();
            Application.DoEvents();
        }
    }
}
