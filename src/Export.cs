/*
 * Builds a browsable menu tree for a Dune player from the music database. The files are first
 * written into a local cache folder (Init.FolderCacheExport), and then every cache file that
 * changed is copied into the configured export folder. Go drives the whole run: it reads the
 * options, opens the shared progress window and writes the main menu. It then calls ExportArtists,
 * ExportAlbums, ExportCompil and ExportGenres in that order, and finally copies each cache file
 * written after the stored LastExport time. Each section method rebuilds only when its own
 * LastExport… date is older than the matching LastModif… date, and it then stamps its date and
 * sets MustExportToDune. The section methods rely on static state that Go prepares first: the
 * progress window, the JPEG quality parameter and the wallpaper-for-playback option.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Drawing.Imaging;


namespace MyDuneMusic
{
    /// <summary>
    /// Holds only static members. All export steps share the fields below instead of passing this
    /// state as arguments, so the order in which Go sets them up matters to every section method.
    /// </summary>
    internal class Export
    {
        public static bool DoJob = false;
        /// <summary>
        /// Drives the 27 letter folders of each section. Index 0, a space, becomes the "0-9" folder
        /// and queries names below 'a'. 'z' queries everything at or above 'z'. Every other letter
        /// at index i queries from itself up to Alphabet[i + 1], so 'b' covers names from 'b' up to
        /// but not including 'c'.
        /// </summary>
        private static string[] Alphabet = new string[27] { " ", "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };
        /// <summary>
        /// Progress window created by Go and used by every section method for labels, bars and the
        /// Cancelled flag. The section methods hide and dispose it when they see a cancel, and they
        /// expect Go to have created it before they are called.
        /// </summary>
        private static FrmInfoExport InfosWindowExport = null;
        /// <summary>
        /// Set by Go from the ExportWallPaperForplayback option. When true, the artist, album and
        /// compilation pages also copy their backdrops and their background.jpg into each playlist
        /// folder.
        /// </summary>
        private static bool MakeExportWallPaperForplayback = false;
        /// <summary>
        /// JPEG codec used, together with myEncoderParameters, for every wallpaper and downloaded
        /// cover that this class saves as JPEG.
        /// </summary>
        private static ImageCodecInfo jgpEncoder = Dessin.GetEncoder(ImageFormat.Jpeg);
        /// <summary>
        /// Has room for one encoder parameter. Go fills slot 0 with a quality of 60 before any JPEG
        /// save, and every JPEG Save call in the section methods passes this object.
        /// </summary>
        private static EncoderParameters myEncoderParameters = new EncoderParameters(1);
        /// <summary>
        /// Decides whether Go copies the cache to the export folder and then advances LastExport.
        /// Go clears it at the start of each run. Each section sets it after a full rebuild, and Go
        /// also sets it when a section date is newer than LastExport.
        /// </summary>
        private static bool MustExportToDune = false;

        // This method whill determine if we must export, if we do it's here
        // We create a directories then files to export to the Dune the new informations
        // Artists Album Compilation Genres
        public static void Go(string BaseDune, bool debug = true)
        {
            // Go sets the quality first because every wallpaper and cover saved later in this run
            // passes myEncoderParameters to Image.Save, including the saves in the section
            // methods. BaseDune is only handed on to the section methods, where it turns export
            // paths into player paths.
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, (long)60);
            myEncoderParameters.Param[0] = myEncoderParameter;

          
            // You can create a playlist for Music for one album with all wallpapers
            Configs.LeNode ExportWallPaperForplayback = Configs.ReadNode("ExportWallPaperForplayback");
            // The option is stored as text, and only the exact string "True" turns it on. Any
            // other value, including "true" in lower case, leaves playlist wallpapers off for the
            // whole run.
            MakeExportWallPaperForplayback = ExportWallPaperForplayback.Value == "True";


            // Cleared on every run, so only this run's rebuilds or the date comparison before the
            // copy phase can request a copy.
            MustExportToDune = false;
            // Runs when the current template changed after the last export, either through its
            // template.xml or through the template folder's own write time, and then resets all
            // stored dates through Tools.ResetAllDate. The single | evaluates both date reads.
            // File.GetLastWriteTime returns a fixed early time for a missing file, so a missing
            // template.xml alone never triggers the reset.
            if ((GestionDate.LastUpdate("LastExport") < File.GetLastWriteTime(Templates.TemplateEnCours.Path + @"\template.xml")) | (GestionDate.LastUpdate("LastExport") < File.GetLastWriteTime(Templates.TemplateEnCours.Path)))
            {
                Tools.ResetAllDate();
            }

            // See if readable
            string dir = "";
            Configs.LeNode Rep = Configs.ReadNode("ExportFolder");

            // Found?
            try
            {
                // Errors while creating the export folder are swallowed. The Directory.Exists test
                // that follows is what decides whether the export goes on at all.
                Tools.CreateDirectories(Rep.Value);
            }
            catch 
            {
                
            }
            // When the export folder still does not exist, Go returns before the progress window
            // is created. In that case nothing is built, copied or stamped, and the database is
            // not saved.
            if (Directory.Exists(Rep.Value))
            {
                dir = Rep.Value;
            }
            else
            {
                return;
            }

            // Open a Window for information
            InfosWindowExport = new FrmInfoExport();

            // Step 1 of progressBar1 covers the file presence check and the creation of the
            // section folders. The later phases move the bar through values 2 to 7.
            InfosWindowExport.progressBar1.Value = 1;
            InfosWindowExport.labelProgressBar1.Text = "Check if Files Exist";

            UpDateWindowInfos();
            InfosWindowExport.Show();
            // Calling DoEvents several times lets the new window paint before the file check runs.
            // The check can be long and runs on this same thread.
            Application.DoEvents();
            Application.DoEvents();
            Application.DoEvents();


            // Verify the integrity of the database
            Configs.LeNode CheckIfFilesArePresentBeforeExport_Conf = Configs.ReadNode("CheckIfFilesArePresentBeforeExport");
            // Same exact-text rule as the playback option: only "True" enables the presence check,
            // and otherwise every file is assumed present.
            bool CheckIfFilesArePresentBeforeExport = CheckIfFilesArePresentBeforeExport_Conf.Value == "True";
            bool FilesArePresent;
            if (CheckIfFilesArePresentBeforeExport)
            { 
                // CheckExistFile receives the window so that it can report its own progress. A
                // false result skips all cache building below, but the date comparison and the
                // copy phase after this block still run.
                FilesArePresent = BaseDeDonneesExploitation.CheckExistFile(InfosWindowExport);
            }
            else
            {
                FilesArePresent = true;
            }

            // Everything inside this block writes files only under Init.FolderCacheExport. The
            // export folder receives files only from the copy phase at the end of Go.
            if (FilesArePresent)
            {
                GestionDate.LastUpdate("DateTimeLastWallPaperForMenu");
                Configs.LeNode ExportAllArtistInMainMenu = Configs.ReadNode("ExportAllArtistInMainMenu");

                InfosWindowExport.label1.Text = "Update Cache to " + Init.FolderCacheExport + " ....";

                // progressBar1 counts seven phases: 1 checks and folders, 2 main menu, 3 artists,
                // 4 albums, 5 compilations, 6 genres, and 7 the copy to the export folder.
                InfosWindowExport.progressBar1.Maximum = 7;

                // progressBar2 tracks the sub-steps of the current phase. Throughout the class its
                // Maximum is set before its Value, because a WinForms ProgressBar throws when
                // Value is set outside Minimum..Maximum.
                InfosWindowExport.progressBar2.Maximum = 1;
                InfosWindowExport.progressBar2.Value = 1;
                InfosWindowExport.labelProgressBar2.Text = "";
                UpDateWindowInfos();
                Application.DoEvents();

                InfosWindowExport.Show();
                Application.DoEvents();

                InfosWindowExport.progressBar1.Value = 1;
                InfosWindowExport.labelProgressBar1.Text = "Create Folders";
                UpDateWindowInfos();

                // Create Folders
                InfosWindowExport.progressBar2.Maximum = 6;
                InfosWindowExport.progressBar2.Value = 1;
                InfosWindowExport.labelProgressBar2.Text = "Create folder Artists";
                UpDateWindowInfos();
                // Each section folder ends in .dir and exists twice: under the cache root, and at
                // the same relative path under the export folder. The FolderExport_ strings are
                // never written to here; they only feed the relative media URLs in the menus.
                string FolderCacheExport_Artists = Init.FolderCacheExport + @"\Artists.dir";
                string FolderExport_Artists = dir + @"\Artists.dir";
                Tools.CreateDirectories(FolderCacheExport_Artists);
                {
                    // The Artists menu icon is resized to the largest icon size of the Menu_Artist
                    // area and stored in Artists.dir, next to the menu file that refers to it by
                    // bare file name.
                    string FileName = FolderCacheExport_Artists + @"\" + Templates.Menu_Artist.Icon;
                    System.Drawing.Image imgToResize = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Artist.Icon));
                    Image imgToExport = Dessin.RetailleImage(imgToResize, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Artist.area));
                    imgToExport.Save(Fichiers.CheminLocal(FileName), ImageFormat.Png);
                    imgToResize.Dispose();
                    imgToExport.Dispose();

                    // Create an Icon for a Child Menu
                    System.Drawing.Image imgToResize1 = System.Drawing.Image.FromFile(Fichiers.CheminLocal(FileName));
                    // The template's Empty.png is stamped over the resized Artists icon and saved
                    // as Artists.dir\Empty.png. ExportArtists points a letter item at this file
                    // when that letter's menu ended up with no items.
                    System.Drawing.Image imgToExport1 = Dessin.StampOnImage(imgToResize1, System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "Empty.png")), 1, 1);
                    imgToExport1.Save(Fichiers.CheminLocal(FolderCacheExport_Artists + @"\Empty.png"), ImageFormat.Png);
                    imgToExport1.Dispose();
                    imgToResize1.Dispose();
                }

                InfosWindowExport.progressBar2.Value = 2;
                InfosWindowExport.labelProgressBar2.Text = "Create folder Menu Albums";
                UpDateWindowInfos();
                // The Albums block repeats the Artists steps with the album icon and the
                // Menu_Album area. ExportAlbums uses the Empty.png made here for album letters
                // without items.
                string FolderCacheExport_Albums = Init.FolderCacheExport + @"\Albums.dir";
                string FolderExport_Albums = dir + @"\Albums.dir";
                Tools.CreateDirectories(FolderCacheExport_Albums);
                {
                    string FileName = FolderCacheExport_Albums + @"\" + Templates.Menu_Album.Icon;
                    System.Drawing.Image imgToResize = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Album.Icon));
                    Image imgToExport = Dessin.RetailleImage(imgToResize, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Album.area));
                    imgToExport.Save(Fichiers.CheminLocal(FileName), ImageFormat.Png);
                    imgToResize.Dispose();
                    imgToExport.Dispose();

                    // Create an Icon for a Child Menu
                    System.Drawing.Image imgToResize1 = System.Drawing.Image.FromFile(Fichiers.CheminLocal(FileName));
                    System.Drawing.Image imgToExport1 = Dessin.StampOnImage(imgToResize1, System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "Empty.png")), 1, 1);
                    imgToExport1.Save(Fichiers.CheminLocal(FolderCacheExport_Albums + @"\Empty.png"), ImageFormat.Png);
                    imgToExport1.Dispose();
                    imgToResize1.Dispose();
                }

                InfosWindowExport.progressBar2.Value = 3;
                InfosWindowExport.labelProgressBar2.Text = "Create folder Menu Compilation";
                UpDateWindowInfos();
                // Same steps for the Compilations menu, whose Empty.png serves the compilation
                // letters in ExportCompil.
                string FolderCacheExport_Compilations = Init.FolderCacheExport + @"\Compilations.dir";
                string FolderExport_Compilations = dir + @"\Compilations.dir";
                Tools.CreateDirectories(FolderCacheExport_Compilations);
                {
                    string FileName = FolderCacheExport_Compilations + @"\" + Templates.Menu_Compilation.Icon;
                    System.Drawing.Image imgToResize = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Compilation.Icon));
                    Image imgToExport = Dessin.RetailleImage(imgToResize, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Compilation.area));

                    imgToExport.Save(Fichiers.CheminLocal(FileName), ImageFormat.Png);
                    imgToExport.Dispose();
                    imgToResize.Dispose();

                    // Create an Icon for a Child Menu
                    System.Drawing.Image imgToResize1 = System.Drawing.Image.FromFile(Fichiers.CheminLocal(FileName));
                    System.Drawing.Image imgToExport1 = Dessin.StampOnImage(imgToResize1, System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "Empty.png")), 1, 1);
                    imgToExport1.Save(Fichiers.CheminLocal(FolderCacheExport_Compilations + @"\Empty.png"), ImageFormat.Png);
                    imgToExport1.Dispose();
                    imgToResize1.Dispose();
                }

                InfosWindowExport.progressBar2.Value = 4;
                InfosWindowExport.labelProgressBar2.Text = "Create folder Menu Genres";
                UpDateWindowInfos();
                // Genres.dir, AllArtists.dir and AllAlbums.dir get no icon here. ExportGenres
                // makes the genre icons one by one, and the two All folders only hold one
                // subfolder per artist or album, which the section methods fill with pages.
                string FolderCacheExport_Genres = Init.FolderCacheExport + @"\Genres.dir";
                string FolderExport_Genres = dir + @"\Genres.dir";
                Tools.CreateDirectories(FolderCacheExport_Genres);

                InfosWindowExport.progressBar2.Value = 5;
                InfosWindowExport.labelProgressBar2.Text = "Create folder Artists";
                UpDateWindowInfos();
                string FolderCacheExport_AllArtists = Init.FolderCacheExport + @"\AllArtists.dir";
                string FolderExport_AllArtists = dir + @"\AllArtists.dir";
                Tools.CreateDirectories(FolderCacheExport_AllArtists);

                InfosWindowExport.progressBar2.Value = 6;
                InfosWindowExport.labelProgressBar2.Text = "Create folder Albums";
                UpDateWindowInfos();
                string FolderCacheExport_AllAlbums = Init.FolderCacheExport + @"\AllAlbums.dir";
                string FolderExport_AllAlbums = dir + @"\AllAlbums.dir";
                Tools.CreateDirectories(FolderCacheExport_AllAlbums);

                // Create configuration file for the caching
                InfosWindowExport.progressBar1.Value = 2;
                InfosWindowExport.labelProgressBar1.Text = "Create Main Menu";
                UpDateWindowInfos();

                InfosWindowExport.progressBar2.Maximum = 1;
                InfosWindowExport.progressBar2.Value = 1;
                InfosWindowExport.labelProgressBar2.Text = "Create Main Menu";
                UpDateWindowInfos();

                // Main Menu : Created with the Template choosed (Template.Main)
                DuneFolder DuneMainMenu = new DuneFolder();

                // UpDateWithTemplates takes the layout of the template's main-menu area. The two
                // scale factors are assigned after it, so they replace any value it put in those
                // fields.
                DuneMainMenu.UpDateWithTemplates(Templates.Main.area);

                DuneMainMenu._icon_scale_factor = 1.7;
                DuneMainMenu._icon_sel_scale_factor = 2.0;

                DuneMainMenu._background_path = Templates.Main.background;
                // The program icon from the resources is shrunk to 80 by 80 and saved at the cache
                // root as MyDuneMusic.png, which becomes the main menu's own icon.
                System.Drawing.Image ImageMyDuneHDMusic = new Bitmap(MyDuneMusic.Properties.Resources.MyDuneHDMusic);
                Dessin.RetailleImage(ImageMyDuneHDMusic, 80, 80).Save(Fichiers.CheminLocal(Init.FolderCacheExport + @"\" + "MyDuneMusic.png"), ImageFormat.Png);
                DuneMainMenu._icon_path = "MyDuneMusic.png";

                // Print a favorite icon on the dialog box.
                InfosWindowExport.pictureBoxInfo.BackgroundImage = new Bitmap(ImageMyDuneHDMusic);

                UpDateWindowInfos();

                // Update the Backgound of the Main Menu with the MyDuneMusic icon (stamped)
                {
                    // A second, main-menu-sized copy of the Artists icon goes to the cache root.
                    // The main-menu items name their icons by file name relative to that folder,
                    // while the copy in Artists.dir has the Menu_Artist size instead.
                    string FileName = Init.FolderCacheExport + @"\" + Templates.Menu_Artist.Icon;
                    System.Drawing.Image imgToResize = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Artist.Icon));
                    Image imgToExport = Dessin.RetailleImage(imgToResize, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                    imgToExport.Save(Fichiers.CheminLocal(FileName), ImageFormat.Png);
                    imgToExport.Dispose();
                    imgToResize.Dispose();
                }
                // The template background is loaded, may be stamped with the beta badge, is then
                // stamped with the program icon at 60,60, and is saved as a quality-60 JPEG under
                // the same file name that _background_path gives to the main menu.
                System.Drawing.Image CurrentImageWallPaper = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Main.background));
                // When Init.Beta is set, the stamped copy replaces CurrentImageWallPaper, so the
                // program icon is drawn on top of the badge version.
                if (Init.Beta)
                {
                    System.Drawing.Image beta = new Bitmap(MyDuneMusic.Properties.Resources.beta);
                    CurrentImageWallPaper = Dessin.StampOnImage(CurrentImageWallPaper, beta, 250, 250);
                    beta.Dispose();
                }
                System.Drawing.Image wall_paperHDMainMenu = Dessin.StampOnImage(CurrentImageWallPaper, ImageMyDuneHDMusic, 60, 60);
                wall_paperHDMainMenu.Save(Fichiers.CheminLocal(Init.FolderCacheExport + @"\" + Templates.Main.background), jgpEncoder, myEncoderParameters);
                wall_paperHDMainMenu.Dispose();

                // Disposed only now, because both the 80 by 80 save and the wallpaper stamp above
                // still read it.
                ImageMyDuneHDMusic.Dispose();

                // Add Menu Artist to Main Menu
                DuneFolder.Item Item;
                {
                    // Every main-menu item takes its scale factors from Templates.Main.area and a
                    // media_url relative to the export folder. The player therefore resolves
                    // Artists.dir and the other sections from the folder that holds the main menu
                    // file.
                    Item = new DuneFolder.Item(Templates.Menu_Artist.Icon);
                    Item.icon_scale_factor = Templates.Main.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Main.area.icon_sel_scale_factor;
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Artists, dir);
                    Item.caption = "Artists";
                    DuneMainMenu.AddItem(Item);
                }

                // Add All Artists to Menu
                if (ExportAllArtistInMainMenu.Value == "True")
                {
                    Item = new DuneFolder.Item(Templates.Menu_Artist.Icon);
                    Item.icon_scale_factor = Templates.Main.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Main.area.icon_sel_scale_factor;
                    // Only when ExportAllArtistInMainMenu is the exact text "True" does the main
                    // menu get this second Artists entry. It points at Artists.dir\All.dir, the
                    // flat artist list that ExportArtists fills under the same option, and reuses
                    // the Artists icon.
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Artists + @"\All.dir", dir);
                    Item.caption = "Artists All";
                    DuneMainMenu.AddItem(Item);
                }

                // Add Menu Albums to Main Menu
                {
                    // The Albums, Compilations and Genres icons are each resized to the main-menu
                    // size into the cache root, as the Artists icon was, before their menu items
                    // refer to them by file name.
                    string FileName = Init.FolderCacheExport + @"\" + Templates.Menu_Album.Icon;
                    System.Drawing.Image imgToResize = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Album.Icon));
                    Image imgToExport = Dessin.RetailleImage(imgToResize, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                    imgToExport.Save(Fichiers.CheminLocal(FileName), ImageFormat.Png);
                    imgToExport.Dispose();
                    imgToResize.Dispose();
                }

                {
                    Item = new DuneFolder.Item(Templates.Menu_Album.Icon);
                    Item.icon_scale_factor = Templates.Main.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Main.area.icon_sel_scale_factor;
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Albums, dir);
                    Item.caption = "Albums";
                    DuneMainMenu.AddItem(Item);
                }

                // Add Menu Compilation to Main Menu
                {
                    string FileName = Init.FolderCacheExport + @"\" + Templates.Menu_Compilation.Icon;
                    System.Drawing.Image imgToResize = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Compilation.Icon));
                    Image imgToExport = Dessin.RetailleImage(imgToResize, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                    imgToExport.Save(Fichiers.CheminLocal(FileName), ImageFormat.Png);
                    imgToExport.Dispose();
                    imgToResize.Dispose();
                }
                {
                    Item = new DuneFolder.Item(Templates.Menu_Compilation.Icon);
                    Item.icon_scale_factor = Templates.Main.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Main.area.icon_sel_scale_factor;
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Compilations, dir);
                    Item.caption = "Compilations";
                    DuneMainMenu.AddItem(Item);
                }

                // Add Menu Genres to Main Menu
                {
                    string FileName = Init.FolderCacheExport + @"\" + Templates.Menu_Genres.Icon;
                    System.Drawing.Image imgToResize = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Genres.Icon));
                    Image imgToExport = Dessin.RetailleImage(imgToResize, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                    imgToExport.Save(Fichiers.CheminLocal(FileName), ImageFormat.Png);
                    imgToExport.Dispose();
                    imgToResize.Dispose();
                }
                {
                    Item = new DuneFolder.Item(Templates.Menu_Genres.Icon);
                    Item.icon_scale_factor = Templates.Main.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Main.area.icon_sel_scale_factor;
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Genres, dir);
                    Item.caption = "Genres";
                    DuneMainMenu.AddItem(Item);
                }
                // Put info's of Dune in configfile
                DuneMainMenu.Save(Init.FolderCacheExport);

                // The four sections run in this order, and each decides from its own dates whether
                // to rebuild. ExportArtists writes the artist pages that ExportGenres later links
                // to, and the artist pages link into AllAlbums.dir, which ExportAlbums and
                // ExportCompil fill. Any section may return early on cancel; Go then continues to
                // the copy phase, where Cancelled is checked again.
                ExportArtists(BaseDune, dir, Init.FolderCacheExport);
                ExportAlbums(BaseDune, dir, Init.FolderCacheExport);
                ExportCompil(BaseDune, dir, Init.FolderCacheExport);
                ExportGenres(BaseDune, dir, Init.FolderCacheExport);
            }

            // New process for Update, we will to verify all files for updating the new directories/files
            Rep = Configs.ReadNode("ExportFolder");
            // Rep.Value is the destination root of the copy phase. Each cache file keeps its path
            // relative to Init.FolderCacheExport when it is copied.
            DirectoryInfo ExportRep = new DirectoryInfo(Init.FolderCacheExport);

            // Lists every file in the cache tree, including files that were not rebuilt in this
            // run. The write-time test inside the loop filters them.
            FileInfo[] AllFile = ExportRep.GetFiles("*.*", SearchOption.AllDirectories);

            InfosWindowExport.label1.Text = "Update Dune with new files in Cache";
            InfosWindowExport.progressBar1.Value = 7;
            InfosWindowExport.labelProgressBar1.Text = "Update Dune with Cache...";
            UpDateWindowInfos();

            
            // The sub-bar counts every cache file, not only those that will be copied, because i
            // advances for each file visited.
            InfosWindowExport.progressBar2.Maximum = AllFile.Length;
            InfosWindowExport.progressBar2.Value = 1;
            InfosWindowExport.labelProgressBar2.Text = "";
            UpDateWindowInfos();
            // LastExport marks the last completed copy phase. Each section's LastExport… date is
            // stamped by that section when its rebuild completes.
            DateTime DateDeReference = GestionDate.LastUpdate("LastExport");
            DateTime DateDeReferenceArtist = GestionDate.LastUpdate("LastExportArtists");
            DateTime DateDeReferenceAlbum = GestionDate.LastUpdate("LastExportAlbums");
            DateTime DateDeReferenceCompil = GestionDate.LastUpdate("LastExportCompil");
            DateTime DateDeReferenceGenre = GestionDate.LastUpdate("LastExportGenres");
            // A section rebuilt after the last completed copy forces a copy even when no section
            // rebuilt in this run. For example, a LastExport of 10:00 and a LastExportAlbums of
            // 10:05 set the flag. This covers a previous run that was cancelled during copying.
            // The single | evaluates all four comparisons.
            if (DateDeReference < DateDeReferenceArtist | DateDeReference < DateDeReferenceAlbum | DateDeReference < DateDeReferenceCompil | DateDeReference < DateDeReferenceGenre)
            {
                MustExportToDune = true;
            }
            if (MustExportToDune)
            {
                if (!InfosWindowExport.Cancelled)
                {
                    // i counts every file visited and drives the progress bar. NbFilesModified
                    // counts only the files that CopyIfNew reports as copied.
                    int i = 0;
                    int NbFilesModified = 0;
                    foreach (FileInfo fi in AllFile)
                    {
                        DateTime fidt = File.GetLastWriteTime(fi.FullName);

                        // Only files written after LastExport are candidates. Older files were
                        // already handled by an earlier completed copy phase.
                        if (fidt > DateDeReference)
                        {
                            // The destination keeps the path below the cache root. With cache root
                            // C:\Cache and file C:\Cache\Albums.dir\A.dir\x.png, the destination
                            // is Rep.Value followed by \Albums.dir\A.dir\x.png. DestDir is that
                            // path without x.png, still ending in a backslash.
                            string DestFile = Rep.Value + fi.FullName.Substring(Init.FolderCacheExport.Length);
                            string DestDir = DestFile.Substring(0, DestFile.Length - fi.Name.Length);
                            Tools.CreateDirectories(DestDir);
                            if (Fichiers.CopyIfNew(fi.FullName, DestFile))
                            {
                                NbFilesModified += 1;
                                InfosWindowExport.labelProgressBar2.Text = NbFilesModified.ToString() + " new files updated";
                            }
                        }
                        // Cancelled?
                        if (InfosWindowExport.Cancelled)
                        {
                            InfosWindowExport.Hide();
                            InfosWindowExport.Dispose();
                            BaseDeDonnees.Sauve_DB_Music();
                            return;
                        }

                        // Update screen for information
                        i++;
                        InfosWindowExport.progressBar2.Value = i;
                        UpDateWindowInfos();
                    }
                }
            }
            else if (!InfosWindowExport.Cancelled)
            {
                // Reached when no section was rebuilt and no copy is pending, unless cancelled.
                MessageBox.Show("Congratulations, this export is very fast because\r\nNothing to update or export ;-)", "Congratulations", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

            // LastExport moves to now only after a copy phase that ran to its end. Without this, a
            // later run could skip files that were never copied. The single & evaluates both
            // operands.
            if (!InfosWindowExport.Cancelled & MustExportToDune)
            {
                GestionDate.ResetToNow("LastExport");
            }

            // The database is saved on each path that reaches here. This keeps changes made during
            // the export, such as the regenre flags cleared by the album and compilation passes
            // and the artist data corrected by ExportGenres.
            BaseDeDonnees.Sauve_DB_Music();
            InfosWindowExport.Hide();
            InfosWindowExport.Dispose();
        }

        // Create files and directories of export for Dune for Artists  (.\Artists.dir\*.*)
        public static void ExportArtists(string BaseDune, string RepExport, string RepCache)
        {


            // Create files if the last updates it too older than one of the directory.
            if (GestionDate.OlderThan("LastExportArtists", GestionDate.LastUpdate("LastModifArtists")))
            {
                // ExportArtists runs its body only when GestionDate.OlderThan reports
                // LastExportArtists as older than LastModifArtists. The three wallpaper times read
                // here serve as cut-offs: a cached image built from the matching template part is
                // deleted when it is older than its cut-off, and the code below then rebuilds it.
                // DateTimeLastWallPaperForMenu_Artist is read but none of the checks below compare
                // against it.
                DateTime DateTimeLastWallPaperForArtistInfo = GestionDate.LastUpdate("DateTimeLastWallPaperForArtistInfo");
                DateTime DateTimeLastWallPaperForMenu_Artist = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Artist");
                DateTime DateTimeLastWallPaperForMenu_Artist_Level2 = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Artist_Level2");

                Configs.LeNode ExportAllArtistInMainMenu = Configs.ReadNode("ExportAllArtistInMainMenu");
                Tools.CreateDirectories(RepCache);

                // Both the letter menus under Artists.dir and the per-artist pages under
                // AllArtists.dir are written by this method. AllAlbums.dir is created too, because
                // the album entries on artist pages link to folders inside it.
                string FolderCacheExport_AllArtists = RepCache + @"\AllArtists.dir";
                string FolderExport_AllArtists = RepExport + @"\AllArtists.dir";
                Tools.CreateDirectories(FolderCacheExport_AllArtists);

                string FolderCacheExport_AllAlbums = RepCache + @"\AllAlbums.dir";
                string FolderExport_AllAlbums = RepExport + @"\AllAlbums.dir";
                Tools.CreateDirectories(FolderCacheExport_AllAlbums);

                string FolderCacheExport_Artists = RepCache + @"\Artists.dir";
                string FolderExport_Artists = RepExport + @"\Artists.dir";
                Tools.CreateDirectories(FolderCacheExport_Artists);



                DuneFolder.Item Item;

                // Create  Artists
                InfosWindowExport.progressBar1.Value = 3;
                InfosWindowExport.labelProgressBar1.Text = "Create Artists";
                UpDateWindowInfos();

                // Cancelled?
                if (InfosWindowExport.Cancelled)
                {
                    // A cancel seen here hides and disposes the shared window and returns without
                    // stamping LastExportArtists, so the whole section runs again on the next
                    // export.
                    InfosWindowExport.Hide();
                    InfosWindowExport.Dispose();
                    return;
                }
                InfosWindowExport.progressBar2.Maximum = 1;
                InfosWindowExport.progressBar2.Value = 1;
                InfosWindowExport.labelProgressBar2.Text = "Artists Alpha";
                // The marquee style keeps the bar moving while the artist count query runs. Blocks
                // is restored right after.
                InfosWindowExport.progressBar1.Style = ProgressBarStyle.Marquee;
                UpDateWindowInfos();

                bool findalsoallbums = false;
                // This query only sizes progressBar2, and the array is dropped right after. The
                // letter loops query the artists again, this time with true as the second
                // argument.
                Info.Artist[] colTarget = BaseDeDonnees.FindAllArtists("Name <>''", findalsoallbums);

                InfosWindowExport.progressBar1.Style = ProgressBarStyle.Blocks;
                if (colTarget != null)
                {
                    InfosWindowExport.progressBar2.Maximum = colTarget.Length;
                }
                InfosWindowExport.progressBar2.Value = 0;
                colTarget = null;


                // Menu Artist masked.. 
                // We verify and delete if the wallpaper associated is too old
                Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Artists + @"\" + Templates.Menu_Artist.background, DateTimeLastWallPaperForArtistInfo);
                // The Artists.dir background is rebuilt from the template as a full-HD quality-60
                // JPEG whenever it is missing. That includes the case where the call above deleted
                // it for being older than DateTimeLastWallPaperForArtistInfo.
                if (!Fichiers.Exists2(FolderCacheExport_Artists + @"\" + Templates.Menu_Artist.background))
                {
                    System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Artist.background);
                    wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Artists + @"\" + Templates.Menu_Artist.background), jgpEncoder, myEncoderParameters);
                    wallpaper.Dispose();
                }

                // DuneAllArtists is always created, but it is configured, filled and saved only
                // when the All Artists option is "True". Its folder All.dir is created here under
                // the same condition.
                DuneFolder DuneAllArtists = new DuneFolder();
                if (ExportAllArtistInMainMenu.Value == "True")
                {

                    // WallPaper of this MENU
                    String AllFolder_name = FolderCacheExport_Artists + @"\All.dir";
                    Tools.CreateDirectories(AllFolder_name);
                    DuneAllArtists.UpDateWithTemplates(Templates.Menu_Artist_Level2.area);
                    DuneAllArtists._background_path = Templates.Menu_Artist_Level2.background;
                    DuneAllArtists._icon_path = Templates.Menu_Artist_Level2.Icon;
                }
              
                DuneFolder DuneArtistsWithAlpha = new DuneFolder();

                // The top Artists.dir menu. It receives one item per letter, 27 in all, at the end
                // of each letter pass, and is saved once after the loop.
                DuneArtistsWithAlpha.UpDateWithTemplates(Templates.Menu_Artist.area);
                DuneArtistsWithAlpha._background_path = Templates.Menu_Artist.background;      // name to set up
                DuneArtistsWithAlpha._icon_path = Templates.Menu_Artist.Icon;                   // name of icon we need the icon

                for (int iAlphaA = 0; iAlphaA < Alphabet.Length; iAlphaA++)
                {
                    // Alphabet[0] is a space, which ToUpper leaves unchanged, and it is renamed
                    // "0-9". The other letters become upper case, so the folders are named 0-9.dir
                    // and A.dir through Z.dir.
                    string ModeAlphaA = Alphabet[iAlphaA].ToUpper();
                    if (ModeAlphaA == " ")
                    {
                        ModeAlphaA = "0-9";
                    }
                    // 
                    // Create Letter Folder
                    //
                    Tools.CreateDirectories(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".dir");

                    // Each letter folder gets the Menu_Artist_Level2 background as a full-HD JPEG.
                    // It is rebuilt only when missing or older than the Level2 cut-off.
                    Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Artist_Level2.background, DateTimeLastWallPaperForMenu_Artist_Level2);
                    if (!Fichiers.Exists2(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Artist_Level2.background))
                    {
                        System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Artist_Level2.background);
                        wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Artist_Level2.background), jgpEncoder, myEncoderParameters);
                        wallpaper.Dispose();
                    }
                    // The All.dir background is checked on every letter pass. After the first pass
                    // it exists and is newer than the cut-off, so it is built at most once per
                    // run.
                    if (ExportAllArtistInMainMenu.Value == "True")
                    {
                        // WallPaper of this MENU
                        // Verify the date of the wallpaper 
                        Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Artists + @"\All.dir" + @"\" + Templates.Menu_Artist_Level2.background, DateTimeLastWallPaperForMenu_Artist_Level2);
                        if (!Fichiers.Exists2(FolderCacheExport_Artists + @"\All.dir" + @"\" + Templates.Menu_Artist_Level2.background))
                        {
                            System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Artist_Level2.background);
                            wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Artists + @"\All.dir" + @"\" + Templates.Menu_Artist_Level2.background), jgpEncoder, myEncoderParameters);
                            wallpaper.Dispose();
                        }
                    }

                    // One menu per letter, listing only those artists of the letter that have at
                    // least one file. It is saved after the artist loop even when it stays empty.
                    DuneFolder DuneAlphaMenu = new DuneFolder();

                    DuneAlphaMenu.UpDateWithTemplates(Templates.Menu_Artist_Level2.area);
                    DuneAlphaMenu._background_path = Templates.Menu_Artist_Level2.background;
                    DuneAlphaMenu._icon_path = Templates.Menu_Artist_Level2.Icon;


                    // 
                    // Make Array list of Alphabetically Artists
                    //
                    Info.Artist[] colAlphaA = null;
                    // Exactly one of the three filters applies. Z needs its own branch because the
                    // general case reads Alphabet[iAlphaA + 1], which would be past the end of the
                    // 27-entry array for the last letter.
                    if (ModeAlphaA == "0-9")
                    {
                        colAlphaA = BaseDeDonnees.FindAllArtists("Name < 'a'", true);
                    }
                    if (ModeAlphaA == "Z")
                    {
                        colAlphaA = BaseDeDonnees.FindAllArtists("Name >= 'z'", true);
                    }
                    if (ModeAlphaA != "0-9" & ModeAlphaA != "Z")
                    {
                        // With iAlphaA 1 the filter is Name >= 'a' AND Name < 'b', and with
                        // iAlphaA 25 it is Name >= 'y' AND Name < 'z'. The filter text is built
                        // only from Alphabet entries.
                        colAlphaA = BaseDeDonnees.FindAllArtists("Name >= '" + Alphabet[iAlphaA].ToLower() + "' AND Name < '" + Alphabet[iAlphaA + 1].ToLower() + "'", true);
                    }

                    if (colAlphaA != null)
                    {
                        // ForEach artists in this letter...
                        for (int iArtist = 0; iArtist < colAlphaA.Length; iArtist++)
                        {
                            // Update Progress bar...
                            if (InfosWindowExport.progressBar2.Maximum < (InfosWindowExport.progressBar2.Value + 1))
                            {
                                InfosWindowExport.progressBar2.Maximum = (InfosWindowExport.progressBar2.Value + 1);
                            }
                            InfosWindowExport.progressBar2.Value += 1;
                            InfosWindowExport.labelProgressBar2.Text = "Export : " + colAlphaA[iArtist].Name;
                            InfosWindowExport.pictureBoxInfo.Visible = true;
                            UpDateWindowInfos();

                            // Used to Export or not this Artists depend if available files are present...
                            bool ExportArtists = false;

                            // img holds the artist photo or the fallback icon for this artist. It
                            // is used for the letter icon, the picture box and the info wallpaper,
                            // and is disposed after the wallpaper step.
                            System.Drawing.Image img = null;

                            // Image Artist
                            string image = Init.FolderCacheArtist + @"\" + colAlphaA[iArtist].mbid + ".jpg";
                            // FinalFileName is the framed, tilted icon of this artist inside its
                            // letter folder, named after the artist mbid. The cached source photo
                            // lives under Init.FolderCacheArtist as mbid.jpg.
                            string FinalFileName = FolderCacheExport_Artists + @"\" + ModeAlphaA + ".dir" + @"\" + colAlphaA[iArtist].mbid + ".png";
                            
                            // Update image if newer, source or Template
                            Fichiers.DeleteFileIfOlderThan(FinalFileName, File.GetLastWriteTime(image));
                            Fichiers.DeleteFileIfOlderThan(FinalFileName, DateTimeLastWallPaperForMenu_Artist_Level2);

                            if (Fichiers.Exists2(image))
                            {
                                try
                                {
                                    // A cached photo that cannot be loaded is deleted, so the next
                                    // run downloads it again. This run then falls back to the
                                    // template icon.
                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(image));
                                }
                                catch
                                {
                                    img = null;
                                    File.Delete(image);
                                }
                            }
                            else
                            {
                                // Download image ?
                                img = Download.DownloadImage(colAlphaA[iArtist].image, colAlphaA[iArtist].Name);
                                if (img != null)
                                {
                                    try
                                    {
                                        img.Save(Fichiers.CheminLocal(image), jgpEncoder, myEncoderParameters);
                                    }
                                    catch
                                    {
                                        img.Dispose();
                                        img = null;
                                    }
                                }
                            }
                            if (img == null)
                            {
                                // The template's Artists icon is the fallback. From here on img is
                                // normally non-null, which the picture-box copy and the wallpaper
                                // composition below rely on.
                                img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Artist.Icon));
                            }
                            if (img != null)
                            {
                                // The framed, resized and tilted icon is made only when
                                // FinalFileName is missing. Its random tilt therefore stays fixed
                                // across runs until one of the deletes above removes the file.
                                if (!Fichiers.Exists2(FinalFileName))
                                {
                                    System.Drawing.Image ImageWithFramework = Dessin.AddFrameworkToImage(img, Templates.Menu_Artist_Level2.framework);
                                    System.Drawing.Image ImageResized = Dessin.RetailleImage(ImageWithFramework, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Artist_Level2.area));

                                    System.Random r = new Random();
                                    // Random.Next(-10, 10) excludes its upper bound, so the tilt
                                    // value is an integer from -10 to 9.
                                    int angle = r.Next(-10,10);
                                    Bitmap bimp = new Bitmap(ImageResized);
                                    Image imgRotate = Dessin.rotateImage(bimp, angle);
                                    
                                    imgRotate.Save(Fichiers.CheminLocal(FinalFileName), ImageFormat.Png);
                                    ImageWithFramework.Dispose();
                                    ImageResized.Dispose();
                                    bimp.Dispose();
                                    imgRotate.Dispose();
                                }
                            }

                            // Update the picturebox on the dialogbox with the icon of the Artist...
                            if (InfosWindowExport.pictureBoxInfo.BackgroundImage != null)
                            {
                                // The previous picture-box image is disposed before the new one is
                                // assigned. A fresh copy of img is needed because img itself is
                                // disposed once this artist is done.
                                InfosWindowExport.pictureBoxInfo.BackgroundImage.Dispose();
                                InfosWindowExport.pictureBoxInfo.BackgroundImage = null;
                            }
                            InfosWindowExport.pictureBoxInfo.BackgroundImage = new Bitmap(img);
                            UpDateWindowInfos();

                            // WallPaper of this artist...
                            // Create the Directory, the LastWrite time of one the wallpaper is newer or older than a file in Templates directory?
                            Tools.CreateDirectories(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid);

                            // remove the wallpaper
                            Fichiers.DeleteFileIfOlderThan(Init.FolderCacheWallPapperArtists + @"\" + colAlphaA[iArtist].mbid + ".jpg", DateTimeLastWallPaperForArtistInfo);

                            // A non-zero regenre deletes the cached info wallpaper once. The flag
                            // is then cleared, and the artist is written back and the database
                            // saved right away, so the next run keeps the rebuilt wallpaper. The
                            // single & evaluates Exists2 even when regenre is 0.
                            if ( (colAlphaA[iArtist].regenre != 0) & Fichiers.Exists2(Init.FolderCacheWallPapperArtists + @"\" + colAlphaA[iArtist].mbid + ".jpg"))
                            {
                                File.Delete(Init.FolderCacheWallPapperArtists + @"\" + colAlphaA[iArtist].mbid + ".jpg");
                                colAlphaA[iArtist].regenre = 0; // Regenre once
                                BaseDeDonnees.UpdateArtist(colAlphaA[iArtist]);
                                BaseDeDonnees.Sauve_DB_Music();
                            }

                            // A cached info wallpaper is reused as background.jpg of the artist
                            // page. Otherwise a new one is composed from a backdrop, the artist
                            // image, the name and the bio.
                            if (Fichiers.Exists2(Init.FolderCacheWallPapperArtists + @"\" + colAlphaA[iArtist].mbid + ".jpg"))
                            {
                                Fichiers.CopyIfNew(Init.FolderCacheWallPapperArtists + @"\" + colAlphaA[iArtist].mbid + ".jpg", FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\background.jpg");
                            }
                            else
                            {
                                string wallpaperath = "";
                                // The backdrop falls back to Dessin.DefaultWallpaper when the
                                // artist has no wallpaper list, when every load attempt returns
                                // null, or when the chosen path does not exist. The loop makes at
                                // most as many attempts as the list has entries, each time loading
                                // the entry that Tools.WallpaperSuivant picks.
                                if (colAlphaA[iArtist].wallpaper == null)
                                {
                                    wallpaperath = Dessin.DefaultWallpaper();
                                }
                                else
                                {
                                    for (int wallload = 0; wallload < colAlphaA[iArtist].wallpaper.Length; wallload++)
                                    {
                                        wallpaperath = htbackdrops.LoadWallPaper(Tools.WallpaperSuivant(colAlphaA[iArtist].wallpaper, colAlphaA[iArtist].Name), colAlphaA[iArtist].Name);
                                        if (wallpaperath != null)
                                        {
                                            break;
                                        }
                                    }
                                    if (wallpaperath == null)
                                    {
                                        wallpaperath = Dessin.DefaultWallpaper();
                                    }
                                }

                                if (!Fichiers.Exists2(wallpaperath))
                                {
                                    wallpaperath = Dessin.DefaultWallpaper();
                                }

                                // GenereBackground_Infos draws the ArtistInfo template over the
                                // backdrop together with img, so img must still be loaded at this
                                // point. The backdrop image is disposed right after composition.
                                System.Drawing.Image ImageFond = System.Drawing.Image.FromFile(Fichiers.CheminLocal(wallpaperath));
                                System.Drawing.Image WallpaperGenere = Dessin.GenereBackground_Infos(Templates.ArtistInfo, ImageFond, img, colAlphaA[iArtist].Name, colAlphaA[iArtist].bio);
                                ImageFond.Dispose();
                                ImageFond = null;

                                // The composed wallpaper goes to the shared artist wallpaper cache
                                // first and is then copied into the page folder as background.jpg.
                                // ExportGenres later finds the same cached file by mbid.
                                WallpaperGenere.Save(Fichiers.CheminLocal(Init.FolderCacheWallPapperArtists + @"\" + colAlphaA[iArtist].mbid + ".jpg"), jgpEncoder, myEncoderParameters);

                                Fichiers.CopyIfNew(Init.FolderCacheWallPapperArtists + @"\" + colAlphaA[iArtist].mbid + ".jpg", FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\background.jpg");
                                WallpaperGenere.Dispose();

                            }

                            if (img != null)
                            {
                                img.Dispose();
                                img = null;
                            }

                            // Menu level 2..
                            DuneFolder DuneAlbumsOfAnArtist = new DuneFolder();
                            // The artist page takes its layout from ArtistInfo.area_item and names
                            // its background relatively, so background.jpg is read from the page's
                            // own folder, AllArtists.dir\mbid.
                            DuneAlbumsOfAnArtist.UpDateWithTemplates(Templates.ArtistInfo.area_item);

                            DuneAlbumsOfAnArtist._background_path = "background.jpg";

                            // Albums
                            Info.Album[] ArrayArtistsAlbums = BaseDeDonnees.GetAlbumsUnArtist(colAlphaA[iArtist].Name, "");
                            if (ArrayArtistsAlbums != null)
                            {
                                for (int iAlbum = 0; iAlbum < ArrayArtistsAlbums.Length; iAlbum++)
                                {
                                    if (BaseDeDonneesExploitation.ExistFileForAlbum(ArrayArtistsAlbums[iAlbum]))
                                    {
                                        // Image Album
                                        image = Init.FolderCacheAlbum + @"\" + ArrayArtistsAlbums[iAlbum].mbid + ".jpg";

                                        // Image Album Decked
                                        FinalFileName = FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + ArrayArtistsAlbums[iAlbum].mbid + ".png";
                                        img = null;

                                        // Update image if newer, source or Template
                                        Fichiers.DeleteFileIfOlderThan(FinalFileName, File.GetLastWriteTime(image));
                                        Fichiers.DeleteFileIfOlderThan(FinalFileName, DateTimeLastWallPaperForArtistInfo);

                                        // The cached cover is decoded only when the page icon has
                                        // to be made. A missing cover is downloaded and cached
                                        // even when the page icon already exists.
                                        if (Fichiers.Exists2(image))
                                        {
                                            if (!Fichiers.Exists2(FinalFileName))
                                            {
                                                try
                                                {
                                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(image));
                                                }
                                                catch
                                                {
                                                    img = null;
                                                    File.Delete(image);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Download image ?
                                            img = Download.DownloadImage(ArrayArtistsAlbums[iAlbum].image, ArrayArtistsAlbums[iAlbum].Title);
                                            if (img != null)
                                            {
                                                try
                                                {
                                                    img.Save(Fichiers.CheminLocal(image), jgpEncoder, myEncoderParameters);
                                                }
                                                catch
                                                {
                                                    img.Dispose();
                                                    img = null;
                                                    File.Delete(image);
                                                }
                                            }
                                        }

                                        // Fallback for an album without a usable cover: the
                                        // Compilations icon for compilations, otherwise the Albums
                                        // icon. It is loaded only when the page icon is missing.
                                        if (!Fichiers.Exists2(FinalFileName) && img == null)
                                        {
                                                if (ArrayArtistsAlbums[iAlbum].Compilation)
                                                {
                                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Compilation.Icon));
                                                }
                                                else
                                                {
                                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Album.Icon));
                                                }
                                        }
                                        if (img != null)
                                        {
                                            if (!Fichiers.Exists2(FinalFileName))
                                            {
                                                // The loaded image is kept in imgLoaded so that it
                                                // can be disposed after RetailleImage returns the
                                                // resized copy that replaces img.
                                                System.Drawing.Image imgLoaded = img;
                                                img = Dessin.RetailleImage(img, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.ArtistInfo.area_item));
                                                imgLoaded.Dispose();
                                                img.Save(Fichiers.CheminLocal(FinalFileName), ImageFormat.Png);
                                            }

                                            if (img != null)
                                            {
                                                img.Dispose();
                                                img = null;
                                            }
                                        }
                                        
                                        //  # Item for Artist Album
                                        Item = new DuneFolder.Item(ArrayArtistsAlbums[iAlbum].mbid + ".png");
                                        Item.icon_scale_factor = Templates.ArtistInfo.area_item.icon_scale_factor;
                                        Item.icon_sel_scale_factor = Templates.ArtistInfo.area_item.icon_sel_scale_factor;
                                        // The link goes from the artist page's export folder to
                                        // the album page under AllAlbums.dir, written by
                                        // ExportAlbums or ExportCompil. The target is first passed
                                        // through Tools.PathToDunePath with BaseDune and then made
                                        // relative to AllArtists.dir\artist mbid.
                                        Item.media_url = Tools.RelativePathForDune(Tools.PathToDunePath(FolderExport_AllAlbums + @"\" + ArrayArtistsAlbums[iAlbum].mbid, BaseDune), FolderExport_AllArtists + "\\" + colAlphaA[iArtist].mbid);
                                        Item.caption = "- " + ArrayArtistsAlbums[iAlbum].Title + " -";
                                        DuneAlbumsOfAnArtist.AddItem(Item);
                                    }
                                }
                            }

                            // Songs
                            // ####
                            Info.Track[] ArrayArtistsSongs = BaseDeDonnees.GetTracksUnArtist(colAlphaA[iArtist].Name, "", null);
                            // Each file of each track of this artist becomes both a play item on
                            // the artist page and an entry in one artist playlist.
                            Playlist PlayListOfArtist = new Playlist();
                            if (ArrayArtistsSongs != null)
                            {
                                for (int iTrack = 0; iTrack < ArrayArtistsSongs.Length; iTrack++)
                                {
                                    // Files are found by the track's num. One track can map to
                                    // several files, and each file gets its own item and playlist
                                    // entry.
                                    Info.File[] ArrayArtistsSongFile = BaseDeDonnees.FindFiles("Num_Track = " + ArrayArtistsSongs[iTrack].num.ToString());
                                    if (ArrayArtistsSongFile != null)
                                    {
                                        for (int Song = 0; Song < ArrayArtistsSongFile.Length; Song++)
                                        {
                                            // Because the flag is set only here, an artist appears
                                            // in its letter menu and in All.dir only when at least
                                            // one file was found for one of its tracks. Its page
                                            // is written either way.
                                            ExportArtists = true;
                                            // Song.png is one shared icon per artist page. It is
                                            // checked for every song but made only when missing or
                                            // older than the Level2 cut-off.
                                            Fichiers.DeleteFileIfOlderThan(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "Song.png", DateTimeLastWallPaperForMenu_Artist_Level2);
                                            if (!Fichiers.Exists2(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "Song.png"))
                                            {
                                                System.Drawing.Image SongIcon = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "Song.png"));
                                                System.Drawing.Image ImageSong = Dessin.RetailleImage(SongIcon,
                                                                                                                        Dessin.CalculateSizeMaxIconForOneTemplate(Templates.ArtistInfo.area_item));
                                                ImageSong.Save(Fichiers.CheminLocal(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "Song.png"), ImageFormat.Png);
                                                SongIcon.Dispose();
                                                ImageSong.Dispose();
                                            }
                                            Item = new DuneFolder.Item("Song.png");
                                            Item.media_action = "play";
                                            Item.icon_scale_factor = Templates.ArtistInfo.area_item.icon_scale_factor;
                                            Item.icon_sel_scale_factor = Templates.ArtistInfo.area_item.icon_sel_scale_factor;
                                            Item.media_url = CalculateFullPath(ArrayArtistsSongFile[Song].FullPath);
                                            // Leading and trailing dashes and spaces are trimmed
                                            // from the caption, so "- Intro -" becomes "Intro".
                                            Item.caption = ArrayArtistsSongs[iTrack].Title.Trim(new char[] { '-', ' ' });
                                            DuneAlbumsOfAnArtist.AddItem(Item);
                                            // The playlist entry gets the same URL, the untrimmed
                                            // title, the duration, and a fourth value made of the
                                            // album name, a dash and the file's position padded to
                                            // three digits, such as X-007 for album X and position
                                            // 7.
                                            PlayListOfArtist.AddItem(new Playlist.Item(CalculateFullPath(ArrayArtistsSongFile[Song].FullPath), ArrayArtistsSongs[iTrack].Title, ArrayArtistsSongFile[Song].Duration, ArrayArtistsSongFile[Song].Album + "-" + ArrayArtistsSongFile[Song].Track_Position.ToString("000")));
                                        }
                                    }
                                }
                            }

                            if (PlayListOfArtist._NbItem > 0)
                            {
                                // Inside PlayList.dir the artist page gets All.pls and, with the
                                // playback option, copies of the artist backdrops and of its
                                // background.jpg.
                                Tools.CreateDirectories(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "PlayList.dir");

                                    // With the option on and a wallpaper list present, each
                                    // backdrop is loaded by htbackdrops.LoadWallPaper and stored
                                    // in PlayList.dir as a full-HD JPEG. An entry is redone only
                                    // when its copy is missing or older than the loaded file, and
                                    // an exception skips only that entry.
                                    if ((colAlphaA[iArtist].wallpaper != null) & MakeExportWallPaperForplayback)
                                    {
                                        InfosWindowExport.labelProgressBar2.Text = "Generate Wallpaper for " + colAlphaA[iArtist].Name;
                                        InfosWindowExport.labelProgressBar2.Refresh();
                                        Application.DoEvents();
                                        Application.DoEvents();
                                        for (int iii = 0; iii < colAlphaA[iArtist].wallpaper.Length; iii++)
                                        {
                                            string wallpaperDest = htbackdrops.LoadWallPaper(colAlphaA[iArtist].wallpaper[iii],colAlphaA[iArtist].Name);
                                            if (wallpaperDest != null)
                                            {
                                                try
                                                {
                                                    // The stored name is the part of the loaded path
                                                    // after its last backslash, so a loaded file ending
                                                    // in \abc.jpg becomes PlayList.dir\abc.jpg.
                                                    string NewImport = FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "PlayList.dir" + @"\" + wallpaperDest.Substring(wallpaperDest.LastIndexOf("\\") + 1);

                                                    Fichiers.DeleteFileIfOlderThan(NewImport, System.IO.File.GetLastWriteTime(wallpaperDest));

                                                    if (!Fichiers.Exists2(NewImport))
                                                    {
                                                        System.Drawing.Image imgHD;

                                                        imgHD = Dessin.ImageFileToFullHD(wallpaperDest);

                                                        imgHD.Save(Fichiers.CheminLocal(NewImport), jgpEncoder, myEncoderParameters);
                                                        imgHD.Dispose();
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    if (MakeExportWallPaperForplayback)
                                    {
                                        // background.jpg was placed in the artist folder by the
                                        // wallpaper step above, so it is available to copy here.
                                        Fichiers.CopyIfNew(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\background.jpg", FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "PlayList.dir" + @"\background.jpg");
                                    }

                                // All.pls is rewritten on every pass through this artist, so it
                                // always lists the files found in this run.
                                PlayListOfArtist.Save(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "PlayList.dir" + @"\All.pls");

                                Fichiers.DeleteFileIfOlderThan(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "PlayList.png", DateTimeLastWallPaperForMenu_Artist_Level2);
                                // PlayList.png is one per artist page, resized to
                                // ArtistInfo.area_item and rebuilt only when missing or older than
                                // the Level2 cut-off.
                                if (!Fichiers.Exists2(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "PlayList.png"))
                                {
                                    System.Drawing.Image ImagePlayList = Dessin.RetailleImage(System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "PlayList.png")),
                                                                                                Dessin.CalculateSizeMaxIconForOneTemplate(Templates.ArtistInfo.area_item));
                                    ImagePlayList.Save(Fichiers.CheminLocal(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid + @"\" + "PlayList.png"), ImageFormat.Png);
                                    ImagePlayList.Dispose();
                                }

                                Item = new DuneFolder.Item("PlayList.png");
                                Item.icon_scale_factor = Templates.AlbumInfo.area_item.icon_scale_factor;
                                Item.icon_sel_scale_factor = Templates.AlbumInfo.area_item.icon_sel_scale_factor;
                                Item.media_url = "PlayList.dir";
                                Item.media_action = "play";
                                // The caption adds one to _NbItem for the count it shows, followed
                                // by the artist name between dashes.
                                Item.caption = "-- " + (PlayListOfArtist._NbItem + 1).ToString() + " " + colAlphaA[iArtist].Name + "--";
                                DuneAlbumsOfAnArtist.AddItem(Item);
                            }
                            
                            // Save the Artist
                            DuneAlbumsOfAnArtist.Save(FolderCacheExport_AllArtists + @"\" + colAlphaA[iArtist].mbid);

                            // Item of Artist in Alpha Folder
                            Item = new DuneFolder.Item(colAlphaA[iArtist].mbid + ".png");
                            Item.icon_scale_factor = Templates.Menu_Artist_Level2.area.icon_scale_factor;
                            Item.icon_sel_scale_factor = Templates.Menu_Artist_Level2.area.icon_sel_scale_factor;
                            Item.media_url = Tools.RelativePathForDune(@"storage_name://" + (FolderExport_AllArtists + @"\" + colAlphaA[iArtist].mbid).Replace(BaseDune, "").Replace(@"\", "/"), FolderExport_Artists + @"\" + ModeAlphaA + ".dir");
                            Item.caption = colAlphaA[iArtist].Name.Trim(new char[] { '-', ' ' });
                            if (ExportArtists)
                            {
                                DuneAlphaMenu.AddItem(Item);
                                if (ExportAllArtistInMainMenu.Value == "True")
                                {
                                    // All.dir does not get its own copy of the icon. Its icon path
                                    // is the letter folder made relative to All.dir, plus
                                    // /mbid.png, so All.dir shows the icon stored in the letter
                                    // folder.
                                    Item = new DuneFolder.Item(Tools.RelativePathForDune(@"storage_name://" + (FolderExport_Artists + @"\" + ModeAlphaA + ".dir").Replace(BaseDune, "").Replace(@"\", "/"), FolderExport_Artists + @"\" + "All.dir") + "/" + colAlphaA[iArtist].mbid + ".png");
                                    Item.icon_scale_factor = Templates.Menu_Artist_Level2.area.icon_scale_factor;
                                    Item.icon_sel_scale_factor = Templates.Menu_Artist_Level2.area.icon_sel_scale_factor;
                                    Item.media_url = Tools.RelativePathForDune(@"storage_name://" + (FolderExport_AllArtists + @"\" + colAlphaA[iArtist].mbid).Replace(BaseDune, "").Replace(@"\", "/"), FolderExport_Artists + @"\" + "All.dir");
                                    Item.caption = colAlphaA[iArtist].Name.Trim(new char[] { '-', ' ' });
                                    DuneAllArtists.AddItem(Item);
                                }
                            }
                            // A cancel between artists returns after the current artist. This
                            // letter menu, Artists.dir and All.dir then stay unsaved, and
                            // LastExportArtists is not stamped.
                            if (InfosWindowExport.Cancelled)
                            {
                                InfosWindowExport.Hide();
                                InfosWindowExport.Dispose();
                                return;
                            }


                        }
                    }

                    // Save letter Menu
                    bool MustSaveAlpha = DuneAlphaMenu.Save(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".dir");
                    // The boolean from Save, together with the age test below, decides whether the
                    // letter thumbnail is rebuilt. The thumbnail is also rebuilt when it exists
                    // but is older than the Level2 cut-off.
                    string FinalFileNameTry = ModeAlphaA + ".png";
                    if (Fichiers.Exists2(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".png") && File.GetLastWriteTime(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".png") < DateTimeLastWallPaperForMenu_Artist_Level2)
                    {
                        MustSaveAlpha = true;
                    }
                    if (MustSaveAlpha)
                    {
                        InfosWindowExport.labelProgressBar2.Text = "Create Thumbnail for " + ModeAlphaA;
                        UpDateWindowInfos();
                        // CreateIconMulti composes a thumbnail from the letter folder using the
                        // Menu_Artist template and the artist photo cache. When it returns null,
                        // the letter item falls back to the template's Artists icon, which Go
                        // placed in Artists.dir.
                        System.Drawing.Image FinalImage = Dessin.CreateIconMulti(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".dir", Templates.Menu_Artist, Init.FolderCacheArtist);
                        if (FinalImage == null)
                        {
                            FinalFileNameTry = Templates.Menu_Artist.Icon;
                        }
                        else
                        {
                            // The thumbnail is sized to 1.2 times the largest icon size of the
                            // Menu_Artist area, cast to int; a size of 200 gives 240.
                            System.Drawing.Image ImageFinalResized = Dessin.RetailleImage(FinalImage, (int)(Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Artist.area) * 1.2) );
                            ImageFinalResized.Save(Fichiers.CheminLocal(FolderCacheExport_Artists + @"\" + ModeAlphaA + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                            ImageFinalResized.Dispose();
                            FinalImage.Dispose();
                        }
                    }

                    // Create Item for Artists letter for Main Menu
                    Item = new DuneFolder.Item(FinalFileNameTry);
                    // A letter menu left without items shows Empty.png, the stamped icon that Go
                    // made in Artists.dir, whatever FinalFileNameTry holds.
                    if (DuneAlphaMenu._NbItem == -1)
                    {
                        Item.icon_path = "Empty.png";
                    }

                    Item.icon_scale_factor = Templates.Menu_Artist.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Menu_Artist.area.icon_sel_scale_factor;
                    // The letter item links to its folder relative to Artists.dir and is captioned
                    // with the letter, or with 0-9 for the first entry.
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Artists + @"\" + ModeAlphaA + ".dir", FolderExport_Artists);
                    Item.caption = ModeAlphaA;
                    DuneArtistsWithAlpha.AddItem(Item);
                }
                // Artists.dir is saved once, after all 27 letters have added their items.
                DuneArtistsWithAlpha.Save(FolderCacheExport_Artists);

                if (ExportAllArtistInMainMenu.Value == "True")
                {
                    DuneAllArtists.Save(FolderCacheExport_Artists + @"\" + "All.dir");
                }

                // The date is stamped only after a complete pass, so a cancelled pass stays due on
                // the next run. MustExportToDune then asks Go to copy the result.
                GestionDate.ResetToNow("LastExportArtists");

                MustExportToDune = true;
            }
        }


        // Create files and directories of export for Dune for Albums
        public static void ExportAlbums(string BaseDune, string RepExport, string RepCache)
        {
            // Create files if the last updates it too older than one of the directory.
            if (GestionDate.OlderThan("LastExportAlbums", GestionDate.LastUpdate("LastModifAlbums")))
            {
                // ExportAlbums follows the same plan as ExportArtists for albums that are not
                // compilations, with one album page per mbid under AllAlbums.dir. It runs only
                // when LastExportAlbums is older than LastModifAlbums. Most cached album images
                // use DateTimeLastWallPaperForAlbumInfo as their cut-off, the Level2 time only
                // affects the letter thumbnails, and the Menu_Album time is read but not compared
                // below.
                DateTime DateTimeLastWallPaperForAlbumInfo = GestionDate.LastUpdate("DateTimeLastWallPaperForAlbumInfo");
                DateTime DateTimeLastWallPaperForMenu_Album = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Album");
                DateTime DateTimeLastWallPaperForMenu_Album_Level2 = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Album_Level2");

                // This creates the export folder itself, not a cache folder. All files of this
                // pass are still written under RepCache.
                Tools.CreateDirectories(RepExport);

                string FolderCacheExport_Albums = RepCache + @"\Albums.dir";
                string FolderExport_Albums = RepExport + @"\Albums.dir";
                Tools.CreateDirectories(FolderCacheExport_Albums);

                string FolderCacheExport_AllAlbums = RepCache + @"\AllAlbums.dir";
                string FolderExport_AllAlbums = RepExport + @"\AllAlbums.dir";
                Tools.CreateDirectories(FolderCacheExport_AllAlbums);

                DuneFolder.Item Item;

                // Create  Albums
                InfosWindowExport.progressBar1.Value = 4;
                InfosWindowExport.labelProgressBar1.Text = "Create Albums";
                UpDateWindowInfos();
                // Cancelled?
                if (InfosWindowExport.Cancelled)
                {
                    InfosWindowExport.Hide();
                    InfosWindowExport.Dispose();
                    return;
                }
                InfosWindowExport.progressBar2.Maximum = 1;
                InfosWindowExport.progressBar2.Value = 1;
                InfosWindowExport.labelProgressBar2.Text = "Albums Alpha";
                UpDateWindowInfos();

                // Counts titled albums that are not compilations, only to size progressBar2. The
                // array is dropped right after.
                Info.Album[] colTarget = BaseDeDonnees.FindAllAlbums("Title <> '' AND Compilation <> True");
                if (colTarget != null)
                {
                    InfosWindowExport.progressBar2.Maximum = colTarget.Length;
                }
                InfosWindowExport.progressBar2.Value = 0;
                colTarget = null;

                // WallPaper for the MENU
                DuneFolder DuneAlbumsMenu = new DuneFolder();
                DuneAlbumsMenu.UpDateWithTemplates(Templates.Menu_Album.area);
                DuneAlbumsMenu._background_path = Templates.Menu_Album.background;
                DuneAlbumsMenu._icon_path = Templates.Menu_Album.Icon;



                // The Albums.dir background is rebuilt as a full-HD JPEG when it is missing or
                // older than the AlbumInfo cut-off.
                Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Albums + @"\" + Templates.Menu_Album.background, DateTimeLastWallPaperForAlbumInfo);
                if (!Fichiers.Exists2(FolderCacheExport_Albums + @"\" + Templates.Menu_Album.background))
                {
                    System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Album.background);
                    wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Albums + @"\" + Templates.Menu_Album.background), jgpEncoder, myEncoderParameters);
                    wallpaper.Dispose();
                }


                for (int iAlphaA = 0; iAlphaA < Alphabet.Length; iAlphaA++)
                {
                    // Same letter naming as in ExportArtists: the space becomes 0-9 and the other
                    // entries become upper-case letters.
                    string ModeAlphaA = Alphabet[iAlphaA].ToUpper();
                    if (ModeAlphaA == " ")
                    {
                        ModeAlphaA = "0-9";
                    }
                    Tools.CreateDirectories(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".dir");

                    // Verify the date of the wallpaper 
                    Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Album_Level2.background, DateTimeLastWallPaperForAlbumInfo);
                    // Letter backgrounds here use the AlbumInfo cut-off, not the Level2 one that
                    // ExportArtists uses for its letters.
                    if (!Fichiers.Exists2(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Album_Level2.background))
                    {
                        System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Album_Level2.background);
                        wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Album_Level2.background), jgpEncoder, myEncoderParameters);
                        wallpaper.Dispose();
                    }

                    DuneFolder DuneAlphaMenu = new DuneFolder();
                    DuneAlphaMenu.UpDateWithTemplates(Templates.Menu_Album_Level2.area);
                    DuneAlphaMenu._background_path = Templates.Menu_Album_Level2.background;
                    DuneAlphaMenu._icon_path = Templates.Menu_Album_Level2.Icon;


                    // Make Array list of Alphabetically Albums
                    Info.Album[] colAlphaA = null;
                    // Same three-way split as for artists, with Compilation <> True added to every
                    // filter so that compilations are left to ExportCompil.
                    if (ModeAlphaA == "0-9")
                    {
                        colAlphaA = BaseDeDonnees.FindAllAlbums("Title < 'a' AND Compilation <> True");
                    }
                    if (ModeAlphaA == "Z")
                    {
                        colAlphaA = BaseDeDonnees.FindAllAlbums("Title >= 'z' AND Compilation <> True");
                    }
                    if (ModeAlphaA != "0-9" & ModeAlphaA != "Z")
                    {
                        // With iAlphaA 2 the filter is Title >= 'b' AND Title < 'c' AND
                        // Compilation <> True.
                        colAlphaA = BaseDeDonnees.FindAllAlbums("Title >= '" + Alphabet[iAlphaA].ToLower() + "' AND Title < '" + Alphabet[iAlphaA + 1].ToLower() + "' AND Compilation <> True");
                    }
                    if (colAlphaA != null)
                    {
                        string FinalFileName;

                        // ForEach Albums of this letter...
                        for (int iAlbum = 0; iAlbum < colAlphaA.Length; iAlbum++)
                        {
                            // Update Progress bar...
                            if (InfosWindowExport.progressBar2.Maximum < (InfosWindowExport.progressBar2.Value + 1))
                            {
                                InfosWindowExport.progressBar2.Maximum = (InfosWindowExport.progressBar2.Value + 1);
                            }
                            InfosWindowExport.progressBar2.Value += 1;
                            InfosWindowExport.labelProgressBar2.Text = "Export : " + colAlphaA[iAlbum].Title;
                            InfosWindowExport.pictureBoxInfo.Visible = true;
                            UpDateWindowInfos();


                            //
                            // Create a Image for the ablum
                            //
                            System.Drawing.Image img = null;

                               // Image Album
                            string image = Init.FolderCacheAlbum + @"\" + colAlphaA[iAlbum].mbid + ".jpg";
                            FinalFileName = FolderCacheExport_Albums + @"\" + ModeAlphaA + ".dir" + @"\" + colAlphaA[iAlbum].mbid + ".png";

                            // Update image if newer, source or Template
                            Fichiers.DeleteFileIfOlderThan(FinalFileName, image);
                            Fichiers.DeleteFileIfOlderThan(FinalFileName, DateTimeLastWallPaperForAlbumInfo);

                            // Cover loading follows the artist rules: an unreadable cached cover
                            // is deleted, a missing one is downloaded and cached, and a failed
                            // save discards the download.
                            if (Fichiers.Exists2(image))
                            {
                                try
                                {
                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(image));
                                }
                                catch
                                {
                                    img = null;
                                    File.Delete(image);
                                }
                            }
                            else
                            {
                                // Download image ?
                                img = Download.DownloadImage(colAlphaA[iAlbum].image, colAlphaA[iAlbum].Title);
                                if (img != null)
                                {
                                    try
                                    {
                                        img.Save(Fichiers.CheminLocal(image), jgpEncoder, myEncoderParameters);
                                    }
                                    catch
                                    {
                                        img.Dispose();
                                        img = null;
                                        File.Delete(image);
                                    }
                                }
                            }

                            // No jpeg... we take the default image...
                            if (img == null)
                            {
                                // The template's Albums icon is the fallback, so img is normally
                                // non-null for the icon and picture-box steps.
                                img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Album.Icon));
                            }
                            if (img != null)
                            {
                                // Letter icons are framed, sized to the Menu_Album_Level2 area and
                                // tilted by -10 to 9, and are made only when missing, so the tilt
                                // stays fixed until the file is deleted.
                                if (!Fichiers.Exists2(FinalFileName))
                                {
                                    System.Drawing.Image ImageWithFramework = Dessin.AddFrameworkToImage(img, Templates.Menu_Album_Level2.framework);
                                    System.Drawing.Image ImageResized = Dessin.RetailleImage(ImageWithFramework, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Album_Level2.area));

                                    System.Random r = new Random();
                                    int angle = r.Next(-10, 10);
                                    Bitmap bimp = new Bitmap(ImageResized);
                                    Image imgRotate = Dessin.rotateImage(bimp, angle);

                                    imgRotate.Save(Fichiers.CheminLocal(FinalFileName), ImageFormat.Png);

                                    ImageWithFramework.Dispose();
                                    ImageResized.Dispose();
                                    bimp.Dispose();
                                    imgRotate.Dispose();
                                }
                            }

                            // Update the picturebox on the dialogbox with the icon of the Album...
                            if (InfosWindowExport.pictureBoxInfo.BackgroundImage != null)
                            {
                                InfosWindowExport.pictureBoxInfo.BackgroundImage.Dispose();
                                InfosWindowExport.pictureBoxInfo.BackgroundImage = null;
                            }
                            InfosWindowExport.pictureBoxInfo.BackgroundImage = new Bitmap(img);
                            UpDateWindowInfos();

                            // Unlike in the artist pass, the cover is disposed here, before the
                            // wallpaper step. The wallpaper branch below loads or downloads it
                            // again when it needs it.
                            if (img != null)
                            {
                                img.Dispose();
                                img = null;
                            }

                            // WallPaper of this album...
                            // Create the Directory, the LastWrite time of one the wallpaper is newer or older than a file in Templates directory?
                            Tools.CreateDirectories(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid);

                            Fichiers.DeleteFileIfOlderThan(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iAlbum].mbid + ".jpg" , DateTimeLastWallPaperForAlbumInfo);

                            // A non-zero regenre deletes the cached album wallpaper once and
                            // clears the flag through UpdateAlbum. The database file itself is
                            // saved by Go at the end of the run.
                            if ((colAlphaA[iAlbum].regenre != 0) & Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iAlbum].mbid + ".jpg"))
                            {
                                File.Delete(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iAlbum].mbid + ".jpg");
                                colAlphaA[iAlbum].regenre = 0; // Regenre once
                                BaseDeDonnees.UpdateAlbum(colAlphaA[iAlbum]);
                            }

                            // The album wallpaper cache is keyed by mbid and shared with
                            // ExportCompil. A cached file is copied into AllAlbums.dir\mbid as
                            // background.jpg.
                            if (Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iAlbum].mbid + ".jpg"))
                            {
                                Fichiers.CopyIfNew(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iAlbum].mbid + ".jpg", FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\background.jpg");
                            }
                            else
                            {

                                string wallpaperath = "";

                                // The backdrop comes from the album's wallpaper list through
                                // Tools.WallpaperSuivant, with at most one attempt per entry.
                                // Dessin.DefaultWallpaper is used when there is no list or when
                                // every attempt returned null.
                                if (colAlphaA[iAlbum].wallpaper == null)
                                {
                                    wallpaperath = Dessin.DefaultWallpaper();
                                }
                                else 
                                { 
                                    for (int wallload = 0; wallload < colAlphaA[iAlbum].wallpaper.Length; wallload++)
                                    {
                                        wallpaperath = htbackdrops.LoadWallPaper(Tools.WallpaperSuivant(colAlphaA[iAlbum].wallpaper, colAlphaA[iAlbum].Title), colAlphaA[iAlbum].Title);
                                        if (wallpaperath != null)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (img != null)
                                {
                                    img.Dispose();
                                    img = null;
                                }

                                // The cover is loaded again for the composition because it was
                                // disposed after the picture-box update. A missing cover is
                                // downloaded and cached once more.
                                if (Fichiers.Exists2(image))
                                {
                                    try
                                    {
                                        img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(image));
                                    }
                                    catch
                                    {
                                        img = null;
                                        File.Delete(image);
                                    }
                                }
                                else
                                {
                                    // Download image ?
                                    img = Download.DownloadImage(colAlphaA[iAlbum].image, colAlphaA[iAlbum].Title);
                                    if (img != null)
                                    {
                                        try
                                        {
                                            img.Save(Fichiers.CheminLocal(image), jgpEncoder, myEncoderParameters);
                                        }
                                        catch
                                        {
                                            img.Dispose();
                                            img = null;
                                            File.Delete(image);
                                        }
                                    }
                                }
                                // no jpeg found? use a jpg by default
                                if (img == null)
                                {
                                    // Without a cover, the template's Albums icon is drawn on the
                                    // wallpaper instead.
                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Album.Icon));
                                }

                                if (wallpaperath == null)
                                {
                                    wallpaperath = Dessin.DefaultWallpaper();
                                }
                                                    
                                System.Drawing.Image ImageFond = System.Drawing.Image.FromFile(Fichiers.CheminLocal(wallpaperath));
                                // The AlbumInfo template draws the cover, the title and the album
                                // summary over the backdrop. The composition is then saved to the
                                // album wallpaper cache and copied into the album page.
                                System.Drawing.Image WallpaperGenere = Dessin.GenereBackground_Infos(Templates.AlbumInfo, ImageFond, img, colAlphaA[iAlbum].Title, colAlphaA[iAlbum].summary);
                                ImageFond.Dispose();
                                ImageFond = null;
                                WallpaperGenere.Save(Fichiers.CheminLocal(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iAlbum].mbid + ".jpg"), jgpEncoder, myEncoderParameters);

                                Fichiers.CopyIfNew(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iAlbum].mbid + ".jpg", FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\background.jpg");

                                WallpaperGenere.Dispose();
                                if (img != null)
                                {
                                    img.Dispose();
                                    img = null;
                                }
                            }

                            // Menu level 2..
                            DuneFolder DuneSongsOfAnAlbum = new DuneFolder();
                            DuneSongsOfAnAlbum.UpDateWithTemplates(Templates.AlbumInfo.area_item);
                            // As on artist pages, the background is the page's own background.jpg
                            // in AllAlbums.dir\mbid.
                            DuneSongsOfAnAlbum._background_path = "background.jpg";

                            // Set only when at least one file is found, so albums without files
                            // are left out of the letter menu while their page is still written.
                            bool ExportAlbums = false;

                            // Songs
                            // ####
                            Info.Track[] ArrayAlbumSongs = colAlphaA[iAlbum].Track;
                            // Songs come from the album's own Track array. Each track's files are
                            // then looked up by num, as on the artist page.
                            Playlist PlayListOfAlbum = new Playlist();
                            if (ArrayAlbumSongs != null)
                            {
                                for (int iTrack = 0; iTrack < ArrayAlbumSongs.Length; iTrack++)
                                {
                                    Info.File[] ArrayAlbumSongFile = BaseDeDonnees.FindFiles("Num_Track = " + ArrayAlbumSongs[iTrack].num.ToString());
                                    if (ArrayAlbumSongFile != null)
                                    {
                                        for (int Song = 0; Song < ArrayAlbumSongFile.Length; Song++)
                                        {
                                            ExportAlbums = true;
                                            // Song.png is shared by all songs of this album page
                                            // and is rebuilt only when missing or older than the
                                            // AlbumInfo cut-off.
                                            Fichiers.DeleteFileIfOlderThan(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "Song.png", DateTimeLastWallPaperForAlbumInfo);
                                            if (!Fichiers.Exists2(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "Song.png"))
                                            {
                                                System.Drawing.Image ImageSong = Dessin.RetailleImage(System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "Song.png")),
                                                                                                                        Dessin.CalculateSizeMaxIconForOneTemplate(Templates.AlbumInfo.area_item));
                                                ImageSong.Save(Fichiers.CheminLocal(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "Song.png"), ImageFormat.Png);
                                                ImageSong.Dispose();
                                            }

                                            Item = new DuneFolder.Item("Song.png");
                                            Item.media_action = "play";
                                            Item.icon_scale_factor = Templates.AlbumInfo.area_item.icon_scale_factor;
                                            Item.icon_sel_scale_factor = Templates.AlbumInfo.area_item.icon_sel_scale_factor;
                                            Item.media_url = CalculateFullPath(ArrayAlbumSongFile[Song].FullPath);
                                            string TrackNumber = "";
                                            // Track_Position 0 means no number is shown. Otherwise
                                            // the number is padded to two digits, so position 7
                                            // gives "07) Title".
                                            if (ArrayAlbumSongs[iTrack].Track_Position != 0)
                                            {
                                                TrackNumber = ArrayAlbumSongs[iTrack].Track_Position.ToString("00") + ") ";
                                            }
                                            Item.caption = TrackNumber + ArrayAlbumSongs[iTrack].Title.Trim(new char[] { '-', ' ' });
                                            DuneSongsOfAnAlbum.AddItem(Item);
                                            // The playlist entry has the same four values as on
                                            // artist pages, with a fourth value such as X-007.
                                            PlayListOfAlbum.AddItem(new Playlist.Item(CalculateFullPath(ArrayAlbumSongFile[Song].FullPath), ArrayAlbumSongs[iTrack].Title, ArrayAlbumSongFile[Song].Duration, ArrayAlbumSongFile[Song].Album + "-" + ArrayAlbumSongFile[Song].Track_Position.ToString("000")));
                                        }
                                    }
                                }
                            }

                            if (PlayListOfAlbum._NbItem > 0)
                            {
                                // The album playlist folder is named Playlist.dir, and the
                                // media_url of the playlist item further down uses that same name.
                                Tools.CreateDirectories(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "Playlist.dir");

                                    // Backdrop copies follow the artist rules: each one is loaded,
                                    // stored as a full-HD JPEG under its own file name, and redone
                                    // only when missing or older, while errors for one entry are
                                    // ignored.
                                    if ((colAlphaA[iAlbum].wallpaper != null) & MakeExportWallPaperForplayback)
                                    {
                                        InfosWindowExport.labelProgressBar2.Text = "Generate Wallpaper for " + colAlphaA[iAlbum].Title;
                                        InfosWindowExport.labelProgressBar2.Refresh();
                                        Application.DoEvents();
                                        Application.DoEvents();
                                        for (int iii = 0; iii < colAlphaA[iAlbum].wallpaper.Length; iii++)
                                        {
                                            Application.DoEvents();
                                            string wallpaperDest = htbackdrops.LoadWallPaper(colAlphaA[iAlbum].wallpaper[iii],colAlphaA[iAlbum].Title);
                                            if (wallpaperDest != null)
                                            {
                                                try
                                                {
                                                    // Copy wallpaper
                                                    string NewExport = FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "Playlist.dir" + @"\" + wallpaperDest.Substring(wallpaperDest.LastIndexOf("\\") + 1);

                                                    Fichiers.DeleteFileIfOlderThan(NewExport, System.IO.File.GetLastWriteTime(wallpaperDest));

                                                    if (!Fichiers.Exists2(NewExport))
                                                    {
                                                        System.Drawing.Image imgHD;

                                                        imgHD = Dessin.ImageFileToFullHD(wallpaperDest);

                                                        imgHD.Save(Fichiers.CheminLocal(NewExport), jgpEncoder, myEncoderParameters);
                                                        imgHD.Dispose();
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    if (MakeExportWallPaperForplayback)
                                    {
                                        Fichiers.CopyIfNew(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "background.jpg", FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "Playlist.dir" + @"\" + "background.jpg");
                                    }

                                // All.pls is rewritten on each pass through this album, so it
                                // reflects the files found in this run.
                                PlayListOfAlbum.Save(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "Playlist.dir" + @"\" + "All.pls");

                                Fichiers.DeleteFileIfOlderThan(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "PlayList.png", DateTimeLastWallPaperForAlbumInfo);
                                if (!Fichiers.Exists2(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "PlayList.png"))
                                {
                                    System.Drawing.Image ImagePlayList = Dessin.RetailleImage(System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "PlayList.png")),
                                                                                                Dessin.CalculateSizeMaxIconForOneTemplate(Templates.AlbumInfo.area_item));
                                    ImagePlayList.Save(Fichiers.CheminLocal(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid + @"\" + "PlayList.png"), ImageFormat.Png);
                                    ImagePlayList.Dispose();
                                }

                                Item = new DuneFolder.Item("PlayList.png");
                                Item.icon_scale_factor = Templates.ArtistInfo.area_item.icon_scale_factor;
                                Item.icon_sel_scale_factor = Templates.ArtistInfo.area_item.icon_sel_scale_factor;
                                Item.media_url = "Playlist.dir";
                                Item.media_action = "play";
                                // The caption shows _NbItem + 1, the word Songs and the album
                                // title between dashes.
                                Item.caption = "-- " + (PlayListOfAlbum._NbItem + 1).ToString() + " Songs " + colAlphaA[iAlbum].Title + " --";
                                DuneSongsOfAnAlbum.AddItem(Item);
                            }
                            
                            // Save the Album
                            DuneSongsOfAnAlbum.Save(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid);

                            // Item of Album in Alpha Folder
                            Item = new DuneFolder.Item(colAlphaA[iAlbum].mbid + ".png");
                            Item.icon_scale_factor = Templates.Menu_Album_Level2.area.icon_scale_factor;
                            Item.icon_sel_scale_factor = Templates.Menu_Album_Level2.area.icon_sel_scale_factor;
                            // The album letter item links to the page through
                            // Tools.PathToDunePath, with the letter folder's export path as the
                            // second argument.
                            Item.media_url = Tools.PathToDunePath(FolderExport_AllAlbums + @"\" + colAlphaA[iAlbum].mbid, FolderExport_Albums + @"\" + ModeAlphaA + ".dir");
                            Item.caption = colAlphaA[iAlbum].Title.Trim(new char[] { '-', ' ' });
                            if (ExportAlbums)
                            {
                                DuneAlphaMenu.AddItem(Item);
                            }
                            if (InfosWindowExport.Cancelled)
                            {
                                InfosWindowExport.Hide();
                                InfosWindowExport.Dispose();
                                return;
                            }

                        }
                    }
                    // Save letter Menu
                    bool MustSaveAlpha = DuneAlphaMenu.Save(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".dir");
                    string FinalFileNameTry = ModeAlphaA + ".png";
                    // A letter thumbnail older than the Menu_Album_Level2 cut-off is rebuilt even
                    // when Save did not ask for it.
                    if (Fichiers.Exists2(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".png") && File.GetLastWriteTime(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".png") < DateTimeLastWallPaperForMenu_Album_Level2)
                    {
                        MustSaveAlpha = true;
                    }
                    if (MustSaveAlpha)
                    {
                            InfosWindowExport.labelProgressBar2.Text = "Create Thumbnail for " + ModeAlphaA;
                            UpDateWindowInfos();
                        // The thumbnail is composed from the letter folder with the Menu_Album
                        // template and the album cover cache. A null result falls back to the
                        // template's Albums icon, which Go placed in Albums.dir.
                        System.Drawing.Image FinalImage = Dessin.CreateIconMulti(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".dir", Templates.Menu_Album, Init.FolderCacheAlbum);
                        if (FinalImage == null)
                        {
                            FinalFileNameTry = Templates.Menu_Album.Icon;
                        }
                        else
                        {
                            // The size is 1.2 times the Menu_Album area's largest icon size, cast
                            // to int.
                            System.Drawing.Image ImageFinalResized = Dessin.RetailleImage(FinalImage, (int)(Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Album.area) * 1.2));
                            ImageFinalResized.Save(Fichiers.CheminLocal(FolderCacheExport_Albums + @"\" + ModeAlphaA + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                            ImageFinalResized.Dispose();
                            FinalImage.Dispose();
                        }
                    }

                    // Create Item for Albums letter for Main Menu
                    Item = new DuneFolder.Item(FinalFileNameTry);
                    // An album letter without items shows the Albums.dir Empty.png that Go made.
                    if (DuneAlphaMenu._NbItem == -1)
                    {
                        Item.icon_path = "Empty.png";
                    }

                    Item.icon_scale_factor = Templates.Menu_Album.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Menu_Album.area.icon_sel_scale_factor;
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Albums + @"\" + ModeAlphaA + ".dir", FolderExport_Albums); 
                    Item.caption = ModeAlphaA;
                    DuneAlbumsMenu.AddItem(Item);
                }
                DuneAlbumsMenu.Save(FolderCacheExport_Albums);

                // The date is stamped only after all 27 letters completed, so a cancelled pass is
                // redone on the next run.
                GestionDate.ResetToNow("LastExportAlbums");

                MustExportToDune = true;
            }
        }

        // Create files and directories of export for Dune for Compilation
        public static void ExportCompil(string BaseDune, string RepExport, string RepCache)
        {
            // Create files if the last updates it too older than one of the directory.
            if (GestionDate.OlderThan("LastExportCompil", GestionDate.LastUpdate("LastModifCompil")))
            {
                // ExportCompil repeats ExportAlbums for albums whose Compilation flag is set,
                // under Compilations.dir, with the CompilationInfo and Menu_Compilation templates.
                // Its album pages share AllAlbums.dir and the album wallpaper cache with
                // ExportAlbums, keyed by mbid. It runs only when LastExportCompil is older than
                // LastModifCompil.
                Tools.CreateDirectories(RepExport);

                string FolderCacheExport_Compilations = RepCache + @"\Compilations.dir";
                string FolderExport_Compilations = RepExport + @"\Compilations.dir";
                Tools.CreateDirectories(FolderCacheExport_Compilations);

                string FolderCacheExport_AllAlbums = RepCache + @"\AllAlbums.dir";
                string FolderExport_AllAlbums = RepExport + @"\AllAlbums.dir";
                Tools.CreateDirectories(FolderCacheExport_AllAlbums);

                DuneFolder.Item Item;

                // Create  Compilations
                DateTime DateTimeLastWallPaperForCompilationInfo = GestionDate.LastUpdate("DateTimeLastWallPaperForCompilationInfo");
                // The CompilationInfo cut-off invalidates the backgrounds, icons and cached
                // wallpapers of this pass, and the Level2 cut-off invalidates the letter
                // thumbnails. The Menu_Compilation time is read but not compared below.
                DateTime DateTimeLastWallPaperForMenu_Compilation = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Compilation");
                DateTime DateTimeLastWallPaperForMenu_Compilation_Level2 = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Compilation_Level2");


                InfosWindowExport.progressBar1.Value = 5;
                InfosWindowExport.labelProgressBar1.Text = "Create Compilations";
                UpDateWindowInfos();
                // Cancelled?
                if (InfosWindowExport.Cancelled)
                {
                    InfosWindowExport.Hide();
                    InfosWindowExport.Dispose();
                    return;
                }
                InfosWindowExport.progressBar2.Maximum = 1;
                InfosWindowExport.progressBar2.Value = 1;
                InfosWindowExport.labelProgressBar2.Text = "Albums Alpha";
                UpDateWindowInfos();

                // Counts titled compilations, only to size progressBar2.
                Info.Album[] colTarget = BaseDeDonnees.FindAllAlbums("Title <> '' AND Compilation <> False");
                if (colTarget != null)
                {
                    InfosWindowExport.progressBar2.Maximum = colTarget.Length;
                }
                InfosWindowExport.progressBar2.Value = 0;
                colTarget = null;

                DuneFolder DuneCompilMenu = new DuneFolder();
                DuneCompilMenu.UpDateWithTemplates(Templates.Menu_Compilation.area);
                DuneCompilMenu._background_path = Templates.Menu_Compilation.background;
                DuneCompilMenu._icon_path = Templates.Menu_Compilation.Icon;

                // We verify and delete if the wallpaper associated is too old
                Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Compilations + @"\" + Templates.Menu_Compilation.background, DateTimeLastWallPaperForCompilationInfo);
                // The Compilations.dir background is rebuilt as a full-HD JPEG when it is missing
                // or older than the CompilationInfo cut-off.
                if (!Fichiers.Exists2(FolderCacheExport_Compilations + @"\" + Templates.Menu_Compilation.background))
                {
                    System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Compilation.background);
                    wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Compilations + @"\" + Templates.Menu_Compilation.background), jgpEncoder, myEncoderParameters);
                    wallpaper.Dispose();
                }

                
                for (int iAlphaA = 0; iAlphaA < Alphabet.Length; iAlphaA++)
                {
                    string ModeAlphaA = Alphabet[iAlphaA].ToUpper();
                    if (ModeAlphaA == " ")
                    {
                        ModeAlphaA = "0-9";
                    }
                    Tools.CreateDirectories(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".dir");

                    // Verify the date of the wallpaper 
                    Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Compilation_Level2.background, DateTimeLastWallPaperForCompilationInfo);
                    if (!Fichiers.Exists2(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Compilation_Level2.background))
                    {
                        System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Compilation_Level2.background);
                        wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".dir" + @"\" + Templates.Menu_Compilation_Level2.background), jgpEncoder, myEncoderParameters);
                        wallpaper.Dispose();
                    }

                    DuneFolder DuneAlphaMenu = new DuneFolder();
                    DuneAlphaMenu.UpDateWithTemplates(Templates.Menu_Compilation_Level2.area);
                    DuneAlphaMenu._background_path = Templates.Menu_Compilation_Level2.background;
                    DuneAlphaMenu._icon_path = Templates.Menu_Compilation_Level2.Icon;

                    // Make Array list of Albums Compilation Alphabetically Compilations Albums
                    Info.Album[] colAlphaA = null;
                    if (ModeAlphaA == "0-9")
                    {
                        // Same three-way split as for albums, with Compilation <> False in every
                        // filter so that only compilations are selected.
                        colAlphaA = BaseDeDonnees.FindAllAlbums("Title < 'a' AND Compilation <> False");
                    }
                    if (ModeAlphaA == "Z")
                    {
                        colAlphaA = BaseDeDonnees.FindAllAlbums("Title >= 'z' AND Compilation <> False");
                    }
                    if (ModeAlphaA != "0-9" & ModeAlphaA != "Z")
                    {
                        // With iAlphaA 3 the filter is Title >= 'c' AND Title < 'd' AND
                        // Compilation <> False.
                        colAlphaA = BaseDeDonnees.FindAllAlbums("Title >= '" + Alphabet[iAlphaA].ToLower() + "' AND Title < '" + Alphabet[iAlphaA + 1].ToLower() + "' AND Compilation <> False");
                    }
                    if (colAlphaA != null)
                    {
                        string FinalFileName;

                        // ForEach Compilations of this letter...
                        for (int iComp = 0; iComp < colAlphaA.Length; iComp++)
                        {
                            // Update Progress bar...
                            if (InfosWindowExport.progressBar2.Maximum < (InfosWindowExport.progressBar2.Value + 1))
                            {
                                // Maximum stays one step ahead of Value when the letter queries
                                // return more compilations than the first count.
                                InfosWindowExport.progressBar2.Maximum = (InfosWindowExport.progressBar2.Value + 1);
                            }
                            InfosWindowExport.progressBar2.Value += 1;
                            InfosWindowExport.labelProgressBar2.Text = "Export : " + colAlphaA[iComp].Title;
                            InfosWindowExport.pictureBoxInfo.Visible = true;
                            UpDateWindowInfos();

                            // Create a Image for the ablum
                            System.Drawing.Image img = null;


                            // Image Album
                            string image = Init.FolderCacheAlbum + @"\" + colAlphaA[iComp].mbid + ".jpg";
                            FinalFileName = FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".dir" + @"\" + colAlphaA[iComp].mbid + ".png";

                            // Update image if newer, source or Template
                            Fichiers.DeleteFileIfOlderThan(FinalFileName, File.GetLastWriteTime(image));
                            Fichiers.DeleteFileIfOlderThan(FinalFileName, DateTimeLastWallPaperForCompilationInfo);

                            if (Fichiers.Exists2(image))
                            {
                                try
                                {
                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(image));
                                }
                                catch
                                {
                                    img = null;
                                    File.Delete(image);
                                }
                            }
                            else
                            {
                                // Download image ?
                                img = Download.DownloadImage(colAlphaA[iComp].image, colAlphaA[iComp].Title);
                                if (img != null)
                                {
                                    try
                                    {
                                        img.Save(Fichiers.CheminLocal(image), jgpEncoder, myEncoderParameters);
                                    }
                                    catch
                                    {
                                        img.Dispose();
                                        img = null;
                                        File.Delete(image);
                                    }
                                }
                            }


                            // No jpeg... we take the default image...
                            if (img == null)
                            {
                                // The template's Compilations icon is the fallback for a missing
                                // or unreadable cover.
                                img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Compilation.Icon));
                            }
                            if (img != null)
                            {
                                if (!Fichiers.Exists2(FinalFileName))
                                {
                                    System.Drawing.Image ImageWithFramework = Dessin.AddFrameworkToImage(img, Templates.Menu_Compilation_Level2.framework);
                                    System.Drawing.Image ImageResized = Dessin.RetailleImage(ImageWithFramework, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Compilation_Level2.area));
                                    System.Random r = new Random();
                                    int angle = r.Next(-10, 10);
                                    Bitmap bimp = new Bitmap(ImageResized);
                                    Image imgRotate = Dessin.rotateImage(bimp, angle);
                                    imgRotate.Save(Fichiers.CheminLocal(FinalFileName), ImageFormat.Png);
                                    ImageWithFramework.Dispose();
                                    ImageResized.Dispose();
                                    bimp.Dispose();
                                    imgRotate.Dispose();
                                }
                            }

                            // Update the picturebox on the dialogbox with the icon of the Album...
                            if (InfosWindowExport.pictureBoxInfo.BackgroundImage != null)
                            {
                                InfosWindowExport.pictureBoxInfo.BackgroundImage.Dispose();
                                InfosWindowExport.pictureBoxInfo.BackgroundImage = null;
                            }
                            InfosWindowExport.pictureBoxInfo.BackgroundImage = new Bitmap(img);
                            UpDateWindowInfos();

                            // The cover is disposed before the wallpaper step, which loads or
                            // downloads it again when it builds a new wallpaper.
                            if (img != null)
                            {
                                img.Dispose();
                                img = null;
                            }

                            // WallPaper of this compilation...
                            // Create the Directory, the LastWrite time of one the wallpaper is newer or older than a file in Templates directory?
                            Tools.CreateDirectories(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid);

                            Fichiers.DeleteFileIfOlderThan(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iComp].mbid + ".jpg", DateTimeLastWallPaperForCompilationInfo);
                            
                            // A non-zero regenre deletes the cached wallpaper once and clears the
                            // flag through UpdateAlbum. Go saves the database at the end of the
                            // run.
                            if ((colAlphaA[iComp].regenre != 0) & Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iComp].mbid + ".jpg"))
                            {
                                File.Delete(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iComp].mbid + ".jpg");
                                colAlphaA[iComp].regenre = 0; // Regenre once
                                BaseDeDonnees.UpdateAlbum(colAlphaA[iComp]);
                            }

                            if (Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iComp].mbid + ".jpg"))
                            {
                                Fichiers.CopyIfNew(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iComp].mbid + ".jpg", FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\background.jpg");
                            }
                            else
                            {
                                // The backdrop comes from the compilation's wallpaper list through
                                // Tools.WallpaperSuivant. A missing list gives the default, and
                                // after the loop a path that does not exist, including a null one,
                                // is also replaced by Dessin.DefaultWallpaper.
                                string wallpaperath = "";
                                //
                                // Make the background ( with the wallpaper ) of the compilation
                                if (colAlphaA[iComp].wallpaper == null)
                                {
                                    wallpaperath = Dessin.DefaultWallpaper();
                                }
                                else
                                {
                                    for (int wallload = 0; wallload < colAlphaA[iComp].wallpaper.Length; wallload++)
                                    {
                                        wallpaperath = htbackdrops.LoadWallPaper(Tools.WallpaperSuivant(colAlphaA[iComp].wallpaper, colAlphaA[iComp].Title), colAlphaA[iComp].Title);
                                        if (wallpaperath != null)
                                        {
                                            break;
                                        }
                                    }
                                    if (!Fichiers.Exists2(wallpaperath))
                                    {
                                        wallpaperath = Dessin.DefaultWallpaper();
                                    }
                                }

                                // img was already disposed above; resetting it to null makes the
                                // load and download branches below start from an empty value.
                                img = null;
                                if (Fichiers.Exists2(image))
                                {
                                    try
                                    {
                                        img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(image));
                                    }
                                    catch
                                    {
                                        img = null;
                                        File.Delete(image);
                                    }
                                }
                                else
                                {
                                    // Download image ?
                                    img = Download.DownloadImage(colAlphaA[iComp].image, colAlphaA[iComp].Title);
                                    if (img != null)
                                    {
                                        try
                                        {
                                            img.Save(Fichiers.CheminLocal(image), jgpEncoder, myEncoderParameters);
                                        }
                                        catch
                                        {
                                            img.Dispose();
                                            img = null;
                                            File.Delete(image);
                                        }
                                    }
                                }
                                // no jpeg found? use a jpg by default
                                if (img == null)
                                {
                                    img = System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Compilation.Icon));
                                }
                                System.Drawing.Image ImageFond = System.Drawing.Image.FromFile(Fichiers.CheminLocal(wallpaperath));
                                // The CompilationInfo template draws the cover, title and summary
                                // over the backdrop. The result goes to the album wallpaper cache
                                // and is copied into the page folder.
                                System.Drawing.Image WallpaperGenere = Dessin.GenereBackground_Infos(Templates.CompilationInfo, ImageFond, img, colAlphaA[iComp].Title, colAlphaA[iComp].summary);
                                ImageFond.Dispose();
                                ImageFond = null;
                                WallpaperGenere.Save(Fichiers.CheminLocal(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iComp].mbid + ".jpg"), jgpEncoder, myEncoderParameters);

                                Fichiers.CopyIfNew(Init.FolderCacheWallPapperAlbums + @"\" + colAlphaA[iComp].mbid + ".jpg", FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\background.jpg");

                                WallpaperGenere.Dispose();
                                if (img != null)
                                {
                                    img.Dispose();
                                    img = null;
                                }
                            }

                            // Menu level 2 for wallpaper of this Album..
                            DuneFolder DuneSongsOfACompilation = new DuneFolder();
                            DuneSongsOfACompilation.UpDateWithTemplates(Templates.CompilationInfo.area_item);
                            DuneSongsOfACompilation._background_path = "background.jpg";

                            // Albums
                            bool ExportAlbums = false;

                            // Songs
                            // ####
                            Info.Track[] ArrayAlbumSongs = colAlphaA[iComp].Track;
                            // Songs come from the compilation's Track array, each mapped to its
                            // files by num, as for albums.
                            Playlist PlayListOfCompilation = new Playlist();
                            if (ArrayAlbumSongs != null)
                            {
                                for (int iTrack = 0; iTrack < ArrayAlbumSongs.Length; iTrack++)
                                {
                                    Info.File[] ArrayAlbumSongFile = BaseDeDonnees.FindFiles("Num_Track = " + ArrayAlbumSongs[iTrack].num.ToString());
                                    if (ArrayAlbumSongFile != null)
                                    {
                                        for (int Song = 0; Song < ArrayAlbumSongFile.Length; Song++)
                                        {
                                            ExportAlbums = true;
                                            Fichiers.DeleteFileIfOlderThan(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "Song.png", DateTimeLastWallPaperForCompilationInfo);
                                            if (!Fichiers.Exists2(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "Song.png"))
                                            {
                                                System.Drawing.Image ImageSong = Dessin.RetailleImage(System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "Song.png")),
                                                                                                                        Dessin.CalculateSizeMaxIconForOneTemplate(Templates.CompilationInfo.area_item));
                                                ImageSong.Save(Fichiers.CheminLocal(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "Song.png"), ImageFormat.Png);
                                                ImageSong.Dispose();
                                            }

                                            Item = new DuneFolder.Item("Song.png");
                                            Item.media_action = "play";
                                            Item.icon_scale_factor = Templates.CompilationInfo.area_item.icon_scale_factor;
                                            Item.icon_sel_scale_factor = Templates.CompilationInfo.area_item.icon_sel_scale_factor;
                                            Item.media_url = CalculateFullPath(ArrayAlbumSongFile[Song].FullPath);
                                            string TrackNumber = "";
                                            if (ArrayAlbumSongs[iTrack].Track_Position != 0)
                                            {
                                                // Position 12 gives "12) Title", while position 0
                                                // shows no number.
                                                TrackNumber = ArrayAlbumSongs[iTrack].Track_Position.ToString("00") + ") ";
                                            }
                                            Item.caption = TrackNumber + ArrayAlbumSongs[iTrack].Title.Trim(new char[] { '-', ' ' });
                                            DuneSongsOfACompilation.AddItem(Item);
                                            PlayListOfCompilation.AddItem(new Playlist.Item(CalculateFullPath(ArrayAlbumSongFile[Song].FullPath), ArrayAlbumSongs[iTrack].Title, ArrayAlbumSongFile[Song].Duration, ArrayAlbumSongFile[Song].Album + "-" + ArrayAlbumSongFile[Song].Track_Position.ToString("000")));
                                        }
                                    }
                                }
                            }

                            if (PlayListOfCompilation._NbItem > 0)
                            {
                                // The compilation playlist folder is named Playlist.dir, like the
                                // album one, and the playlist item links to it by that name.
                                Tools.CreateDirectories(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "Playlist.dir");

                                    if ((colAlphaA[iComp].wallpaper != null) & MakeExportWallPaperForplayback)
                                    {
                                        InfosWindowExport.labelProgressBar2.Text = "Generate Wallpaper for " + colAlphaA[iComp].Title;
                                        InfosWindowExport.labelProgressBar2.Refresh();
                                        Application.DoEvents();
                                        Application.DoEvents();
                                        for (int iii = 0; iii < colAlphaA[iComp].wallpaper.Length; iii++)
                                        {
                                            string wallpaperDest = htbackdrops.LoadWallPaper(colAlphaA[iComp].wallpaper[iii],colAlphaA[iComp].Title);
                                            if (wallpaperDest != null)
                                            {
                                                try
                                                {
                                                    // Copy wallpaper
                                                    string NewExport = FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "Playlist.dir" + @"\" + wallpaperDest.Substring(wallpaperDest.LastIndexOf("\\") + 1);

                                                    Fichiers.DeleteFileIfOlderThan(NewExport, System.IO.File.GetLastWriteTime(wallpaperDest));

                                                    if (!Fichiers.Exists2(NewExport))
                                                    {
                                                        System.Drawing.Image imgHD;

                                                        imgHD = Dessin.ImageFileToFullHD(wallpaperDest);

                                                        imgHD.Save(Fichiers.CheminLocal(NewExport), jgpEncoder, myEncoderParameters);
                                                        imgHD.Dispose();
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                    if (MakeExportWallPaperForplayback)
                                    {
                                        Fichiers.CopyIfNew(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "background.jpg", FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "Playlist.dir" + @"\" + "background.jpg");
                                    }

                                // All.pls is rewritten on each pass through this compilation.
                                PlayListOfCompilation.Save(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "Playlist.dir" + @"\" + "All.pls");

                                Fichiers.DeleteFileIfOlderThan(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "PlayList.png", DateTimeLastWallPaperForCompilationInfo);
                                if (!Fichiers.Exists2(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "PlayList.png"))
                                {
                                    System.Drawing.Image ImagePlayList = Dessin.RetailleImage(System.Drawing.Image.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\" + "PlayList.png")),
                                                                                                Dessin.CalculateSizeMaxIconForOneTemplate(Templates.CompilationInfo.area_item));
                                    ImagePlayList.Save(Fichiers.CheminLocal(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid + @"\" + "PlayList.png"), ImageFormat.Png);
                                    ImagePlayList.Dispose();
                                }

                                Item = new DuneFolder.Item("PlayList.png");
                                Item.icon_scale_factor = Templates.CompilationInfo.area_item.icon_scale_factor;
                                Item.icon_sel_scale_factor = Templates.CompilationInfo.area_item.icon_sel_scale_factor;
                                Item.media_url = "Playlist.dir";
                                Item.media_action = "play";
                                // The caption shows _NbItem + 1, the compilation title and the
                                // word Songs between dashes.
                                Item.caption = "-- " + (PlayListOfCompilation._NbItem + 1).ToString() + " " + colAlphaA[iComp].Title + " Songs --";
                                DuneSongsOfACompilation.AddItem(Item);
                            }
                            
                            // Save the Compilation
                            DuneSongsOfACompilation.Save(FolderCacheExport_AllAlbums + @"\" + colAlphaA[iComp].mbid);

                            // Item of Compilation in Alpha Folder
                            Item = new DuneFolder.Item(colAlphaA[iComp].mbid + ".png");
                            Item.icon_scale_factor = Templates.Menu_Compilation_Level2.area.icon_scale_factor;
                            Item.icon_sel_scale_factor = Templates.Menu_Compilation_Level2.area.icon_sel_scale_factor;
                            // The compilation letter item links to the page through
                            // Tools.PathToDunePath, with RepExport as the second argument.
                            Item.media_url = Tools.PathToDunePath(FolderExport_AllAlbums + @"\" + colAlphaA[iComp].mbid, RepExport); 
                            Item.caption = colAlphaA[iComp].Title.Trim(new char[] { '-', ' ' });
                            // Compilations whose tracks have no file stay out of the letter menu,
                            // but their page under AllAlbums.dir is still saved.
                            if (ExportAlbums)
                            {
                                DuneAlphaMenu.AddItem(Item);
                            }
                            if (InfosWindowExport.Cancelled)
                            {
                                InfosWindowExport.Hide();
                                InfosWindowExport.Dispose();
                                return;
                            }

                        }
                    }
                    // Save letter Menu
                    bool MustSaveAlpha = DuneAlphaMenu.Save(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".dir");

                    // A letter thumbnail older than the Menu_Compilation_Level2 cut-off is rebuilt
                    // even when Save did not ask for it.
                    if (Fichiers.Exists2(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".png") && File.GetLastWriteTime(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".png") < DateTimeLastWallPaperForMenu_Compilation_Level2)
                    {
                        MustSaveAlpha = true;
                    }

                    string FinalFileNameTry = ModeAlphaA + ".png";
                    if (MustSaveAlpha)
                    {
                        InfosWindowExport.labelProgressBar2.Text = "Create Thumbnail for " + ModeAlphaA;
                        UpDateWindowInfos();
                        // Composed from the letter folder with the Menu_Compilation template and
                        // the album cover cache. A null result falls back to the template's
                        // Compilations icon in Compilations.dir.
                        System.Drawing.Image FinalImage = Dessin.CreateIconMulti(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".dir", Templates.Menu_Compilation, Init.FolderCacheAlbum);
                        if (FinalImage == null)
                        {
                            FinalFileNameTry = Templates.Menu_Compilation.Icon;
                        }
                        else
                        {
                            System.Drawing.Image ImageFinalResized = Dessin.RetailleImage(FinalImage, (int)(Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Compilation.area) * 1.2));
                            ImageFinalResized.Save(Fichiers.CheminLocal(FolderCacheExport_Compilations + @"\" + ModeAlphaA + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                            ImageFinalResized.Dispose();
                            FinalImage.Dispose();
                        }
                    }

                    // Create Item for Compilations letter for Main Menu
                    Item = new DuneFolder.Item(FinalFileNameTry);
                    // A compilation letter without items shows the Compilations.dir Empty.png that
                    // Go made.
                    if (DuneAlphaMenu._NbItem == -1)
                    {
                        Item.icon_path = "Empty.png";
                    }
                    Item.icon_scale_factor = Templates.Menu_Compilation.area.icon_scale_factor;
                    Item.icon_sel_scale_factor = Templates.Menu_Compilation.area.icon_sel_scale_factor;
                    Item.media_url = Tools.RelativePathForDune(FolderExport_Compilations + @"\" + ModeAlphaA + ".dir", FolderExport_Compilations);

                    Item.caption = ModeAlphaA;
                    DuneCompilMenu.AddItem(Item); 
                }
                DuneCompilMenu.Save(FolderCacheExport_Compilations);

                // The date is stamped only after all letters completed, so a cancelled pass is
                // redone on the next run.
                GestionDate.ResetToNow("LastExportCompil");

                MustExportToDune = true;
            }
        }

        // Create files and directories of export for Dune for Genres
        public static void ExportGenres(string BaseDune, string RepExport, string RepCache)
        {
            // Create files if the last updates it too older than one of the directory.
            if (GestionDate.OlderThan("LastExportGenres", GestionDate.LastUpdate("LastModifGenres")))
            {
                // ExportGenres builds one folder per genre under Genres.dir. Each folder holds a
                // playlist of all the genre's files, then one item per distinct artist that has a
                // cached info wallpaper, linking to that artist's page under AllArtists.dir. It
                // runs only when LastExportGenres is older than LastModifGenres, and it uses the
                // artist pages and wallpapers that ExportArtists writes.
                Tools.CreateDirectories(RepExport);

                string FolderCacheExport_AllArtists = RepCache + @"\AllArtists.dir";
                string FolderExport_AllArtists = RepExport + @"\AllArtists.dir";
                // Only AllArtists.dir is created here. The Genres.dir cache folder is the one Go
                // created, and the per-genre folders are created inside the genre loop.
                Tools.CreateDirectories(FolderCacheExport_AllArtists);

                string FolderCacheExport_Genres = RepCache + @"\Genres.dir";
                string FolderExport_Genres = RepExport + @"\Genres.dir";

                // Create  Genres
                DateTime DateTimeLastWallPaperForMenu_Genres = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Genres");
                // The Menu_Genres cut-off invalidates Genres.dir's background and each genre
                // folder's background.jpg. The Level2 cut-off invalidates the artist icons and
                // wallpaper copies inside each genre folder.
                DateTime DateTimeLastWallPaperForMenu_Genres_Level2 = GestionDate.LastUpdate("DateTimeLastWallPaperForMenu_Genres_Level2");

                InfosWindowExport.progressBar1.Value = 6;
                InfosWindowExport.labelProgressBar1.Text = "Create Genres";
                UpDateWindowInfos();
                // Cancelled?
                if (InfosWindowExport.Cancelled)
                {
                    InfosWindowExport.Hide();
                    InfosWindowExport.Dispose();
                    return;
                }

                // WallPaper for MENU GENRE
                DuneFolder DuneGenreMenu = new DuneFolder();
                DuneGenreMenu.UpDateWithTemplates(Templates.Menu_Genres.area);
                DuneGenreMenu._background_path = Templates.Menu_Genres.background;
                DuneGenreMenu._icon_path = Templates.Menu_Genres.Icon;

                // We verify and delete if the wallpaper associated is too old
                Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Genres + @"\" + Templates.Menu_Genres.background, DateTimeLastWallPaperForMenu_Genres);
                if (!Fichiers.Exists2(FolderCacheExport_Genres + @"\" + Templates.Menu_Genres.background))
                {
                    System.Drawing.Image wallpaper = Dessin.ImageFileToFullHD(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Genres.background);
                    wallpaper.Save(Fichiers.CheminLocal(FolderCacheExport_Genres + @"\" + Templates.Menu_Genres.background), jgpEncoder, myEncoderParameters);
                    wallpaper.Dispose();
                }

                //
                // GENRES.DIR
                DuneFolder.Item Item = default(DuneFolder.Item);
                

                // Create Menu of all Characters of Genres...
                Info.Genres[] colGenres = BaseDeDonnees.FindAllGenres();

                InfosWindowExport.progressBar2.Value = 1;
                // progressBar2 gets one more step than there are genres. Value is set to i + 1, so
                // it reaches colGenres.Length at the last genre.
                InfosWindowExport.progressBar2.Maximum = colGenres.Length+1 ;
                // The picture box is hidden because no per-item image is shown while genres are
                // exported.
                InfosWindowExport.pictureBoxInfo.Visible = false;
                for (int i = 0; i < colGenres.Length; i++)
                {
                    InfosWindowExport.progressBar2.Value = i+1;
                    InfosWindowExport.labelProgressBar2.Text = "Export " + colGenres[i].Genre;
                    UpDateWindowInfos();

                    // Genre names pass through Tools.ValideFileName before .dir is appended. The
                    // clean-up at the end uses the same call to recognise the folders of current
                    // genres.
                    string FolderCacheExport_Genres1 = FolderCacheExport_Genres + @"\" + Tools.ValideFileName(colGenres[i].Genre) + ".dir";
                    string FolderExport_Genres1 = FolderExport_Genres + @"\" + Tools.ValideFileName(colGenres[i].Genre) + ".dir";

                    // Songs
                    // ####
                    Info.File[] ArrayAlbumsSongs = BaseDeDonnees.FindFilesOfGenre(colGenres[i].Genre);
                    // A genre for which FindFilesOfGenre returns null gets no folder work and no
                    // item in the Genres menu in this run.
                    if (ArrayAlbumsSongs != null)
                    {
                        DuneFolder DuneGenrePerGenreLevel2 = new DuneFolder();
                        DuneGenrePerGenreLevel2.UpDateWithTemplates(Templates.Menu_Genres_Level2.area);

                        Tools.CreateDirectories(FolderCacheExport_Genres + @"\" + Tools.ValideFileName(colGenres[i].Genre) + ".dir");
                        // The background is copied from the template's Menu_Genres_Level2 image
                        // unchanged, after being deleted if it is older than the Menu_Genres
                        // cut-off.
                        Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Genres1 + @"\" + "background.jpg", DateTimeLastWallPaperForMenu_Genres);    
                        Fichiers.CopyIfNew(Templates.TemplateEnCours.Path + @"\" + Templates.Menu_Genres_Level2.background, FolderCacheExport_Genres1 + @"\" + "background.jpg");

                        DuneGenrePerGenreLevel2._background_path = "background.jpg";
                        DuneGenrePerGenreLevel2._icon_path = "Dummy";
                        // Collects one entry per artist per track, duplicates included. The list
                        // is sorted and reduced after the file loop.
                        Info.Artist[] BigArtistList = new Info.Artist[0];

                        Playlist PlayListForAGenre = new Playlist();
                        for (int iFile = 0; iFile < ArrayAlbumsSongs.Length; iFile++)
                        {
                            // Create Playlist for this Genre
                            PlayListForAGenre.AddItem(new Playlist.Item(CalculateFullPath(ArrayAlbumsSongs[iFile].FullPath), ArrayAlbumsSongs[iFile].Track, ArrayAlbumsSongs[iFile].Duration, ArrayAlbumsSongs[iFile].Album + "-" + ArrayAlbumsSongs[iFile].Track_Position.ToString("000")));

                            // Find the Album of the track... for the Album and update informations of Artists...
                            Info.Track InfosTrack = BaseDeDonnees.FindAlbum_OneTrack("num = " + ArrayAlbumsSongs[iFile].Num_Track.ToString(), false);
                            if (InfosTrack.artist != null)
                            {
                                // Artists are collected only for tracks with an existing file,
                                // according to BaseDeDonneesExploitation.ExistFileForTrack.
                                if (BaseDeDonneesExploitation.ExistFileForTrack(InfosTrack))
                                {

                                    for (int iArtistInThisSongs = 0; iArtistInThisSongs < InfosTrack.artist.Length; iArtistInThisSongs++)
                                    {
                                        // Found the good artists
                                        bool MustUpdate = false;
                                        // Find.ArtistByName resolves the name stored on the track
                                        // to a database artist. When that artist has an mbid, the
                                        // track's copy of mbid and name is brought in line and the
                                        // artist wallpaper is copied into the genre's
                                        // Playlist.dir.
                                        Info.Artist artist = Find.ArtistByName(InfosTrack.artist[iArtistInThisSongs].Name, ref MustUpdate);

                                        if (artist.mbid != null)
                                        {
                                            // Each of the two checks may write the track. After
                                            // the first one runs, the name already matches, so the
                                            // second writes only when the mbid matched but the
                                            // name differed.
                                            if (InfosTrack.artist[iArtistInThisSongs].mbid != artist.mbid)
                                            {
                                                InfosTrack.artist[iArtistInThisSongs].mbid = artist.mbid;
                                                InfosTrack.artist[iArtistInThisSongs].Name = artist.Name;
                                                BaseDeDonnees.UpdateAlbum_OneTrack(InfosTrack);
                                            }
                                            if (InfosTrack.artist[iArtistInThisSongs].Name != artist.Name)
                                            {
                                                InfosTrack.artist[iArtistInThisSongs].Name = artist.Name;
                                                BaseDeDonnees.UpdateAlbum_OneTrack(InfosTrack);
                                            }

                                            // temp, save the wallpaper of the artist to the Playlist
                                            Tools.CreateDirectories(FolderCacheExport_Genres1 + @"\" + "Playlist.dir");
                                            Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Genres1 + @"\" + "Playlist.dir" + @"\" + artist.mbid + ".jpg", DateTimeLastWallPaperForMenu_Genres_Level2);
                                            if (!Fichiers.Exists2(FolderCacheExport_Genres1 + @"\" + "Playlist.dir" + @"\" + artist.mbid + ".jpg"))
                                            {
                                                // Copied only when the genre folder lacks it.
                                                // Setting the write time to now puts the copy after
                                                // LastExport, so Go's copy phase picks it up.
                                                if (Fichiers.Exists2(Init.FolderCacheWallPapperArtists + @"\" + artist.mbid + ".jpg"))
                                                {
                                                    System.IO.File.Copy(Init.FolderCacheWallPapperArtists + @"\" + artist.mbid + ".jpg", FolderCacheExport_Genres1 + @"\" + "Playlist.dir" + @"\" + artist.mbid + ".jpg");
                                                    System.IO.File.SetLastWriteTime(FolderCacheExport_Genres1 + @"\" + "Playlist.dir" + @"\" + artist.mbid + ".jpg", System.DateTime.Now);
                                                }
                                            }
                                        }

                                        // The track's entry is appended after any correction, so
                                        // the list holds the corrected name and mbid. Artists
                                        // without an mbid are collected too.
                                        Array.Resize<Info.Artist>(ref BigArtistList, BigArtistList.Length + 1);
                                        BigArtistList[BigArtistList.Length - 1] = InfosTrack.artist[iArtistInThisSongs];
                                    }
                                    BigArtistList.Union(InfosTrack.artist);
                                }
                            }
                        }

                       
                            // Get all artists to one
                            if (PlayListForAGenre._NbItem > -1)
                            {
                                // The genre playlist is written when _NbItem is above -1.
                                // PlayList.png is copied from the template without resizing,
                                // unlike on the artist and album pages.
                                Tools.CreateDirectories(FolderCacheExport_Genres1 + @"\" + "Playlist.dir");
                                PlayListForAGenre.Save(FolderCacheExport_Genres1 + @"\" + "Playlist.dir" + @"\" + "All.pls");

                                Application.DoEvents();

                                Fichiers.CopyIfNew(Templates.TemplateEnCours.Path + @"\" + "PlayList.png", FolderCacheExport_Genres1 + @"\" + "PlayList.png");
                                Item = new DuneFolder.Item("PlayList.png");
                                Item.icon_scale_factor = Templates.Menu_Genres_Level2.area.icon_scale_factor;
                                Item.icon_sel_scale_factor = Templates.Menu_Genres_Level2.area.icon_sel_scale_factor;
                                Item.media_url = "Playlist.dir";
                                // The caption shows _NbItem + 1, the word Songs and the genre
                                // name, for example "-- 12 Songs Jazz --" when _NbItem is 11.
                                Item.caption = "-- " + (PlayListForAGenre._NbItem + 1).ToString() + " Songs " + colGenres[i].Genre + " --";
                                Item.media_action = "play";
                                DuneGenrePerGenreLevel2.AddItem(Item);


                            }

                            string OldArtist = "";

                            // The collected list is sorted by name into a new list. An entry is
                            // kept only when its name differs from the last kept name and its
                            // cached info wallpaper exists. For example, names A, B, A where only
                            // the second A has a wallpaper sort to A, A, B: the first A is
                            // skipped, the second is kept, and B is kept if it has one.
                            Info.Artist[] TempBigArtistList = BigArtistList;
                            BigArtistList = new Info.Artist[0];


                            IEnumerable<Info.Artist> BigArtistList2 =
                            from artist in TempBigArtistList
                            orderby artist.Name
                            select artist;

                            foreach (var item in BigArtistList2)
                            {
                                if ((item.Name != OldArtist) & Fichiers.Exists2(Init.FolderCacheWallPapperArtists + @"\" + item.mbid + ".jpg"))
                                {
                                    Array.Resize<Info.Artist>(ref BigArtistList, BigArtistList.Length + 1);
                                    BigArtistList[BigArtistList.Length - 1] = item;
                                    OldArtist = item.Name;
                                }
                            }

                            // An empty result becomes null so that the item loop below is skipped.
                            if (BigArtistList.Length == 0)
                            {
                                BigArtistList = null;
                            }

                            // Create one Item for a one Artist
                            if (BigArtistList != null)
                            {
                                for (int iArtist = 0; iArtist < BigArtistList.Length; iArtist++)
                                {
                                    try
                                    {
                                        // Artists with an empty mbid are skipped. Each remaining
                                        // artist gets an icon made from its cached info wallpaper,
                                        // framed and sized with CalculateIconForOneTemplate for
                                        // the Menu_Genres_Level2 area. The icon is rebuilt only
                                        // when missing or older than the Level2 cut-off, and an
                                        // exception skips only that artist.
                                        if (BigArtistList[iArtist].mbid != "")
                                        {
                                            Fichiers.DeleteFileIfOlderThan(FolderCacheExport_Genres1 + @"\" + BigArtistList[iArtist].mbid + ".png", DateTimeLastWallPaperForMenu_Genres_Level2);
                                            if (Fichiers.Exists2(Init.FolderCacheWallPapperArtists + @"\" + BigArtistList[iArtist].mbid + ".jpg") && !Fichiers.Exists2( FolderCacheExport_Genres1 + @"\" + BigArtistList[iArtist].mbid + ".png"))
                                            {
                                                System.Drawing.Image ImageFond = new Bitmap(Fichiers.CheminLocal(Init.FolderCacheWallPapperArtists + @"\" + BigArtistList[iArtist].mbid + ".jpg"));
                                                System.Drawing.Image ImageWithFramework = Dessin.AddFrameworkToImage(ImageFond, Templates.Menu_Genres_Level2.framework);
                                                System.Drawing.Image ImageWithFrameworkResized = Dessin.RetailleImage(ImageWithFramework, Dessin.CalculateIconForOneTemplate(Templates.Menu_Genres_Level2.area));
                                                ImageWithFrameworkResized.Save(Fichiers.CheminLocal(FolderCacheExport_Genres1 + @"\" + BigArtistList[iArtist].mbid + ".png"), ImageFormat.Png);
                                                ImageWithFramework.Dispose();
                                                System.Windows.Forms.Application.DoEvents();
                                                ImageWithFrameworkResized.Dispose();
                                                System.Windows.Forms.Application.DoEvents();
                                                ImageFond.Dispose();
                                                System.Windows.Forms.Application.DoEvents();
                                                System.Windows.Forms.Application.DoEvents();
                                            }
                                            System.Windows.Forms.Application.DoEvents();
                                            System.Windows.Forms.Application.DoEvents();
                                            Item = new DuneFolder.Item(BigArtistList[iArtist].mbid + ".png");
                                            Item.icon_scale_factor = Templates.Menu_Genres_Level2.area.icon_scale_factor;
                                            Item.icon_sel_scale_factor = Templates.Menu_Genres_Level2.area.icon_sel_scale_factor;
                                            // The item links to the artist page under
                                            // AllArtists.dir, passed through Tools.PathToDunePath
                                            // with BaseDune and made relative to the genre's
                                            // export folder.
                                            Item.media_url = Tools.RelativePathForDune(Tools.PathToDunePath(FolderExport_AllArtists + @"\" + BigArtistList[iArtist].mbid, BaseDune),FolderExport_Genres1);
                                            Item.caption = BigArtistList[iArtist].Name;
                                            DuneGenrePerGenreLevel2.AddItem(Item);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            System.Windows.Forms.Application.DoEvents();
                            System.Windows.Forms.Application.DoEvents();
                            // The genre folder is saved with the playlist item first, followed by
                            // the artists in name order.
                            DuneGenrePerGenreLevel2.Save(FolderCacheExport_Genres1);

                            string FichierPng = "MyDuneMusic.png";
                            // Icon of the current Genre...
                            // Genres.dir/Country.png

                            FichierPng = "MyDuneMusic.png";
                            System.Drawing.Image MyDuneMusicIcon;
                            // MyDuneMusic.png in Genres.dir is rewritten for every genre that has
                            // files. It comes from IconsGenres\default.png of the template when
                            // that file exists, otherwise from the program resource, and genres
                            // without their own icon point to it.
                            if (System.IO.File.Exists(Templates.TemplateEnCours.Path + @"\IconsGenres\" + "default.png"))
                            {
                                MyDuneMusicIcon = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\IconsGenres\" + "default.png"));
                            }
                            else
                            {
                                MyDuneMusicIcon = new Bitmap(MyDuneMusic.Properties.Resources.MyDuneHDMusic);
                            }

                            System.Drawing.Image GreatMyDuneMusicIcon = Dessin.RetailleImage(MyDuneMusicIcon, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Genres.area));
                            GreatMyDuneMusicIcon.Save(Fichiers.CheminLocal(FolderCacheExport_Genres + @"\" + FichierPng), ImageFormat.Png);

                            MyDuneMusicIcon.Dispose();
                            GreatMyDuneMusicIcon.Dispose();

                            // A genre-specific icon is named after the lower-case, validated genre
                            // name, such as IconsGenres\rock.png. It is resized into Genres.dir
                            // once and reused while it exists, with no date check.
                            if (Fichiers.Exists2(Templates.TemplateEnCours.Path + @"\IconsGenres\" + Tools.ValideFileName(colGenres[i].Genre.ToLower()) + ".png"))
                            {
                                FichierPng = Tools.ValideFileName(colGenres[i].Genre.ToLower()) + ".png";

                                if (!Fichiers.Exists2(FolderCacheExport_Genres + @"\" + FichierPng))
                                {
                                    System.Drawing.Image MyIconMyDuneMusic = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + @"\IconsGenres\" + Tools.ValideFileName(colGenres[i].Genre.ToLower()) + ".png"));
                                    System.Drawing.Image MyIconResized = Dessin.RetailleImage(MyIconMyDuneMusic, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Menu_Genres.area));
                                    MyIconResized.Save(Fichiers.CheminLocal(FolderCacheExport_Genres + @"\" + FichierPng), ImageFormat.Png);

                                    MyIconMyDuneMusic.Dispose();
                                    MyIconResized.Dispose();
                                }
                            }
                            else
                            {
                                FichierPng = "MyDuneMusic.png";
                            }


                            // Item
                            Item = new DuneFolder.Item(FichierPng);
                            Item.icon_scale_factor = Templates.Menu_Genres.area.icon_scale_factor;
                            Item.icon_sel_scale_factor = Templates.Menu_Genres.area.icon_sel_scale_factor;
                            Item.media_url = Tools.RelativePathForDune( FolderExport_Genres + @"\" + Tools.ValideFileName(colGenres[i].Genre) + ".dir", FolderExport_Genres);

                            // The caption counts the genre's files, for example "Rock (42)" for 42
                            // files.
                            Item.caption = colGenres[i].Genre + " (" + ArrayAlbumsSongs.Length.ToString() + ")";
                            DuneGenreMenu.AddItem(Item);
                        }    


                    // The cancel check runs after every genre, including genres without files.
                    // Returning here leaves the Genres menu unsaved and LastExportGenres
                    // unstamped.
                    if (InfosWindowExport.Cancelled)
                    {
                        InfosWindowExport.Hide();
                        InfosWindowExport.Dispose();
                        return;
                    }
                }
                // Genres.dir is saved once, after every genre has added its item.
                DuneGenreMenu.Save(FolderCacheExport_Genres);

                //
                // Clean the Dune with unused GENRES
                //
                try
                {
                    // Folders under the cache Genres.dir that do not match a current genre are
                    // deleted. Found starts true for each directory and is cleared when a genre's
                    // folder path equals it, so only unmatched directories are removed. Any
                    // exception ends the clean-up silently.
                    InfosWindowExport.labelProgressBar1.Text = "Clean Old dirctories Genres";
                    DirectoryInfo ExportRep = new DirectoryInfo(FolderCacheExport_Genres);
                    DirectoryInfo[] AllDir = ExportRep.GetDirectories("*.*");

                    InfosWindowExport.progressBar2.Maximum = AllDir.Length;
                    UpDateWindowInfos();

                    for (int i = 0; i < AllDir.Length; i++)
                    {
                        // Value runs from 0 to AllDir.Length - 1, which always stays within the
                        // Maximum set above.
                        InfosWindowExport.progressBar2.Value = i;
                        InfosWindowExport.progressBar2.Refresh();
                        InfosWindowExport.Refresh();
                        Application.DoEvents();
                        bool Found = true;
                        for (int i1 = 0; i1 < colGenres.Length; i1++)
                        {
                            string FolderExport_Genres1 = FolderCacheExport_Genres + @"\" + Tools.ValideFileName(colGenres[i1].Genre) + ".dir";
                            if ((FolderCacheExport_Genres + @"\" + AllDir[i].ToString()) == FolderExport_Genres1)
                            {
                                Found = false;
                            }
                        }
                        if (Found)
                        {
                            Fichiers.DeleteDirectoryFull(FolderCacheExport_Genres + @"\" + AllDir[i].ToString());
                        }
                    }
                }
                catch
                { }



                // Stamped after the clean-up, so a cancel during the genre loop leaves this
                // section due on the next run.
                GestionDate.ResetToNow("LastExportGenres");

                MustExportToDune = true;
            }
        }

        /// <summary>
        /// Repaints the progress window and lets the UI thread handle pending messages. The export
        /// loops call this between steps, which is what keeps the window updating and lets input on
        /// it, such as a cancel request, be seen while they run.
        /// </summary>
        static private void UpDateWindowInfos()
        {
            InfosWindowExport.Refresh();
            Application.DoEvents();
        }

        static private string CalculateFullPath(string Fichier)
        {
            string PrefixDune = @"\\" + Init.DuneName + @"\";
            if (Fichier.Substring(0, Init.DuneName.Length + 3) == PrefixDune)
            {
                return "storage_name://" + Fichier.Replace(PrefixDune, "").Replace(@"\", "/");
            }
            else
            {
                string[] PathParts = Fichier.Split('\\');
                string ServerName = PathParts[2];
                string PrefixServer = @"\\" + ServerName + @"\";
                string login = "";
                Configs.LeNode UseSMB = Configs.ReadNode("UseLoginAndPasswordForSMB");
                // With UseLoginAndPasswordForSMB set to "True", the node's first two attribute
                // values are the user and the password. User u and password p give u:p@, and a
                // user with an empty password gives u@.
                if (UseSMB.Value == "True")
                {
                    string DuneUserName = UseSMB.AttrValue[0];
                    string DunePassword = UseSMB.AttrValue[1];
                    if (DuneUserName != "")
                    {
                        login = DuneUserName;
                    }
                    if (DunePassword != "")
                    {
                        login = login + ":" + DunePassword;
                    }
                    login += "@";
                }
                return "smb://" + login + ServerName + @"/" + Fichier.Replace(PrefixServer, "").Replace(@"\", "/");
            }
        }
    }
}
