/*
 * Scans the configured music folders into the music database and shows the result as a tree of
 * artists, albums, compilations and genres. The Scan menu handler disables the form and menus,
 * then Scanne lists every file of each folder and passes each audio file to AnalyseFichiers. That
 * method reads the file's tags, fills missing ones by fingerprint analysis or from the file name,
 * finds or creates the artist, album and track records, and stores the file with a device path.
 * RefreshInfoScan and AnalyseFichiers write to the progress window that Scanne creates and
 * disposes, and they share the new-item counters and the shown artist's mbid with it, so they only
 * work during a scan. After a scan that found a folder, ChargeTreeviewInfo rebuilds the tree from
 * the database and the "Menu" root is selected again.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;


namespace MyDuneMusic
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        // Temporary background of the page previewed; never null
        private System.Drawing.Image BackgroundTempo;
        private System.Drawing.Image[] IconsMenuTempo;
        // Template parts being edited, and guards while their controls are loaded
        private Templates._AreaItems AreaItemsEnCours;
        private Templates._Info LesInfosEnCours;
        private bool UpdateEditTemplateAreaItemsEncours;
        private bool UpdateEditTemplateNameInfoEnCours;
        private bool InfoAreaEdit;
        private bool ChargingTreeviewInfo;
        // Scan counters and the artist shown in the scan window
        private int nbNewArtist, nbNewAlbum, nbNewTrack, nbNewFile;
        /// <summary>
        /// An empty value means no artist picture is shown, so the next RefreshInfoScan call with
        /// an artist that has an mbid and an image loads that picture; AnalyseFichiers resets it
        /// whenever it puts the listening image in the picture box.
        /// </summary>
        private string mbidArtistImageInfo = "";
        /// <summary>
        /// Created by Scanne and disposed at its end; RefreshInfoScan and AnalyseFichiers write to
        /// its controls without a check, so they may only run between those two points.
        /// </summary>
        private FrmInfoExport InfosWindow;
        private System.Drawing.Image ImageDonation;
        private bool DonationIn;
        // Extensions of the files the scan reads
        private static readonly string[] ExtensionsAudio = { ".mp3", ".flac", ".ogg", ".m4a", ".aac", ".wma", ".wav", ".ape", ".mpc", ".wv", ".opus", ".aif", ".aiff" };

        /// <summary>
        /// Builds the form, sets up the preview images and the tree sorter, loads the template
        /// named in the settings and reads the genres, all before the Load event fills the tree.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
            // Edit mode is on from the start; the scan handler turns it off for the length of a
            // scan and back on afterwards.
            Init.InfoDuringEdit = true;

            // Both are disposed without a null check before being replaced
            pictureBoxPreview.BackgroundImage = new Bitmap(1920, 1080);
            BackgroundTempo = new Bitmap(1920, 1080);
            // With a sorter set, the TreeView orders its nodes through NodeSorter, so the order
            // shown follows that comparer rather than the order of the arrays built in
            // ChargeTreeviewInfo.
            treeViewInfo.TreeViewNodeSorter = new NodeSorter();

            // Current template of the settings
            Templates.TemplateEnCours.Name = Configs.ReadNode("Template").Value;
            Templates.TemplateEnCours.Path = System.IO.Path.Combine(Init.FolderTemplates, Templates.TemplateEnCours.Name);
            Templates.ReadTemplate();
            // Only the exact text "True" turns auto-save on; "true", an empty value or null all
            // leave it off.
            Templates.AutoSave = Configs.ReadNode("TemplateAutoSave").Value == "True";

            // Loads the database, which ChargeTreeviewInfo does not
            BaseDeDonnees.FindAllGenres();
        }

        /// <summary>
        /// Fills the tree when the form is first shown and selects its single root, which is named
        /// "Menu".
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            ChargeTreeviewInfo();
            // Find matches node Name keys through the whole tree; if loading failed, the tree is
            // empty, the array has no element and no node is selected.
            TreeNode[] Node = treeViewInfo.Nodes.Find("Menu", true);
            if (Node.Length > 0) treeViewInfo.SelectedNode = Node[0];
        }

        /// <summary>
        /// Runs a whole scan on the UI thread, then rebuilds the tree.
        /// </summary>
        private void scanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edit mode stays off until the end of this handler, whatever the scan returns.
            Init.InfoDuringEdit = false;
            // The form and the three scan and export menu items are disabled so that no second job
            // can start while DoEvents pumps messages during the scan. Scanne re-enables the menu
            // items and this handler re-enables the form.
            Enabled = false;
            this.scanExportToolStripMenuScanAndExport.Enabled = false;
            this.exportToolStripMenuItem.Enabled = false;
            this.scanToolStripMenuItem.Enabled = false;
            // Refresh and DoEvents let the disabled state paint before the long synchronous scan
            // begins.
            Refresh();
            Application.DoEvents();

            // The tree is rebuilt only when at least one configured folder existed; when no folder
            // is found it keeps its old content.
            if (Scanne())
            {
                ChargeTreeviewInfo();
                TreeNode[] Node = treeViewInfo.Nodes.Find("Menu", true);
                if (Node.Length > 0) treeViewInfo.SelectedNode = Node[0];
            }

            Enabled = true;
            Focus();
            // Cleared after every scan, cancelled or not, so the job flag set by Scanne does not
            // outlive this handler.
            Export.DoJob = false;
            Init.InfoDuringEdit = true;
        }

        /// <summary>
        /// Scans the music folders of the settings ("MusicFolders", UNC paths separated by ";")
        /// into the database. Cancel in the window stops it and the job (Export.DoJob). Returns
        /// true when a folder was found.
        /// </summary>
        private bool Scanne()
        {
            // Becomes true at the first folder that exists, even if that folder holds no audio
            // file or the scan is then cancelled.
            bool ScanFait = false;
            nbNewArtist = 0;
            nbNewAlbum = 0;
            nbNewTrack = 0;
            nbNewFile = 0;
            mbidArtistImageInfo = "";
            // Set before any file is read; Scanne clears it on Cancel, and the menu handler clears
            // it after the scan in every case.
            Export.DoJob = true;

            // A fresh window is made for each scan and disposed at the end of this method.
            InfosWindow = new FrmInfoExport();
            InfosWindow.label1.Text = "Scanning...";
            // Under Mono the menu keeps the mouse while its Click runs: Cancel would get no click
            menuStrip1.Capture = false;
            // Show is modeless, so this method keeps running while the window stays open and can
            // take a Cancel click.
            InfosWindow.Show();
            // A default artist has a null mbid, so this call only writes the zeroed counters.
            RefreshInfoScan(default(Info.Artist));

            // A missing setting becomes an empty string and gives no folders. Empty pieces from
            // ";;" or a trailing ";" are dropped, so "A;;B;" yields two entries. Pieces are
            // trimmed only later, so a piece made only of blanks survives here and then fails the
            // Directory.Exists test.
            string[] Dossiers = (Configs.ReadNode("MusicFolders").Value ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Math.Max keeps the bar's maximum at 1 or more when the list is empty.
            InfosWindow.progressBar1.Maximum = Math.Max(1, Dossiers.Length);
            // Cancel is checked before each folder and before each file, so it takes effect once
            // the file being analysed is finished.
            for (int i = 0; i < Dossiers.Length && !InfosWindow.Cancelled; i++)
            {
                // Trim removes blanks around each entry, so a folder written after "; " is still
                // found.
                string Dossier = Dossiers[i].Trim();
                // A missing folder is skipped without moving the folder bar, so the bar can stop
                // short of its maximum.
                if (!Directory.Exists(Dossier)) continue;
                ScanFait = true;
                // The count is over all configured entries, skipped ones included: with three
                // entries, the second shows "Folder 2/3".
                InfosWindow.labelProgressBar1.Text = "Folder " + (i + 1) + "/" + Dossiers.Length + ": " + Dossier;
                InfosWindow.progressBar1.Value = i + 1;

                // The whole folder tree is listed before any analysis so that the file bar's
                // maximum is known; the list holds every file, not only audio ones.
                string[] LesFichiers = Directory.GetFiles(Dossier, "*.*", SearchOption.AllDirectories);
                InfosWindow.progressBar2.Maximum = Math.Max(1, LesFichiers.Length);
                for (int j = 0; j < LesFichiers.Length && !InfosWindow.Cancelled; j++)
                {
                    // The extension is lowercased first, so "Song.FLAC" matches ".flac"; a file
                    // with no extension gives "" and only moves the bar.
                    if (Array.IndexOf(ExtensionsAudio, Path.GetExtension(LesFichiers[j]).ToLower()) >= 0)
                    {
                        // The analysis splits paths on "\\" (UNC server, folder)
                        AnalyseFichiers(LesFichiers[j].Replace('/', '\\'), Path.GetFileNameWithoutExtension(LesFichiers[j]));
                    }
                    // The bar moves for every file, and DoEvents lets the window handle a Cancel
                    // click between files.
                    InfosWindow.progressBar2.Value = j + 1;
                    Application.DoEvents();
                }
            }
            // A cancelled scan also stops the job; files already analysed stay in the database,
            // which is still saved below.
            if (InfosWindow.Cancelled) Export.DoJob = false;

            // AnalyseFichiers does not save
            BaseDeDonnees.Sauve_DB_Music();
            InfosWindow.Hide();
            // After this the field still refers to the disposed window; no code in this file uses
            // it again until the next scan makes a new one.
            InfosWindow.Dispose();
            // The menu items are enabled again here; the form itself is enabled again by the
            // caller.
            this.scanExportToolStripMenuScanAndExport.Enabled = true;
            this.exportToolStripMenuItem.Enabled = true;
            this.scanToolStripMenuItem.Enabled = true;
            return ScanFait;
        }

        /// <summary>
        /// Shows the scan counters, and the artist's picture when it is not the one shown.
        /// </summary>
        private void RefreshInfoScan(Info.Artist artist)
        {
            // The counters add up over the whole scan; Scanne sets them to zero when it starts.
            InfosWindow.labelProgressBar2.Text = "New: " + nbNewArtist + " artists, " + nbNewAlbum + " albums, " + nbNewTrack + " tracks, " + nbNewFile + " files";
            // The picture is reloaded only for a different artist that has both an mbid and an
            // image, so repeated calls for one artist only redraw the counters.
            if (artist.mbid != null && artist.image != null && artist.mbid != mbidArtistImageInfo)
            {
                try
                {
                    // Cached as <mbid>.jpg, downloaded on a miss (null on failure)
                    System.Drawing.Image image = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Download.DownloadImage(artist, artist.Name)));
                    // The new image is set before the old one is disposed, so the picture box
                    // never points at a disposed image.
                    System.Drawing.Image Ancienne = InfosWindow.pictureBoxInfo.BackgroundImage;
                    InfosWindow.pictureBoxInfo.BackgroundImage = image;
                    InfosWindow.pictureBoxInfo.Visible = true;
                    if (Ancienne != null) Ancienne.Dispose();
                    // Stored only after a successful load, so after a failure the old mbid remains
                    // and the next call for this artist tries again; the empty catch swallows
                    // every failure.
                    mbidArtistImageInfo = artist.mbid;
                }
                catch
                {
                }
            }
            // DoEvents here also lets the window take a Cancel click during long analyses.
            InfosWindow.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Handles one audio file. For a known file with an unchanged write time it only shows the
        /// artist's picture. Otherwise it reads and completes the tags, matches or creates artist,
        /// album and track, and stores the file record. Fichier is the full path with backslashes;
        /// NomFichier is the name without extension, used for display and as a fallback title.
        /// </summary>
        private void AnalyseFichiers(String Fichier, String NomFichier)
        {

            Boolean newFile = false;
            // Le fichier existe t-il en base de données ?
            Info.File ExistFile = default(Info.File);
            // The path is embedded in a filter string, so single quotes are doubled: a path
            // containing Rock'n is searched as Rock''n.
            ExistFile = BaseDeDonnees.FindFile("FullPath = '" + Fichier.Replace("'", "''") + "'");

            // A default record has a null FullPath, which is how a file with no record is told
            // apart.
            if (ExistFile.FullPath == null)
            {
                newFile = true;
            }
            else // sinon on vérifie s'il y a un changement de date
            {
                // The stored write time must match exactly; any change, earlier or later, makes
                // the file count as new again.
                if (System.IO.File.GetLastWriteTime(Fichier) != ExistFile.DateModif)
                {
                    newFile = true;

                    // Suppresion de l'ancien enregistrement
                    BaseDeDonnees.DeleteFile(ExistFile.FullPath.Replace("'", "''"));
                }
            }

            if (newFile) // si oui on l'enregistre
            {
                // ---------------------------------------------------------

                Info.File InfoAudio = default(Info.File);


                Info.File InfoFile = default(Info.File);
                // Tags, duration, embedded picture, compilation flag and MusicBrainz ids all start
                // from this read.
                InfoFile = InfoMedia.GetInfoFichierTagLib(Fichier);

                // This format value marks a file the tag reader did not accept as audio; such a
                // file gets no record, so every scan examines it again.
                if (InfoFile.Format != "!NoAudio!")
                {

                    // Analyse du fichier avec AcoustID pour avoir les informations manquantes
                    if (InfoFile.Album == null | InfoFile.Track == null | InfoFile.Performers.Length == 0)
                    {
                        // The listening picture replaces the artist picture, and clearing the
                        // shown mbid makes the next artist refresh load a picture again.
                        InfosWindow.pictureBoxInfo.Visible = true;
                        InfosWindow.pictureBoxInfo.BackgroundImage = new System.Drawing.Bitmap(MyDuneMusic.Properties.Resources.EcouteMusic);
                        InfosWindow.label1.Text = "Listening: '" + NomFichier + "' for analysis...";
                        mbidArtistImageInfo = "";
                        InfosWindow.Refresh();
                        this.Refresh();
                        System.Windows.Forms.Application.DoEvents();

                        // The last argument is a score threshold handed to the analysis; the score
                        // it returns is tested below.
                        InfoAudio = AnalyseAudio.AnalyseFichierAudio(Fichier, InfoFile.Duration, 0.75);
                        // A score above 0.75 fills only the fields the tags lacked: when the tags
                        // give album and performers but no title and the score is 0.8, only the
                        // title is taken.
                        if (InfoAudio.ScoreFingerPrint > 0.75)
                        {
                            if (InfoFile.Album == null)
                            {
                                InfoFile.Album = InfoAudio.Album;
                                InfoFile.MusicBrainzReleaseId = InfoAudio.MusicBrainzReleaseId;
                            }
                            if (InfoFile.Track == null)
                            {
                                InfoFile.Track = InfoAudio.Track;
                            }
                            if (InfoFile.Performers.Length == 0)
                            {
                                InfoFile.Performers = InfoAudio.Performers;
                            }
                        }
                        // Above 0.999 the fingerprint result overrides the tags completely, ids
                        // included; a score of 1.0 runs both blocks, and this one overwrites the
                        // first.
                        if (InfoAudio.ScoreFingerPrint > 0.999)
                        {
                            InfoFile.Track = InfoAudio.Track;
                            InfoFile.MusicBrainzTrackId = InfoAudio.MusicBrainzTrackId;
                            InfoFile.Album = InfoAudio.Album;
                            InfoFile.MusicBrainzReleaseId = InfoAudio.MusicBrainzReleaseId;
                            InfoFile.Performers = InfoAudio.Performers;
                            InfoFile.MusicBrainzArtistId = InfoAudio.MusicBrainzArtistId;
                        }
                    }
                    // With no title from the tags or the fingerprint, the file name is cleaned
                    // into one.
                    if (InfoFile.Track == null)
                    {
                        String NomTitreWithPerformers;
                        // If the filtered name is "Track 05 - Intro", removing digits gives "Track
                        // - Intro". Removing the hyphen leaves three spaces, and the single pass
                        // from two spaces to one leaves two. Then "Track" is removed and Trim
                        // gives "Intro". The removals also act inside words. Underscores and dots
                        // become spaces only after the double-space step, so "My_Song" gives "My
                        // Song".
                        NomTitreWithPerformers = Tools.Filtre_Delete_Inside_Parenthese(NomFichier).Replace("`", "'").Replace("0", "").Replace("1", "").Replace("2", "").Replace("2", "").Replace("3", "").Replace("4", "").Replace("5", "").Replace("6", "").Replace("7", "").Replace("8", "").Replace("9", "").Replace("-", "").Replace("  ", " ").Replace("_", " ").Replace(".", " ").Replace("CD", "").Replace("cd", "").Replace("Track", "").Replace("track", "").Replace("(", "").Replace(")", "").Trim();
                        InfoFile.Track = NomTitreWithPerformers;
                    }
                    if (InfoFile.Performers == null | InfoFile.Performers.Length == 0)
                    {
                        // A file with no performers is filed under "Unknown", so Performers[0] can
                        // be used below.
                        InfoFile.Performers = new string[] { "Unknown" };
                    }
                    if (InfoFile.Performers != null && InfoFile.Performers.Length > 0)
                    {
                        if (InfoFile.Performers != null && InfoFile.Performers.Length > 0)
                        {
                            // Gestion de artist
                            Info.Artist InfoArtist = default(Info.Artist);
                            if (InfoFile.Performers.Length > 0)
                            {
                                // The first performer's name is cut out of the title, which helps
                                // when the title came from a file name: "Artist Song" with
                                // performer "Artist" becomes " Song", and then "Song" after Trim.
                                // The match is case-sensitive.
                                InfoFile.Track = InfoFile.Track.Replace(InfoFile.Performers[0], "");
                                // A title that was only the performer's name would now be empty,
                                // so it takes the name back.
                                if (InfoFile.Track == "")
                                {
                                    InfoFile.Track = InfoFile.Performers[0];
                                }
                                InfoFile.Track = InfoFile.Track.Trim();

                                // Shows performer, album and title of the file being handled.
                                InfosWindow.label1.Text = "Scanning :\r\n                  " + InfoFile.Performers[0] + "\r\n                  " + InfoFile.Album + "\r\n                  " + InfoFile.Track;

                                InfosWindow.Refresh();
                                this.Refresh();
                                System.Windows.Forms.Application.DoEvents();


                                this.Refresh();

                                // Find_Artist
                                Boolean newArtist = false;
                                // An empty id and this literal text are both treated as having no
                                // artist id.
                                if (InfoFile.MusicBrainzArtistId != null && InfoFile.MusicBrainzArtistId != "" && InfoFile.MusicBrainzArtistId != "usicBrainz Artist Id")
                                {
                                    newArtist = false;

                                    // Find.ArtistBymbid sets newArtist when it had to create the
                                    // artist.
                                    InfoArtist = Find.ArtistBymbid(InfoFile.MusicBrainzArtistId, ref newArtist);
                                }
                                // The name is looked up only when the mbid found no artist.
                                if (InfoArtist.mbid == null)
                                {
                                    // The name lookup sets newArtist again, so the flag reports on
                                    // the artist actually used.
                                    InfoArtist = Find.ArtistByName(InfoFile.Performers[0], ref newArtist);
                                }

                                // Each new artist is counted once here, and the refresh loads its
                                // picture if it has one.
                                if (newArtist)
                                {
                                    nbNewArtist += 1;
                                    RefreshInfoScan(InfoArtist);
                                }


                                // A second call for the artist already shown only redraws the
                                // counters, since RefreshInfoScan skips a picture whose mbid is
                                // the one displayed.
                                if (InfoArtist.mbid != null && InfoArtist.image != null)
                                {
                                    RefreshInfoScan(InfoArtist);
                                }
                            }

                            /// Gestion du nouvelle Album
                            Boolean newAlbum = false;
                            // Files with no album name are grouped under "Unknown Album".
                            if (InfoFile.Album == null | InfoFile.Album == "")
                            {
                                InfoFile.Album = "Unknown Album";
                            }



                            Info.Album InfoAlbum = default(Info.Album);
                            // With a release id, the album is looked up by that id first, then by
                            // performer and title. AddAlbum runs only when one of these lookups
                            // gave an mbid, and its return value is kept as the album number.
                            if (InfoFile.MusicBrainzReleaseId != null && InfoFile.MusicBrainzReleaseId != "" && InfoFile.MusicBrainzReleaseId != "usicBrainz Album Id")
                            {
                                InfoAlbum = Find.AlbumBymbid(InfoFile.MusicBrainzReleaseId, ref newAlbum, InfoFile.Compilation, InfoFile.ImageInside);
                                if (InfoAlbum.mbid == null)
                                {
                                    InfoAlbum = Find.Album(InfoFile.Performers[0], InfoFile.Album, ref newAlbum, InfoFile.Compilation, InfoFile.ImageInside);
                                }
                                if (InfoAlbum.mbid != null)
                                {
                                    InfoAlbum.num = BaseDeDonnees.AddAlbum(InfoAlbum, ref newAlbum);
                                }
                            }
                            else
                            {
                                // Without a release id, the album is matched by first performer
                                // and title only, and AddAlbum is not called here.
                                InfoAlbum = Find.Album(InfoFile.Performers[0], InfoFile.Album, ref newAlbum, InfoFile.Compilation, InfoFile.ImageInside);
                            }


                            // newAlbum was set by the Find calls or by AddAlbum above.
                            if (newAlbum)
                            {
                                nbNewAlbum += 1;
                                RefreshInfoScan(InfoArtist);
                            }

                            // Gestion Track
                            if (InfoFile.Track != "")
                            {
                                // OnlyAlbum stays a default album when the found album has no
                                // number, so Find.Track then searches without an album.
                                Info.Album OnlyAlbum = default(Info.Album);
                                if (InfoAlbum.num != 0)
                                {
                                    OnlyAlbum = InfoAlbum;
                                }

                                Boolean newTrack = false;
                                // Find.Track returns a record with num 0 when it matched no track;
                                // that case is handled once the album is settled.
                                Info.Track InfoTrack = Find.Track(InfoFile.Performers[0], InfoFile.Track, ref newTrack, OnlyAlbum);

                                // An album without an mbid was not found above. A stored album
                                // with the same title is used instead; if there is none, a local
                                // album is made.
                                if (InfoAlbum.mbid == null && InfoFile.Album != null)
                                {
                                    // The title is embedded in the filter with its single quotes
                                    // doubled.
                                    Info.Album TestAlbum = BaseDeDonnees.FindAlbum("Title = '" + InfoFile.Album.Replace("'", "''") + "'");
                                    if (TestAlbum.mbid == null)
                                    {
                                        String[] SaveImageString;
                                        // The image list found so far is kept, because the album
                                        // is reset to default on the next line.
                                        SaveImageString = InfoAlbum.image;
                                        InfoAlbum = default(Info.Album);
                                        // A local album gets an id made of a fixed prefix and the
                                        // current clock ticks.
                                        InfoAlbum.mbid = "MyDuneMusic-" + System.DateTime.Now.Ticks.ToString();
                                        // The one-millisecond pause makes the next tick-based id,
                                        // for an album or a track, differ from this one.
                                        System.Threading.Thread.Sleep(1);
                                        InfoAlbum.Title = InfoFile.Album;
                                        InfoAlbum.Compilation = InfoFile.Compilation;
                                        // A wallpaper is fetched by the first performer's name
                                        // only for ordinary albums, not for compilations.
                                        if (InfoAlbum.Compilation == false)
                                        {
                                            InfoAlbum.wallpaper = htbackdrops.getWallpaper(InfoFile.Performers[0]);
                                        }
                                        if (SaveImageString != null)
                                        {
                                            InfoAlbum.image = SaveImageString;
                                        }
                                        // The album is written here with the kept image list; the
                                        // cover chosen below reaches the database only through
                                        // UpdateAlbum after this block.
                                        InfoAlbum.num = BaseDeDonnees.AddAlbum(InfoAlbum, ref newAlbum);

                                        // An embedded picture wins. It is saved as <mbid>.jpg in
                                        // the album cache unless that file already exists, and
                                        // that path becomes the album's only image.
                                        if (InfoFile.ImageInside != null)
                                        {
                                            InfoAlbum.image = new string[1];

                                            InfoAlbum.image[0] = Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg";
                                            if (Fichiers.Exists2(Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg") == false)
                                            {
                                                InfoFile.ImageInside.Save(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                                            }
                                        }
                                        else
                                        {
                                            // Find AlbumArt.jpeg ....
                                            // recherche image dans le répertoire
                                            // si present on la copie dans cache du serveur
                                            String AlbumCoverImage;
                                            // Otherwise a cover file is looked for in the file's
                                            // own folder, the part of the path before the last
                                            // backslash; Scanne has turned every separator into a
                                            // backslash.
                                            AlbumCoverImage = InfoMedia.AlbumArtInFolder(Fichier.Substring(0, Fichier.LastIndexOf("\\")));
                                            if (AlbumCoverImage != null)
                                            {
                                                if (Fichiers.Exists2(Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg") == false)
                                                {
                                                    // The folder cover is copied under the album's id
                                                    // and stamped with the current time; a cache file
                                                    // that already exists is kept and reused.
                                                    System.IO.File.Copy(AlbumCoverImage, Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg");
                                                    System.IO.File.SetLastWriteTime(Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg", System.DateTime.Now);

                                                }
                                                InfoAlbum.image = new string[] { Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg" };
                                            }
                                            else
                                            {
                                                // cherche image sur Discogs internet
                                                string[] ImagesUrl;
                                                // As a last step, the cover is searched online by
                                                // first performer and album title; a null result
                                                // leaves the kept image list in place.
                                                ImagesUrl = Discogs.GetImageAlbum(InfoFile.Performers[0], InfoFile.Album);
                                                if (ImagesUrl != null)
                                                {
                                                    InfoAlbum.image = ImagesUrl;
                                                }
                                            }
                                        }

                                        // Counted when AddAlbum reported the album as new.
                                        if (newAlbum)
                                        {
                                            nbNewAlbum += 1;
                                            RefreshInfoScan(InfoArtist);
                                        }
                                    }
                                    else
                                    {
                                        // The stored album with that title is used, so files whose
                                        // albums have no id join a stored album of the same name.
                                        InfoAlbum = TestAlbum;
                                    }
                                }

                                // For any album with an id, the embedded picture is stored under
                                // that id and becomes the album's image, even when the album came
                                // from an id lookup.
                                if (InfoFile.ImageInside != null && InfoAlbum.mbid != null)
                                {
                                    String ImagePath;
                                    ImagePath = Init.FolderCacheAlbum + "\\" + InfoAlbum.mbid + ".jpg";

                                    try
                                    {
                                        if (Fichiers.Exists2(ImagePath) == false)
                                        {
                                            InfoFile.ImageInside.Save(Fichiers.CheminLocal(ImagePath), System.Drawing.Imaging.ImageFormat.Jpeg);
                                        }

                                        InfoAlbum.image = new string[] { ImagePath };
                                    }
                                    catch
                                    {
                                        // If saving fails, the embedded picture is disposed and
                                        // dropped, and the album keeps its previous image list.
                                        InfoFile.ImageInside.Dispose();
                                        InfoFile.ImageInside = null;
                                    }
                                }

                                // Writes every album change made above, the cover included.
                                BaseDeDonnees.UpdateAlbum(InfoAlbum);

                                // A track is added only when none was matched and both album and
                                // artist have an mbid; otherwise the file is linked to the matched
                                // track, or to no track.
                                if (InfoTrack.num == 0 && InfoAlbum.mbid != null && InfoArtist.mbid != null)
                                {
                                    //Add Track 
                                    newTrack = false;
                                    Info.File InfoAudio2;
                                    // Only the exact setting "True" turns on a second fingerprint
                                    // pass to name the unknown track.
                                    if (Configs.ReadNode("UseAnalyseForUnknownTrackName").Value == "True")
                                    {
                                        InfosWindow.pictureBoxInfo.Visible = true;
                                        InfosWindow.pictureBoxInfo.BackgroundImage = new System.Drawing.Bitmap(MyDuneMusic.Properties.Resources.EcouteMusic);
                                        InfosWindow.label1.Text = "Listening: '" + NomFichier + "' for analysis...";
                                        mbidArtistImageInfo = "";
                                        InfosWindow.Refresh();
                                        this.Refresh();
                                        System.Windows.Forms.Application.DoEvents();

                                        // The threshold 0.9 is handed to the analysis; the result
                                        // is then accepted or refused by its own score test below.
                                        InfoAudio2 = AnalyseAudio.AnalyseFichierAudio(Fichier, InfoFile.Duration, 0.9);
                                    }
                                    else
                                    {
                                        // A default result has a null track id, which sends the
                                        // code to the unknown-song branch.
                                        InfoAudio2 = default(Info.File);
                                    }
                                    // A fingerprint with a track id and a score above 0.8 supplies
                                    // the title and id; the position still comes from the tags.
                                    if (InfoAudio2.MusicBrainzTrackId != null && InfoAudio2.ScoreFingerPrint > 0.8)
                                    {
                                        InfoTrack.Num_Albums = InfoAlbum.num;
                                        InfoTrack.Title = InfoAudio2.Track;
                                        InfoTrack.Track_Position = InfoFile.Track_Position;
                                        InfoTrack.mbid = InfoAudio2.MusicBrainzTrackId;
                                        // Resizing a null array creates one of the requested
                                        // length, so artist always has one slot here.
                                        Array.Resize(ref InfoTrack.artist, 1);
                                        InfoTrack.artist[0] = InfoArtist;

                                        // The new track is stored in the album, and its returned
                                        // number is kept for linking the file.
                                        InfoTrack.num = BaseDeDonnees.AddAlbum_OneTrack(InfoTrack, InfoAlbum.num, ref newTrack);
                                        InfosWindow.label1.Text = "Find :\r\n                  " + InfoAudio2.Performers[0] + "\r\n                  " + InfoAudio2.Album + "\r\n                  " + InfoAudio2.Track;

                                        InfosWindow.Refresh();
                                        this.Refresh();
                                        System.Windows.Forms.Application.DoEvents();

                                        this.Refresh();
                                    }
                                    else
                                    {
                                        //Unknown Song
                                        Info.Track OkTrack = new Info.Track();

                                        OkTrack.Num_Albums = InfoAlbum.num;
                                        OkTrack.Title = InfoFile.Track;
                                        OkTrack.Track_Position = InfoFile.Track_Position;
                                        OkTrack.mbid = "MyDuneMusic-" + System.DateTime.Now.Ticks.ToString();
                                        System.Threading.Thread.Sleep(1);
                                        // setep 0 => "OK"
                                        // setep 1 => "Yes Status"
                                        // setep 2 => "No Status"
                                        // setep 3 => "Maybe Status"
                                        //Else => "Unknown Status"
                                        OkTrack.status = 1;
                                        Array.Resize(ref OkTrack.artist, 1);
                                        OkTrack.artist[0] = InfoArtist;
                                        // Stored the same way as a fingerprinted track.
                                        OkTrack.num = BaseDeDonnees.AddAlbum_OneTrack(OkTrack, InfoAlbum.num, ref newTrack);

                                        // The steps below work on the stored track and its number.
                                        InfoTrack = OkTrack;

                                        

                                    }

                                }
                                // A position missing from the stored track is filled from the tags
                                // and saved; a track that already has a position keeps it.
                                if (InfoTrack.Track_Position == 0 & InfoFile.Track_Position != 0)
                                {
                                    InfoTrack.Track_Position = InfoFile.Track_Position;
                                    BaseDeDonnees.UpdateAlbum_OneTrack(InfoTrack);
                                }

                                // For Split Songs merge each artist into file
                                // [0] = InfoFile.Artist

                                if (InfoTrack.artist.Length > 0)
                                {
                                    if (InfoTrack.artist[0].Name != null && InfoTrack.artist[0].Name != "")
                                    {
                                        String[] Artists;
                                        // The first track artist's name is split by
                                        // Tools.ParsePerformers, and each part not already among
                                        // the file's performers is appended to them.
                                        Artists = Tools.ParsePerformers(InfoTrack.artist[0].Name);
                                        if (Artists.Length > 0)
                                        {
                                            for (int zz = 0; zz < Artists.Length; zz++)
                                            {
                                                Boolean InPerformers = false;
                                                for (int zzz = 0; zzz < InfoFile.Performers.Length; zzz++)
                                                {
                                                    // Names are compared after
                                                    // Tools.CleanStringToCompare, so variants it reduces
                                                    // to the same string count as the same performer.
                                                    if (Tools.CleanStringToCompare(Artists[zz]) == Tools.CleanStringToCompare(InfoFile.Performers[zzz]))
                                                    {
                                                        // InPerformers becomes true when a match is
                                                        // found, so only names with no match are appended
                                                        // below.
                                                        InPerformers = true;
                                                    }
                                                }
                                                // With performers {"A"} and parsed names {"A", "B"},
                                                // only "B" is appended, giving {"A", "B"}.
                                                if (!InPerformers)
                                                {
                                                    Array.Resize(ref InfoFile.Performers, InfoFile.Performers.Length + 1);
                                                    InfoFile.Performers[InfoFile.Performers.Length - 1] = Artists[zz];
                                                }
                                            }
                                        }
                                    }


                                    // Find the Others artists
                                    Info.Artist[] ifileArtists;
                                    ifileArtists = new Info.Artist[0];
                                    // Each performer, in order, is found or created by name; only
                                    // those with an mbid join the track's artist list, and new
                                    // ones are counted.
                                    for (int i = 0; i < InfoFile.Performers.Length; i++)
                                    {
                                        Boolean newArtist = false;
                                        Info.Artist performerArtist = Find.ArtistByName(InfoFile.Performers[i], ref newArtist);
                                        if (performerArtist.mbid != null)
                                        {
                                            Array.Resize(ref ifileArtists, ifileArtists.Length + 1);

                                            ifileArtists[ifileArtists.Length - 1] = performerArtist;
                                            if (newArtist)
                                            {
                                                nbNewArtist += 1;
                                                RefreshInfoScan(performerArtist);
                                            }
                                        }
                                    }

                                    // The track's artist list is replaced by this one, so its
                                    // order follows the file's performers; it is saved on the next
                                    // line.
                                    InfoTrack.artist = ifileArtists;

                                    // Fin.

                                    BaseDeDonnees.UpdateAlbum_OneTrack(InfoTrack);
                                }


                                // on vérifie si le fichier ne serait pas sur un partage SMB.
                                String masterUNC = "\\\\" + Init.DuneName + "\\";

                                if (Fichier.Substring(0, Init.DuneName.Length + 3) == masterUNC)
                                {
                                    InfoFile.FullPathDune = "storage_name://" + Fichier.Replace(masterUNC, "").Replace("\\", "/");
                                }
                                else
                                {

                                    // Splitting \\srv\share\a.mp3 on backslashes gives "", "",
                                    // "srv", "share", "a.mp3", so entry 2 is the server name.
                                    String[] unc = Fichier.Split(new String[] { "\\" }, StringSplitOptions.None);
                                    string serveur = unc[2];

                                    String Remplace = "\\\\" + serveur + "\\";
                                    String Login = "";
                                    // Vérification que c'est un chemin UNC
                                    Configs.LeNode ConfigNode = Configs.ReadNode("UseLoginAndPasswordForSMB");
                                    // Credentials come from the setting's first two attributes: a
                                    // user and a password give "user:pw@", a user alone gives
                                    // "user@", a password alone ":pw@", and two empty values leave
                                    // just "@".
                                    if (ConfigNode.Value == "True")
                                    {
                                        String LoginU, Passswd;

                                        LoginU = ConfigNode.AttrValue[0];
                                        Passswd = ConfigNode.AttrValue[1];
                                        if (LoginU != "")
                                        {
                                            Login = LoginU;
                                        }
                                        if (Passswd != "")
                                        {
                                            Login = Login + ":" + Passswd;
                                        }
                                        Login = Login + "@";

                                    }
                                    InfoFile.FullPathDune = "smb://" + Login + serveur + "/" + Fichier.Replace(Remplace, "").Replace("\\", "/");
                                }

                                // Storing the write time lets the next scan see the file as
                                // unchanged.
                                InfoFile.DateModif = System.IO.File.GetLastWriteTime(Fichier);

                                try
                                {
                                    // Every file tied to a track, found or created, adds one to
                                    // the track counter; a num of 0 leaves the file without a
                                    // track.
                                    if (InfoTrack.num > 0)
                                    {
                                        InfoFile.Num_Track = InfoTrack.num;
                                        nbNewTrack += 1;
                                        RefreshInfoScan(InfoArtist);
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {
                                    // The file takes the album's stored title, which may differ
                                    // from its tag.
                                    if (InfoAlbum.Title != null)
                                    {
                                        InfoFile.Album = InfoAlbum.Title;
                                    }
                                }
                                catch
                                {

                                }



                                Boolean NewFile = false;
                                Int32 NumFile;
                                // AddFile reports through NewFile whether it created a record, and
                                // returns the record's number.
                                NumFile = BaseDeDonnees.AddFile(InfoFile, ref NewFile);
                                if (NewFile)
                                {
                                    nbNewFile += 1;
                                    RefreshInfoScan(InfoArtist);
                                }
                                // When a record already existed, the file's data is written over
                                // it using that number.
                                if (NewFile == false)
                                {
                                    InfoFile.num = NumFile;
                                    BaseDeDonnees.UpdateFile(InfoFile);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Unchanged known file: only its path and its artist's picture are shown.
                InfosWindow.label1.Text = Fichier;

                // The artist of the first stored performer is looked up by name, with quotes
                // doubled.
                if (ExistFile.Performers != null)
                {
                    // Affiche image de l'artiste
                    Info.Artist infoArtist = BaseDeDonnees.FindArtist("name = '" + ExistFile.Performers[0].Replace("'", "''") + "'");

                    try
                    {
                        if (infoArtist.image != null)
                        {
                            System.Drawing.Image imageArtist = null;

                            // The cached <mbid>.jpg is used when present. Otherwise the image is
                            // downloaded and cached; a failed download or save ends in the empty
                            // catch, and the picture stays unchanged.
                            if (Fichiers.Exists2(Init.FolderCacheArtist + "\\" + infoArtist.mbid + ".jpg"))
                            {
                                imageArtist = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Init.FolderCacheArtist + "\\" + infoArtist.mbid + ".jpg"));
                            }
                            else
                            {
                                imageArtist = Download.DownloadImage(infoArtist.image, infoArtist.Name);

                                imageArtist.Save(Fichiers.CheminLocal(Init.FolderCacheArtist + "\\" + infoArtist.mbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                            }

                            // Same swap as in RefreshInfoScan, but the shown mbid is not updated,
                            // so a later RefreshInfoScan for an artist with an image can load over
                            // this picture.
                            System.Drawing.Image Ancienne = InfosWindow.pictureBoxInfo.BackgroundImage;
                            InfosWindow.pictureBoxInfo.BackgroundImage = imageArtist;
                            if (Ancienne != null) Ancienne.Dispose();
                            System.Windows.Forms.Application.DoEvents();
                            InfosWindow.pictureBoxInfo.Visible = true;

                            InfosWindow.Refresh();
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    catch
                    {

                    }
                }
                else
                {

                    // A known file without performers only refreshes the counters.
                    this.RefreshInfoScan(default(Info.Artist));

                    System.Windows.Forms.Application.DoEvents();

                }
            }

        }

        /// <summary>
        /// Recharge Treeview avec des données de la base de données
        /// </summary>
        private void ChargeTreeviewInfo()
        {



            // DoEvents runs inside this method, so a second call that arrives meanwhile sees the
            // flag and returns without doing any work.
            if (ChargingTreeviewInfo == false)
            {
                ChargingTreeviewInfo = true;

                MyDuneMusic.FrmInfo FrmInfo;
                // A separate window shows progress while the database is read.
                FrmInfo = new MyDuneMusic.FrmInfo();
                FrmInfo.labelInfo.Text = "Load Database...";
                FrmInfo.Show();
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.DoEvents();
                FrmInfo.progressBar1.Value = 0;

                this.UseWaitCursor = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.Refresh();
                System.Windows.Forms.Application.DoEvents();


                // The old tree is cleared first; an exception below leaves it empty.
                treeViewInfo.Nodes.Clear();

                try
                {
                    System.Windows.Forms.TreeNode[] maintreenode;
                    // Four roots, in the order artists, albums, compilations, genres.
                    maintreenode = new System.Windows.Forms.TreeNode[4];


                    // These nodes stand in when a list comes back null, so each menu still has a
                    // child. Image indexes: 1 artist, 2 album, 3 compilation, 4 genre, 5 track,
                    // and 6, 7 and 8 for artists, albums and compilations that have no image.
                    System.Windows.Forms.TreeNode myNodeArtists = new System.Windows.Forms.TreeNode("Artists");
                    myNodeArtists.ImageIndex = 1;
                    myNodeArtists.SelectedImageIndex = 1;
                    myNodeArtists.Name = "Artists";

                    System.Windows.Forms.TreeNode myNodeAlbums = new System.Windows.Forms.TreeNode("Albums");
                    myNodeAlbums.ImageIndex = 2;
                    myNodeAlbums.SelectedImageIndex = 2;
                    myNodeAlbums.Name = "Albums";

                    System.Windows.Forms.TreeNode myNodecompilations = new System.Windows.Forms.TreeNode("Compilations");
                    myNodecompilations.ImageIndex = 3;
                    myNodecompilations.SelectedImageIndex = 3;
                    myNodecompilations.Name = "Compilations";

                    System.Windows.Forms.TreeNode myNodeGenres = new System.Windows.Forms.TreeNode("Genres");
                    myNodeGenres.ImageIndex = 4;
                    myNodeGenres.SelectedImageIndex = 4;
                    myNodeGenres.Name = "Genres";
                    

                    // Marquee while the artist list is read; blocks afterwards for the per-artist
                    // loop.
                    FrmInfo.progressBar1.Style = ProgressBarStyle.Marquee;
                    FrmInfo.progressBar1.Value = 100;




                    ////////////////////////////////////////////////////////

                    Info.Artist[] theListArtists = BaseDeDonnees.FindAllArtists("Name <>''", false);

                    FrmInfo.progressBar1.Style = ProgressBarStyle.Blocks;

                    if (theListArtists != null)
                    {
                        System.Windows.Forms.TreeNode[] myNodeArtistsTreeNodeTmp;


                        myNodeArtistsTreeNodeTmp = new System.Windows.Forms.TreeNode[0];
                        
                        FrmInfo.labelInfo.Text = "Load Database Artists...";
                        System.Windows.Forms.Application.DoEvents();
                        System.Windows.Forms.Application.DoEvents();

                        for (int i = 0; i < theListArtists.Length; i++)
                        {
                            // Percent done: artist 5 of 20 gives 25.
                            FrmInfo.progressBar1.Value = (int)(((double)i / (double)theListArtists.Length) * 100);

                            System.Windows.Forms.TreeNode myNodeArtistTmpTreenode = null;

                            System.Windows.Forms.TreeNode[] myAlbumTreeNodeTmp = null;

                            Info.Album[] theListAlbum;

                            // Albums of one artist, looked up by name and mbid.
                            theListAlbum = BaseDeDonnees.GetAlbumsUnArtist(theListArtists[i].Name, theListArtists[i].mbid);

                            if (theListAlbum != null)
                            {
                                // The array holds the album nodes first; track nodes are appended
                                // after them.
                                myAlbumTreeNodeTmp = new System.Windows.Forms.TreeNode[theListAlbum.Length];

                                for (int j = 0; j < theListAlbum.Length; j++)
                                {
                                    System.Windows.Forms.TreeNode myNodeAlbumTmp = new System.Windows.Forms.TreeNode(theListAlbum[j].Title);

                                    // Node names carry the type and mbid, and tags carry a type
                                    // digit and the title: "2:" for compilations, "1:" for albums
                                    // and "3:" for tracks.
                                    if (theListAlbum[j].Compilation)
                                    {
                                        myNodeAlbumTmp.Name = "Compilation:" + theListAlbum[j].mbid;
                                        myNodeAlbumTmp.Tag = "2:" + theListAlbum[j].Title;
                                        // The image index shows whether the album has a picture.
                                        if (theListAlbum[j].image != null)
                                        {
                                            myNodeAlbumTmp.ImageIndex = 3;
                                            myNodeAlbumTmp.SelectedImageIndex = 3;
                                        }
                                        else
                                        {
                                            myNodeAlbumTmp.ImageIndex = 8;
                                            myNodeAlbumTmp.SelectedImageIndex = 8;
                                        }
                                    }
                                    else
                                    {
                                        myNodeAlbumTmp.Name = "Album:" + theListAlbum[j].mbid;
                                        myNodeAlbumTmp.Tag = "1:" + theListAlbum[j].Title;
                                        if (theListAlbum[j].image != null)
                                        {
                                            myNodeAlbumTmp.ImageIndex = 2;
                                            myNodeAlbumTmp.SelectedImageIndex = 2;
                                        }
                                        else
                                        {
                                            myNodeAlbumTmp.ImageIndex = 7;
                                            myNodeAlbumTmp.SelectedImageIndex = 7;
                                        }
                                    }
                                    myAlbumTreeNodeTmp[j] = myNodeAlbumTmp;
                                }
                                myNodeArtistTmpTreenode = new System.Windows.Forms.TreeNode(theListArtists[i].Name, myAlbumTreeNodeTmp);
                            }

                            ////////////////////////////////////////////////////////////////////////////////////////////
                            Info.Track[] theListTrack = null;
                            if (theListAlbum != null)
                            {
                                // Tracks of the artist, read with its album list.
                                theListTrack = BaseDeDonnees.GetTracksUnArtist(theListArtists[i].Name, theListArtists[i].mbid, theListAlbum);

                                if (theListTrack != null)
                                {
                                    // With 3 albums and 2 tracks, the array grows to 5 and the
                                    // tracks go to indexes 3 and 4.
                                    System.Array.Resize(ref myAlbumTreeNodeTmp, myAlbumTreeNodeTmp.Length + theListTrack.Length);

                                    for (int k = 0; k < theListTrack.Length; k++)
                                    {
                                        System.Windows.Forms.TreeNode myNodeTrackTmp = new System.Windows.Forms.TreeNode(theListTrack[k].Title);
                                        myNodeTrackTmp.Name = "Track:" + theListTrack[k].mbid;
                                        myNodeTrackTmp.Tag = "3:" + theListTrack[k].Title;
                                        myNodeTrackTmp.ImageIndex = 5;
                                        myNodeTrackTmp.SelectedImageIndex = 5;
                                        myAlbumTreeNodeTmp[k + theListAlbum.Length] = myNodeTrackTmp;
                                    }

                                }

                            }
                            try
                            {
                                // An artist is listed only when its track list is not null, which
                                // also needs a non-null album list; other artists are left out of
                                // the tree.
                                if (theListTrack != null)
                                {
                                    // The constructor adds the array's nodes as children of the
                                    // artist node.
                                    System.Windows.Forms.TreeNode myNodeArtistTmp = new System.Windows.Forms.TreeNode(theListArtists[i].Name, myAlbumTreeNodeTmp);
                                    myNodeArtistTmp.Name = "Artist:" + theListArtists[i].mbid;
                                    if (theListArtists[i].image != null)
                                    {
                                        myNodeArtistTmp.ImageIndex = 1;
                                        myNodeArtistTmp.SelectedImageIndex = 1;
                                    }
                                    else
                                    {
                                        myNodeArtistTmp.ImageIndex = 6;
                                        myNodeArtistTmp.SelectedImageIndex = 6;
                                    }

                                    // The artist array grows by one for each listed artist.
                                    System.Array.Resize(ref myNodeArtistsTreeNodeTmp, myNodeArtistsTreeNodeTmp.Length + 1);
                                    myNodeArtistsTreeNodeTmp[myNodeArtistsTreeNodeTmp.Length - 1] = myNodeArtistTmp;
                                }
                            }
                            catch
                            {
                            }
                        }
                        myNodeArtists = new System.Windows.Forms.TreeNode("Artists", myNodeArtistsTreeNodeTmp);
                        myNodeArtists.ImageIndex = 1;
                        myNodeArtists.SelectedImageIndex = 1;
                        myNodeArtists.Name = "Artists";
                        myNodeArtists.ToolTipText = theListArtists.Length.ToString() + " Artists";

                    }
                    System.Windows.Forms.TreeNode[] myNodeMenuTmp;
                    // One single-slot array is reused for each menu. Each TreeNode constructor
                    // adds the node the slot holds at that moment, so refilling the slot later
                    // does not move earlier children.
                    myNodeMenuTmp = new System.Windows.Forms.TreeNode[1];
                    myNodeMenuTmp[0] = myNodeArtists;
                    System.Windows.Forms.TreeNode myNodeArtistsMenu = new System.Windows.Forms.TreeNode("Artists Menu",myNodeMenuTmp);
                    myNodeArtistsMenu.Name = "Artists Menu";


                    ///////////////////////////////////////////////////////////
                    // Recherche Albums
                    ///////////////////////////////////////////////////////////
                    FrmInfo.labelInfo.Text = "Load Database Albums...";
                    System.Windows.Forms.Application.DoEvents();
                    System.Windows.Forms.Application.DoEvents();

                    // Non-compilation list: the first argument is false here and true for the
                    // compilations below.
                    Info.Album[] theListAlbum1 = BaseDeDonneesExploitation.GetTousAlbums(false, false);

                    if (theListAlbum1 != null)
                    {
                        System.Windows.Forms.TreeNode[] myAlbumTreeNodeTmp = new System.Windows.Forms.TreeNode[theListAlbum1.Length];
                        for (int j = 0; j < theListAlbum1.Length; j++)
                        {
                            FrmInfo.progressBar1.Value = (int)(((double)j / (double)theListAlbum1.Length) * 100);
                            FrmInfo.Refresh();
                            System.Windows.Forms.Application.DoEvents();

                            // Each album node gets its tracks as children, with the same "Track:"
                            // name and "3:" tag as in the artist branch.
                            System.Windows.Forms.TreeNode[] myTrackTreeNodeTmp = new System.Windows.Forms.TreeNode[theListAlbum1[j].Track.Length];
                            for (int k = 0; k < theListAlbum1[j].Track.Length; k++)
                            {
                                System.Windows.Forms.TreeNode myNodeTrackTmp = new System.Windows.Forms.TreeNode(theListAlbum1[j].Track[k].Title);
                                if (theListAlbum1[j].Track[k].mbid == "")
                                {
                                    myNodeTrackTmp.Name = "Track:" + theListAlbum1[j].Track[k].mbid;
                                }
                                else
                                {
                                    myNodeTrackTmp.Name = "Track:" + theListAlbum1[j].Track[k].mbid;
                                }
                                myNodeTrackTmp.Tag = "3:" + theListAlbum1[j].Track[k].Title;
                                myNodeTrackTmp.ImageIndex = 5;
                                myNodeTrackTmp.SelectedImageIndex = 5;
                                myTrackTreeNodeTmp[k] = myNodeTrackTmp;
                            }
                            System.Windows.Forms.TreeNode myNodeAlbumTmp = new System.Windows.Forms.TreeNode(theListAlbum1[j].Title, myTrackTreeNodeTmp);

                            myNodeAlbumTmp.Name = "Album:" + theListAlbum1[j].mbid;
                            myNodeAlbumTmp.Tag = "1:" + theListAlbum1[j].Title;
                            // The tooltip reads "12 Songs Of" followed by the first track's first
                            // artist. For an album with no track or no artist, the index fails,
                            // the catch swallows it, and only the count remains.
                            myNodeAlbumTmp.ToolTipText = theListAlbum1[j].Track.Length.ToString() + " Songs";
                            try
                            {
                                myNodeAlbumTmp.ToolTipText = myNodeAlbumTmp.ToolTipText + " Of " + theListAlbum1[j].Track[0].artist[0].Name;
                            }
                            catch
                            {

                            }
                            if (theListAlbum1[j].image != null)
                            {
                                myNodeAlbumTmp.ImageIndex = 2;
                                myNodeAlbumTmp.SelectedImageIndex = 2;
                            }
                            else
                            {
                                myNodeAlbumTmp.ImageIndex = 7;
                                myNodeAlbumTmp.SelectedImageIndex = 7;
                            }

                            myAlbumTreeNodeTmp[j] = myNodeAlbumTmp;

                        }
                        myNodeAlbums = new System.Windows.Forms.TreeNode("Albums", myAlbumTreeNodeTmp);
                        myNodeAlbums.ImageIndex = 2;
                        myNodeAlbums.SelectedImageIndex = 2;
                        myNodeAlbums.Name = "Albums";
                        myNodeAlbums.ToolTipText = theListAlbum1.Length.ToString() + " Albums";
                    }
                    myNodeMenuTmp[0] = myNodeAlbums;
                    System.Windows.Forms.TreeNode myNodeAlbumsMenu = new System.Windows.Forms.TreeNode("Albums Menu", myNodeMenuTmp);
                    myNodeAlbumsMenu.Name = "Albums Menu";

                    ///////////////////////////////////////////////////////////
                    // Recherche Compilations
                    ///////////////////////////////////////////////////////////
                    FrmInfo.labelInfo.Text = "Load Database Compilations...";
                    System.Windows.Forms.Application.DoEvents();
                    System.Windows.Forms.Application.DoEvents();

                    Info.Album[] theListAlbum2 = BaseDeDonneesExploitation.GetTousAlbums(true, false);

                    if (theListAlbum2 != null)
                    {
                        System.Windows.Forms.TreeNode[] myAlbumTreeNodeTmp3 = new System.Windows.Forms.TreeNode[theListAlbum2.Length];
                        for (int j = 0; j < theListAlbum2.Length; j++)
                        {
                            FrmInfo.progressBar1.Value = (int)(((double)j / (double)theListAlbum2.Length) * 100);
                            FrmInfo.Refresh();
                            System.Windows.Forms.Application.DoEvents();

                            System.Windows.Forms.TreeNode[] myTrackTreeNodeTmp = new System.Windows.Forms.TreeNode[theListAlbum2[j].Track.Length];
                            for (int k = 0; k < theListAlbum2[j].Track.Length; k++)
                            {
                                System.Windows.Forms.TreeNode myNodeTrackTmp = new System.Windows.Forms.TreeNode(theListAlbum2[j].Track[k].Title);
                                myNodeTrackTmp.Name = "Track:" + theListAlbum2[j].Track[k].mbid;
                                myNodeTrackTmp.Tag = "3:" + theListAlbum2[j].Track[k].Title;
                                myNodeTrackTmp.ImageIndex = 5;
                                myNodeTrackTmp.SelectedImageIndex = 5;
                                myTrackTreeNodeTmp[k] = myNodeTrackTmp;
                            }
                            System.Windows.Forms.TreeNode myNodeAlbumTmp = new System.Windows.Forms.TreeNode(theListAlbum2[j].Title, myTrackTreeNodeTmp);

                            // Compilation nodes here get no Tag, unlike the album nodes above.
                            myNodeAlbumTmp.Name = "Compilation:" + theListAlbum2[j].mbid;
                            myNodeAlbumTmp.ToolTipText = theListAlbum2[j].Track.Length.ToString() + " Songs";
                            if (theListAlbum2[j].image != null)
                            {
                                myNodeAlbumTmp.ImageIndex = 3;
                                myNodeAlbumTmp.SelectedImageIndex = 3;
                            }
                            else
                            {
                                myNodeAlbumTmp.ImageIndex = 8;
                                myNodeAlbumTmp.SelectedImageIndex = 8;
                            }

                            myAlbumTreeNodeTmp3[j] = myNodeAlbumTmp;
                        }
                        myNodecompilations = new System.Windows.Forms.TreeNode("Compilations", myAlbumTreeNodeTmp3);
                        myNodecompilations.ImageIndex = 3;
                        myNodecompilations.SelectedImageIndex = 3;
                        myNodecompilations.Name = "Compilations";
                        myNodecompilations.ToolTipText = theListAlbum2.Length.ToString() + " Compilations";
                    }
                    myNodeMenuTmp[0] = myNodecompilations;
                    System.Windows.Forms.TreeNode myNodecompilationMenu = new System.Windows.Forms.TreeNode("Compilations Menu", myNodeMenuTmp);
                    myNodecompilationMenu.Name = "Compilations Menu";

                    ///////////////////////////////////////////////////////////
                    // Recherche Genres
                    ///////////////////////////////////////////////////////////

                    Info.Genres[] theListGenres = BaseDeDonnees.FindAllGenres();

                    if (theListGenres != null)
                    {
                        // Genre nodes carry "Genre:" and the genre number in their name, and they
                        // have no children.
                        System.Windows.Forms.TreeNode[] myTreeNodeTmp = new System.Windows.Forms.TreeNode[theListGenres.Length];
                        FrmInfo.labelInfo.Text = "Load Database Genres...";
                        System.Windows.Forms.Application.DoEvents();
                        System.Windows.Forms.Application.DoEvents();

                        for (int j = 0; j < theListGenres.Length; j++)
                        {
                            FrmInfo.progressBar1.Value = (int)(((double)j / (double)theListGenres.Length) * 100);
                            System.Windows.Forms.Application.DoEvents();

                            System.Windows.Forms.TreeNode myNodeTmp = new System.Windows.Forms.TreeNode(theListGenres[j].Genre);
                            myNodeTmp.Name = "Genre:" + theListGenres[j].num.ToString();
                            myNodeTmp.ImageIndex = 4;
                            myNodeTmp.SelectedImageIndex = 4;
                            myTreeNodeTmp[j] = myNodeTmp;
                        }
                        myNodeGenres = new System.Windows.Forms.TreeNode("Genres", myTreeNodeTmp);
                        myNodeGenres.ImageIndex = 4;
                        myNodeGenres.SelectedImageIndex = 4;
                        myNodeGenres.Name = "Genres";
                        myNodeGenres.ToolTipText = theListGenres.Length.ToString() + " Genres";
                    }

                    myNodeMenuTmp[0] = myNodeGenres;
                    System.Windows.Forms.TreeNode myNodeGenresMenu = new System.Windows.Forms.TreeNode("Genres Menu", myNodeMenuTmp);
                    myNodeGenresMenu.Name = "Genres Menu";


                    //-------------------------------------------

                    myNodeArtistsMenu.ImageIndex = 1;
                    myNodeArtistsMenu.SelectedImageIndex = 1;
                    // Menu roots are tagged "1" to "4" in the order artists, albums, compilations,
                    // genres.
                    myNodeArtistsMenu.Tag = "1";

                    myNodeAlbumsMenu.ImageIndex = 2;
                    myNodeAlbumsMenu.SelectedImageIndex = 2;
                    myNodeAlbumsMenu.Tag = "2";

                    myNodecompilationMenu.ImageIndex = 3;
                    myNodecompilationMenu.SelectedImageIndex = 3;
                    myNodecompilationMenu.Tag = "3";

                    myNodeGenresMenu.ImageIndex = 4;
                    myNodeGenresMenu.SelectedImageIndex = 4;
                    myNodeGenresMenu.Tag = "4";

                    maintreenode[0] = myNodeArtistsMenu;
                    maintreenode[1] = myNodeAlbumsMenu;
                    maintreenode[2] = myNodecompilationMenu;
                    maintreenode[3] = myNodeGenresMenu;

                    System.Windows.Forms.TreeNode myNodeMainTmp = new System.Windows.Forms.TreeNode("Menu", maintreenode);
                    myNodeMainTmp.Name = "Menu";
                    // The root is expanded so its four menus show at once.
                    myNodeMainTmp.Expand();

                    // The tree ends up with the single root "Menu" that the Load and scan handlers
                    // select.
                    treeViewInfo.Nodes.Add(myNodeMainTmp);
                }
                catch (System.Exception ex)
                {
                    // The tree stays empty: the user is told why.
                    System.Windows.Forms.MessageBox.Show("Error while loading the database:\r\n" + ex.Message, "Load Database", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

                // The cursor and the progress window are restored whether loading succeeded or
                // failed.
                this.UseWaitCursor = false;
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.Refresh();
                System.Windows.Forms.Application.DoEvents();
                FrmInfo.Hide();
                FrmInfo.Close();
                FrmInfo.Dispose();

                // Cleared last, so later calls rebuild the tree again.
                ChargingTreeviewInfo = false;
            }
        }


        /// <summary>
        /// Replaces only the children of the "Genres" node with the current genre list and leaves
        /// the rest of the tree alone.
        /// </summary>
        private void RechargeTreeGenres()
        {
            // Find matches the Name key, so this finds the node named "Genres" inside "Genres
            // Menu", not the menu node itself; the tree must already be built.
            System.Windows.Forms.TreeNode[] foundGenres = treeViewInfo.Nodes.Find("Genres", true);
            foundGenres[0].Nodes.Clear();


            // Nodes are built as in ChargeTreeviewInfo and added one at a time.
            Info.Genres[] theListGenres = BaseDeDonnees.FindAllGenres();

            if (theListGenres != null)
            {
                for (int j = 0; j < theListGenres.Length; j++)
                {

                    System.Windows.Forms.TreeNode myNodeTmp = new System.Windows.Forms.TreeNode(theListGenres[j].Genre);
                    myNodeTmp.Name = "Genre:" + theListGenres[j].num.ToString();
                    myNodeTmp.ImageIndex = 4;
                    myNodeTmp.SelectedImageIndex = 4;

                    foundGenres[0].Nodes.Add(myNodeTmp);
                }

            }
        }
    }
}
