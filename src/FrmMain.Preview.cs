/*
 * Shows details or a template preview for the node selected in treeViewInfo, choosing the path
 * from the node's Name prefix or its FullPath. "Track:" and "Genre:" nodes fill information panels
 * from BaseDeDonnees and show the album cover, which is cached as a JPEG under
 * Init.FolderCacheAlbum. Any other node switches to template preview: fixed menu paths load a
 * template background and render it with Dessin.GenerePreview, and all other paths go to
 * TreeViewSelectSuite. TreeViewSelectSuite builds or reuses a cached information-page background
 * for "Artist:", "Album:" and "Compilation:" nodes. Both methods share the form fields
 * BackgroundTempo, IconsMenuTempo and AreaItemsEnCours and set Templates.QuelTemplateEdit before
 * calling the UpdateEditTemplate helpers. Each preview branch disposes the previous
 * pictureBoxPreview.BackgroundImage before replacing it, so that box is expected to already hold
 * an image.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;

namespace MyDuneMusic
{
    public partial class FrmMain
    {
        /// <summary>
        /// Routes a selection change to one of two modes: information panels for Track and Genre
        /// nodes, or template preview and editing for every other node. It does nothing when no
        /// node is selected.
        /// </summary>
        private void TreeViewSelect()
        {
            if (treeViewInfo.SelectedNode != null)
            {
                // Disposing the cover also releases the lock that Image.FromFile keeps on the
                // cached cover file, and it leaves the album picture empty for nodes that never
                // set a new one.
                if (pictureBoxAlbum.BackgroundImage != null)
                {
                    pictureBoxAlbum.BackgroundImage.Dispose();
                    pictureBoxAlbum.BackgroundImage = null;
                }
                Boolean bEditMenuVisible = false;
                if (treeViewInfo.SelectedNode.Name != null)
                {
                    // IndexOf(...) == 0 means the Name starts with the prefix. The prefixes differ
                    // from their first characters, so at most one of these tests matches and the
                    // menu text names that node kind.
                    if (treeViewInfo.SelectedNode.Name.IndexOf("Artist:") == 0)
                    {
                        editToolStripMenuItem.Text = "Artist"; editToolStripMenuItem.Visible = true; bEditMenuVisible = true;
                    }
                    if (treeViewInfo.SelectedNode.Name.IndexOf("Album:") == 0 )
                    {
                        editToolStripMenuItem.Text = "Album"; editToolStripMenuItem.Visible = true; bEditMenuVisible = true;
                    }
                    else if (treeViewInfo.SelectedNode.Name.IndexOf("Compilation:") == 0 )
                    {
                        editToolStripMenuItem.Text = "Compilation"; editToolStripMenuItem.Visible = true; bEditMenuVisible = true;
                    }
                    else if (treeViewInfo.SelectedNode.Name.IndexOf("Track:") == 0 )
                    {
                        editToolStripMenuItem.Text = "Track"; editToolStripMenuItem.Visible = true; bEditMenuVisible = true;
                    }
                    editToolStripMenuItem.Visible = bEditMenuVisible;
                }
                // Track and Genre nodes hide the template editor and preview and use the
                // information group boxes instead. The single | evaluates both tests, which gives
                // the same result here as ||.
                if (treeViewInfo.SelectedNode.Name.IndexOf("Track:") == 0 | treeViewInfo.SelectedNode.Name.IndexOf("Genre:") == 0)
                {
                    groupBoxEditTemplate.Visible = false; groupBoxPreview.Visible = false;
                    #region Informations Genre
                    if (treeViewInfo.SelectedNode.Name.IndexOf("Genre:") == 0 )
                    {
                        groupBoxInfoGenre.Visible = true;
                        buttonViewTrack.Enabled = false;
                        listBoxTracks.Items.Clear();
                        // The genre is looked up by the node's displayed Text, not its Name. A
                        // null result leaves the track list empty.
                        Info.File[] fi = BaseDeDonnees.FindFilesOfGenre(treeViewInfo.SelectedNode.Text);
                        if (fi!=null)
                        {
                            for (int i = 0; i < fi.Length; i++)
                            {
                                // One list entry is added per file, so a track with several files
                                // in this genre is listed once for each of them.
                                Info.Track track = BaseDeDonnees.FindAlbum_OneTrack("num = " + fi[i].Num_Track.ToString(),false);
                                Tools.ComboboxItem cbi=new Tools.ComboboxItem();
                                // The list item keeps the track's mbid as its value and shows a
                                // readable label.
                                cbi.Value =track.mbid;
                                cbi.Text = "Title: " + track.Title +  "   Artists: " ;
                                // Joins artist names with " / " and adds no separator after the
                                // last one, so for a title "X" with artists A and B the label
                                // reads "Title: X   Artists: A / B".
                                for (int j = 0; j < track.artist.Length; j++)
                                {
                                    cbi.Text = cbi.Text + track.artist[j].Name;
                                    if (j < track.artist.Length - 1)
                                        cbi.Text += " / ";
                                }
                                listBoxTracks.Items.Add(cbi);
                            }
                        }
                    }
                    else
                        groupBoxInfoGenre.Visible = false;
                    #endregion
                    #region Informations sur la plage
                    if (treeViewInfo.SelectedNode.Name.IndexOf("Track:") == 0 )
                    {
                        // Substring(6) drops the six characters of "Track:". The remaining mbid is
                        // placed inside quotes in the filter string passed to the database.
                        Info.Track track = BaseDeDonnees.FindAlbum_OneTrack("mbid = '" + treeViewInfo.SelectedNode.Name.Substring(6) + "'", true);
                        // The album is found through the track's Num_Albums key, and the files
                        // through the track's num key. The album's Compilation flag decides the
                        // label's wording.
                        Info.Album album = BaseDeDonnees.FindAlbum("num = " + track.Num_Albums.ToString());
                        Info.File[] fi = BaseDeDonnees.FindFiles("Num_Track = " + track.num.ToString());
                        // Counts the files that are listed, so it equals fi.Length, or stays 0
                        // when FindFiles returns null.
                        int iNbFile = 0;
                        if (album.Compilation)
                            labelInfoAlbum.Text = "Compilation : " + album.Title;
                        else
                            labelInfoAlbum.Text = "Album : " + album.Title;
                        labelInfoArtists.Text = "Artist: ";
                        // Uses the plural label only when the track has more than one artist.
                        if (track.artist.Length > 1)
                            labelInfoArtists.Text = "Artists: ";
                        for (int j = 0; j < track.artist.Length; j++)
                        {
                            labelInfoArtists.Text = labelInfoArtists.Text + track.artist[j].Name;
                            if (j < track.artist.Length - 1)
                                labelInfoArtists.Text += " / ";
                        }
                        // Clears both displays first so nothing from the previously selected track
                        // remains.
                        listBoxFile.Items.Clear(); labelInfoGenres.Text = "";
                        if (fi!=null)
                        {
                            for (int i = 0; i < fi.Length; i++)
                            {
                                iNbFile++;
                                listBoxFile.Items.Add(fi[i].FullPath);
                                if (fi[i].Genres != null)
                                    for (int j = 0; j < fi[i].Genres.Length; j++)
                                    {
                                        // Merges the genres of every file into one space-separated
                                        // label and adds a genre only if its text is not already
                                        // in the label.
                                        if (labelInfoGenres.Text.IndexOf(fi[i].Genres[j]) == -1)
                                            labelInfoGenres.Text = labelInfoGenres.Text + fi[i].Genres[j]+" ";
                                    }
                            }
                        }
                        labelInfoNbFiles.Text="Number of files for this track : "+iNbFile.ToString();
                        // Clears the picture again before a cover is chosen below.
                        if (pictureBoxAlbum.BackgroundImage != null)
                        {
                            pictureBoxAlbum.BackgroundImage.Dispose();
                            pictureBoxAlbum.BackgroundImage = null;
                        }
                        // With image URLs recorded, a cached cover file is used first, and
                        // otherwise the cover is downloaded, written to the cache and shown. Any
                        // failure in download or save is swallowed, so the picture simply stays
                        // empty.
                        if (album.image != null)
                        {
                            if (Fichiers.Exists2(Init.FolderCacheAlbum + "\\" + album.mbid + ".jpg"))
                            {
                                Image btm = Image.FromFile(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + album.mbid + ".jpg"));
                                pictureBoxAlbum.BackgroundImage = btm;
                            }
                            else
                            {
                                if (album.image.Length > 0)
                                {
                                    try
                                    {
                                        Image btm = Download.DownloadImage(album.image, "dummy");
                                        btm.Save(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + album.mbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                                        pictureBoxAlbum.BackgroundImage = btm;
                                    }
                                    catch { }
                                }
                            }
                        }
                        else
                        {
                            // Without recorded image URLs, a cover appears only if one is already
                            // in the cache.
                            if (Fichiers.Exists2(Init.FolderCacheAlbum + "\\" + album.mbid + ".jpg"))
                            {
                                Image btm = Image.FromFile(Fichiers.CheminLocal(Init.FolderCacheAlbum + "\\" + album.mbid + ".jpg"));
                                pictureBoxAlbum.BackgroundImage = btm;
                            }
                        }
                        groupBoxInfoTrack.Visible = true;
                    }
                    else
                        groupBoxInfoTrack.Visible = false;
                    #endregion
                    // Repaints the form and processes pending messages so the new panels appear
                    // before the method returns.
                    this.Refresh();
                    Application.DoEvents();
                }
                else
                {
                    // Template mode shows the preview. The edit group is visible only when
                    // Templates.AutoSave is true.
                    groupBoxPreview.Visible = true; 
                    groupBoxInfoGenre.Visible = false; groupBoxInfoTrack.Visible = false;
                    groupBoxEditTemplate.Visible = Templates.AutoSave;
                    tabControlTemplate.Refresh();
                    // FullPath joins node texts with the tree's path separator, which is a
                    // backslash by default, so "Menu\\Albums Menu" matches a child node "Albums
                    // Menu" under a root node "Menu".
                    string strPath = treeViewInfo.SelectedNode.FullPath;
                    // The four information-page tabs are taken out for every path. Only the
                    // default branch adds them back, so menu previews never show them.
                    tabControlTemplate.TabPages.Remove(tabPageName);
                    tabControlTemplate.TabPages.Remove(tabPageInfoArea);
                    tabControlTemplate.TabPages.Remove(tabPageInfo);
                    tabControlTemplate.TabPages.Remove(tabPageImage);
                    #region Preview des menus
                    Configs.LeNode ln;
                    // Each menu case follows the same order: load the background, set the icons,
                    // name the template being edited, publish its area, dispose the old preview,
                    // render the new preview, then dispose the background.
                    switch (strPath)
                    {
                        case "Menu":
                            {
                                // The stored setting is compared with the exact string "True". Any
                                // other value gives the four-icon main menu.
                                ln = Configs.ReadNode("ExportAllArtistInMainMenu");
                                // The template's background file is loaded from the current
                                // template's folder.
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Main.background));
                                // The template's icon files, released once resized.
                                Image IconArtist = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Artist.Icon));
                                Image IconAlbum = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Album.Icon));
                                Image IconCompilation = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Compilation.Icon));
                                Image IconGenres = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Genres.Icon));
                                // When the setting is "True", the artist icon fills both slot 0
                                // and slot 1, which gives five main-menu entries instead of four.
                                if (ln.Value == "True")
                                {
                                    IconsMenuTempo = new Image[5];
                                    // Every icon is resized to the largest icon size that fits the
                                    // main menu area. CalculateSizeMaxIconForOneTemplate is called
                                    // again for each slot.
                                    IconsMenuTempo[0] = Dessin.RetailleImage(IconArtist, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                    IconsMenuTempo[1] = Dessin.RetailleImage(IconArtist, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                    IconsMenuTempo[2] = Dessin.RetailleImage(IconAlbum, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                    IconsMenuTempo[3] = Dessin.RetailleImage(IconCompilation, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                    IconsMenuTempo[4] = Dessin.RetailleImage(IconGenres, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                }
                                else
                                {
                                    IconsMenuTempo = new Image[4];
                                    IconsMenuTempo[0] = Dessin.RetailleImage(IconArtist, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                    IconsMenuTempo[1] = Dessin.RetailleImage(IconAlbum, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                    IconsMenuTempo[2] = Dessin.RetailleImage(IconCompilation, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                    IconsMenuTempo[3] = Dessin.RetailleImage(IconGenres, Dessin.CalculateSizeMaxIconForOneTemplate(Templates.Main.area));
                                }
                                IconArtist.Dispose();
                                IconAlbum.Dispose();
                                IconCompilation.Dispose();
                                IconGenres.Dispose();
                                // QuelTemplateEdit tells the editing code which template section
                                // is being changed. AreaItemsEnCours keeps the area the edit
                                // controls are currently bound to.
                                Templates.QuelTemplateEdit = "Menu";
                                AreaItemsEnCours = Templates.Main.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                // The old preview is disposed before a new one is assigned, so no
                                // bitmap is left undisposed.
                                pictureBoxPreview.BackgroundImage.Dispose();
                                // The preview is a new image of its own, so BackgroundTempo can be
                                // disposed on the next line.
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Main.area, IconsMenuTempo,2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        // The artists submenu passes no icons, and it uses its own background and
                        // area.
                        case "Menu\\Artists Menu":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Artist.background));
                                // This is cleared so the icons of an earlier main-menu preview are
                                // not drawn into this one.
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Artist";
                                AreaItemsEnCours = Templates.Menu_Artist.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Artist.area, IconsMenuTempo, 2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        // The second level of each menu uses its "_Level2" template, which has its
                        // own background and area.
                        case "Menu\\Artists Menu\\Artists":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Artist_Level2.background));
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Artist_Level2";
                                AreaItemsEnCours = Templates.Menu_Artist_Level2.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Artist_Level2.area, IconsMenuTempo,2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        // This case has the same steps as the artists submenu and uses the
                        // Menu_Album template.
                        case "Menu\\Albums Menu":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Album.background));
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Album";
                                AreaItemsEnCours = Templates.Menu_Album.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Album.area, IconsMenuTempo,2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        case "Menu\\Albums Menu\\Albums":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Album_Level2.background));
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Album_Level2";
                                AreaItemsEnCours = Templates.Menu_Album_Level2.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Album_Level2.area, IconsMenuTempo,2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        // This case has the same steps and uses the Menu_Compilation template.
                        case "Menu\\Compilations Menu":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Compilation.background));
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Compilation";
                                AreaItemsEnCours = Templates.Menu_Compilation.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Compilation.area, IconsMenuTempo,2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        case "Menu\\Compilations Menu\\Compilations":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Compilation_Level2.background));
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Compilation_Level2";
                                AreaItemsEnCours = Templates.Menu_Compilation_Level2.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Compilation_Level2.area, IconsMenuTempo,2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        // This case has the same steps and uses the Menu_Genres template.
                        case "Menu\\Genres Menu":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Genres.background));
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Genres";
                                AreaItemsEnCours = Templates.Menu_Genres.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Genres.area, IconsMenuTempo, 2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        case "Menu\\Genres Menu\\Genres":
                            {
                                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Genres_Level2.background));
                                IconsMenuTempo = null;
                                Templates.QuelTemplateEdit = "Menu_Genres_Level2";
                                AreaItemsEnCours = Templates.Menu_Genres_Level2.area;
                                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                                pictureBoxPreview.BackgroundImage.Dispose();
                                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.Menu_Genres_Level2.area, IconsMenuTempo, 2);
                                BackgroundTempo.Dispose();
                                break;
                            }
                        // Any other path, for example an artist, album or compilation node, gets
                        // the four information tabs back in a fixed order before the
                        // information-page preview is built.
                        default:
                            #endregion
                            {
                                tabControlTemplate.TabPages.Add(tabPageInfoArea);
                                tabControlTemplate.TabPages.Add(tabPageImage);
                                tabControlTemplate.TabPages.Add(tabPageName);
                                tabControlTemplate.TabPages.Add(tabPageInfo);
                                TreeViewSelectSuite(); // Preview des pages informations
                                break;
                            }
                    }
                }
                // Lets pending messages run after either mode has finished.
                Application.DoEvents();
            }        
        }
        /// <summary>
        /// Builds the information-page preview for "Artist:", "Album:" and "Compilation:" nodes. A
        /// composed page is kept as a JPEG named by mbid and reused until it is older than the
        /// template's last-update date. A node matching none of these prefixes leaves the preview
        /// unchanged.
        /// </summary>
        private void TreeViewSelectSuite()
        {
            string strMbid;
            DateTime dtLastUpdate ;
            #region Preview des pages Informations d'artistes 
            if (treeViewInfo.SelectedNode.Name.IndexOf("Artist:")==0)
            {
                Templates.QuelTemplateEdit = "ArtistInfo";
                // The last-update date is stored per template name. A cached page older than that
                // date is deleted, so editing the template forces the page to be composed again.
                dtLastUpdate = GestionDate.LastUpdate("DateTimeLastWallPaperFor"+Templates.QuelTemplateEdit);
                // Replace removes the prefix and leaves the artist mbid used for cache file names
                // and the database query.
                strMbid = treeViewInfo.SelectedNode.Name.Replace("Artist:", "");
                Fichiers.DeleteFileIfOlderThan(Init.FolderCacheWallPapperArtists + "\\" + strMbid + ".jpg", dtLastUpdate);
                // The costly wallpaper lookup, image download and composition run only when no
                // cached page is left.
                if (!Fichiers.Exists2(Init.FolderCacheWallPapperArtists + "\\" + strMbid + ".jpg"))
                {
                    string strWallpaper="";
                    #region Recherche d'un wallpaper local
                    Info.Artist artist=BaseDeDonnees.FindArtist("mbid = '"+strMbid+"'");
                    if (artist.wallpaper == null)
                    {
                        // An artist with no wallpaper list gets the default wallpaper.
                        strWallpaper = Dessin.DefaultWallpaper();                        
                    }
                    else
                    {
                        strWallpaper=htbackdrops.LoadWallPaper(Tools.WallpaperSuivant(artist.wallpaper,artist.Name),artist.Name);
                    }
                    #endregion
                    #region Recherche d'une image d'artiste
                    // A missing image list is first asked of Last.fm and then of Discogs. The
                    // database is updated and saved here only when Discogs supplies the image.
                    if (artist.image == null)
                    {
                        Info.Artist artisttemp = LastFm.getInfoArtist(artist.Name, strMbid);
                        artist.image = artisttemp.image;
                        if (artist.image == null)
                        {
                            artist.image = Discogs.GetImageArtist(artist.Name);
                            if (artist.image != null)
                            {
                                BaseDeDonnees.UpdateArtist(artist);
                                BaseDeDonnees.Sauve_DB_Music();
                            }
                        }
                    }
                    // An empty, non-null image list asks Last.fm again, and any non-null answer is
                    // stored and saved.
                    if (artist.image!=null && artist.image.Length == 0)
                    {
                        Info.Artist artisttemp = LastFm.getInfoArtist(artist.Name, strMbid);
                        artist.image = artisttemp.image;
                        if (artist.image != null)
                        {
                            BaseDeDonnees.UpdateArtist(artist);
                            BaseDeDonnees.Sauve_DB_Music();
                        }
                    }
                    #endregion
                    #region Selection de l'image
                    // The artist photo cache is separate from the composed-page cache and is keyed
                    // by the same mbid.
                    string strImage = Init.FolderCacheArtist+"\\"+strMbid+".jpg";
                    Image btmImage=null;
                    if (Fichiers.Exists2(strImage))
                    {
                        // A cached photo that cannot be read is deleted, so the next selection
                        // downloads it again. For now btmImage stays null and the template default
                        // is used.
                        try { btmImage=Image.FromFile( Fichiers.CheminLocal(strImage)); } catch { File.Delete(strImage); }
                    }
                    else
                    {
                        btmImage = Download.DownloadImage(artist.image, artist.Name);
                        if (btmImage != null)
                            btmImage.Save(Fichiers.CheminLocal(strImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    // The template's default image guarantees that composition always has a
                    // picture.
                    if (btmImage == null)
                        btmImage = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.ArtistInfo.image.Default));
                    #endregion
                    #region Generation image
                    // This check covers a null wallpaper and a path that does not exist on disk.
                    if (!Fichiers.Exists2(strWallpaper))
                        strWallpaper = Dessin.DefaultWallpaper();
                    // imgWallpaper is disposed right after the page is composed, which releases the lock
                    // Image.FromFile holds on the wallpaper file.
                    Image imgWallpaper = Image.FromFile(Fichiers.CheminLocal(strWallpaper));
                    // Composes the page from the ArtistInfo template, the wallpaper, the photo,
                    // the artist's name and bio.
                    BackgroundTempo = Dessin.GenereBackground_Infos(Templates.ArtistInfo, imgWallpaper, btmImage, artist.Name, artist.bio);
                    imgWallpaper.Dispose();
                    imgWallpaper = null;
                    BackgroundTempo.Save(Fichiers.CheminLocal(Init.FolderCacheWallPapperArtists + "\\" + strMbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    BackgroundTempo.Dispose();
                    btmImage.Dispose();
                    #endregion
                }
                // Both branches end here, so the preview always comes from the file on disk.
                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Init.FolderCacheWallPapperArtists + "\\" + strMbid + ".jpg"));
                // One icon per grid cell, so for example 4 columns by 3 rows gives 12 icons.
                IconsMenuTempo = new Image[Templates.ArtistInfo.area_item.num_cols * Templates.ArtistInfo.area_item.num_rows];
                for (int i = 0; i < IconsMenuTempo.Length; i++)
                {
                    // Each slot loads the template's album-menu icon file again and resizes it to
                    // the largest size the item area allows.
                    IconsMenuTempo[i] = Dessin.RetailleImage(Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Album.Icon)), Dessin.CalculateSizeMaxIconForOneTemplate(Templates.ArtistInfo.area_item));
                    // Processes messages between icons so the window stays responsive while many
                    // icons are resized.
                    Application.DoEvents();
                }
                

                AreaItemsEnCours = Templates.ArtistInfo.area_item;
                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                // The ArtistInfo template is handed to the name and info editing controls, after
                // the area controls are updated.
                UpdateEditTemplateNameInfo(Templates.ArtistInfo);
                pictureBoxPreview.BackgroundImage.Dispose();
                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.ArtistInfo.area_item, IconsMenuTempo,2);
                BackgroundTempo.Dispose();
            }
            #endregion
            #region Preview des pages Informations d'album
            // Album pages follow the artist flow but differ in three ways: wallpaper lookup
            // retries, image lookup tries Discogs before Last.fm, and the icons are the template's
            // Song.png.
            if (treeViewInfo.SelectedNode.Name.IndexOf("Album:") == 0)
            {
                Application.DoEvents();
                Templates.QuelTemplateEdit = "AlbumInfo";
                dtLastUpdate = GestionDate.LastUpdate("DateTimeLastWallPaperFor"+Templates.QuelTemplateEdit);
                strMbid = treeViewInfo.SelectedNode.Name.Replace("Album:", "");
                Fichiers.DeleteFileIfOlderThan(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg", dtLastUpdate);
                if (!Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg"))
                {                    
                    string strWallpaper="";
                    #region Recherche d'un wallpaper local
                    // The album record is read by mbid and supplies the wallpaper list, the image
                    // list, the title and the summary.
                    Info.Album album=BaseDeDonnees.FindAlbum("mbid ='"+strMbid+"'");
                    if (album.wallpaper == null)
                    {
                        strWallpaper = Dessin.DefaultWallpaper();   
                    }
                    else if (album.wallpaper.Length > 0)
                    {
                        // Makes up to album.wallpaper.Length attempts and stops at the first
                        // non-null path. For example, with three entries whose first two attempts
                        // return null, the third is used.
                        for (int i = 0; i < album.wallpaper.Length; i++)
                        {
                            strWallpaper = htbackdrops.LoadWallPaper(Tools.WallpaperSuivant(album.wallpaper,album.Title), album.Title);
                            if (strWallpaper != null)
                                break;
                        }
                    }
                    else
                    {
                        strWallpaper = Dessin.DefaultWallpaper();     
                    }
                    #endregion
                    #region Recherche d'une image d'album
                    if (album.image == null)
                    {
                        try
                        {
                            // Discogs is searched with the first artist of the first track and the
                            // album title. Any exception, such as an album with no tracks, leaves
                            // the image null for the Last.fm step.
                            string[] img = Discogs.GetImageAlbum(album.Track[0].artist[0].Name, album.Title);
                            if (img != null)
                            {
                                album.image = img;
                                BaseDeDonnees.UpdateAlbum(album);
                                BaseDeDonnees.Sauve_DB_Music();
                            }
                        } catch {}
                    }
                    // Last.fm is asked by mbid only when Discogs found nothing. A hit is stored
                    // and the database saved.
                    if (album.image == null)
                    {
                        Info.Album albumtemp = LastFm.getInfoAlbum(strMbid);
                        if (albumtemp.image != null)
                        {
                            album.image = albumtemp.image;
                            BaseDeDonnees.UpdateAlbum(album);
                            BaseDeDonnees.Sauve_DB_Music();
                        }
                    }
                    #endregion
                    #region Selection de l'image
                    string strImage = Init.FolderCacheAlbum+"\\"+strMbid+".jpg";
                    Image btmImage=null;
                    if (Fichiers.Exists2(strImage))
                    {
                        // An unreadable cached cover is deleted and replaced by the template
                        // default for this page.
                        try { btmImage=Image.FromFile(Fichiers.CheminLocal(strImage)); } catch { File.Delete(strImage); }
                    }
                    else
                    {
                        btmImage = Download.DownloadImage(album.image, album.Title);
                        if (btmImage != null)
                        {
                            // A failed cache write is ignored, and the downloaded cover is still
                            // used for composition.
                            try
                            {
                                btmImage.Save(Fichiers.CheminLocal(strImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            catch { }
                        }
                    }
                    if (btmImage == null)
                        btmImage = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.AlbumInfo.image.Default));
                    #endregion
                    #region Generation image
                    if (!Fichiers.Exists2(strWallpaper))
                        strWallpaper = Dessin.DefaultWallpaper();
                    Image imgWallpaper = Image.FromFile(Fichiers.CheminLocal(strWallpaper));
                    // Composes the page from the album title and summary, and the AlbumInfo
                    // template is used for layout.
                    BackgroundTempo = Dessin.GenereBackground_Infos(Templates.AlbumInfo, imgWallpaper, btmImage, album.Title, album.summary);
                    imgWallpaper.Dispose();
                    imgWallpaper = null;
                    BackgroundTempo.Save(Fichiers.CheminLocal(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    BackgroundTempo.Dispose();
                    btmImage.Dispose();
                    #endregion
                }
                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg"));
                IconsMenuTempo = new Image[Templates.AlbumInfo.area_item.num_cols * Templates.AlbumInfo.area_item.num_rows];
                for (int i = 0; i < IconsMenuTempo.Length; i++)
                {
                    // Every slot uses Song.png from the template folder, resized to fit the
                    // AlbumInfo item area.
                    IconsMenuTempo[i] = Dessin.RetailleImage(Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\Song.png")), Dessin.CalculateSizeMaxIconForOneTemplate(Templates.AlbumInfo.area_item));
                }
                AreaItemsEnCours = Templates.AlbumInfo.area_item;
                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                UpdateEditTemplateNameInfo(Templates.AlbumInfo);
                pictureBoxPreview.BackgroundImage.Dispose();
                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.AlbumInfo.area_item, IconsMenuTempo, 2);
                BackgroundTempo.Dispose();
            }
            #endregion
            #region Preview des pages Informations de compilation
            // Compilations share the album wallpaper and cover caches and are told apart only by
            // mbid. Their image lookup uses only Last.fm.
            if (treeViewInfo.SelectedNode.Name.IndexOf("Compilation:") == 0)
            {
                Templates.QuelTemplateEdit = "CompilationInfo";
                dtLastUpdate = GestionDate.LastUpdate("DateTimeLastWallPaperFor"+Templates.QuelTemplateEdit);
                strMbid = treeViewInfo.SelectedNode.Name.Replace("Compilation:", "");
                Fichiers.DeleteFileIfOlderThan(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg", dtLastUpdate);
                if (!Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg"))
                {
                    string strWallpaper = "";
                    #region Recherche d'un wallpaper local
                    Info.Album album = BaseDeDonnees.FindAlbum("mbid ='" + strMbid + "'");
                    if (album.wallpaper == null)
                    {
                        strWallpaper = Dessin.DefaultWallpaper();
                    }
                    else if (album.wallpaper.Length > 0)
                    {
                        strWallpaper = htbackdrops.LoadWallPaper(Tools.WallpaperSuivant(album.wallpaper,album.Title), album.Title);
                    }
                    else
                    {
                        strWallpaper = Dessin.DefaultWallpaper();
                    }
                    #endregion
                    #region Recherche d'une image d'album
                    if (album.image == null)
                    {
                        Info.Album albumtemp = LastFm.getInfoAlbum(strMbid);
                        // The Last.fm answer is assigned even when it is null. The album record is
                        // updated only for a non-null answer, and the database is not saved here.
                        album.image = albumtemp.image;
                        if (albumtemp.image != null)
                        {
                            BaseDeDonnees.UpdateAlbum(album);
                        }
                    }
                    // An empty, non-null image list is asked of Last.fm once more.
                    if (album.image!=null && album.image.Length == 0)
                    {
                        Info.Album albumtemp = LastFm.getInfoAlbum(strMbid);
                        album.image = albumtemp.image;
                        if (albumtemp.image != null)
                        {
                            BaseDeDonnees.UpdateAlbum(album);
                        }
                    }
                    #endregion
                    #region Selection de l'image
                    string strImage = Init.FolderCacheAlbum+"\\"+strMbid+".jpg";
                    Image btmImage=null;
                    if (Fichiers.Exists2(strImage))
                    {
                        // An unreadable cached cover is deleted, and the default image below is
                        // used instead.
                        try { btmImage=Image.FromFile(Fichiers.CheminLocal(strImage)); } catch { File.Delete(strImage); }
                    }
                    else
                    {
                        btmImage = Download.DownloadImage(album.image, album.Title);
                        if (btmImage!=null)
                            btmImage.Save(Fichiers.CheminLocal(strImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    if (btmImage == null)
                        btmImage = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.CompilationInfo.image.Default));
                    #endregion
                    #region Generation image
                    if (!Fichiers.Exists2(strWallpaper))
                        strWallpaper = Dessin.DefaultWallpaper();
                    Image imgWallpaper = Image.FromFile(Fichiers.CheminLocal(strWallpaper));
                    // Composes the page with the CompilationInfo template and the compilation's
                    // title and summary.
                    BackgroundTempo = Dessin.GenereBackground_Infos(Templates.CompilationInfo, imgWallpaper, btmImage, album.Title,album.summary);
                    imgWallpaper.Dispose();
                    imgWallpaper = null;
                    BackgroundTempo.Save(Fichiers.CheminLocal(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    BackgroundTempo.Dispose();
                    btmImage.Dispose();
                    #endregion
                }
                // Loads the page from the album wallpaper cache, whether it was just composed or
                // older.
                BackgroundTempo = Bitmap.FromFile(Fichiers.CheminLocal(Init.FolderCacheWallPapperAlbums + "\\" + strMbid + ".jpg"));
                IconsMenuTempo = new Image[Templates.CompilationInfo.area_item.num_cols * Templates.CompilationInfo.area_item.num_rows];
                for (int i = 0; i < IconsMenuTempo.Length; i++)
                {
                    IconsMenuTempo[i] = Dessin.RetailleImage(Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\Song.png")), Dessin.CalculateSizeMaxIconForOneTemplate(Templates.CompilationInfo.area_item));
                }

                // The compilation area and template are handed to the edit controls, and then the
                // preview is rendered.
                AreaItemsEnCours = Templates.CompilationInfo.area_item;
                UpdateEditTemplateAreaItems(AreaItemsEnCours);
                UpdateEditTemplateNameInfo(Templates.CompilationInfo);
                pictureBoxPreview.BackgroundImage.Dispose();
                pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(BackgroundTempo, Templates.CompilationInfo.area_item, IconsMenuTempo,2);
                BackgroundTempo.Dispose();
            }
            #endregion

        }
    }
}
