/*
 * Shows a fixed-size dialog that gathers candidate pictures for an artist (type 0) or an album
 * (type 1), from a disk file or from web lookups, lists them as 200x200 thumbnails and returns the
 * chosen one as a file path. Each added picture takes the next value of IndexImage, which serves
 * at once as its imageList index, its list item position and the number in its cache file name
 * Img{n}.jpg under PathTempo. The caller builds the form with the type and search text, sets _Nom2
 * beforehand for album searches, shows it modally and reads PathImage afterwards, which Ok fills
 * from the selected item's position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MyDuneMusic
{
    /// <summary>
    /// Form to Find Image wiht Google or import ImageFile
    /// </summary>
    public class FrmFindImage: System.Windows.Forms.Form
    {
        #region Déclarations

        /// <summary>
        /// Container that owns the ImageList, so disposing it in Dispose also releases the
        /// thumbnails.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listViewImageWallPaper;
        private System.Windows.Forms.Button buttonFindOnWEB;
        private System.Windows.Forms.Button buttonAddFromDisk;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Holds the thumbnails; its ImageSize of 200x200, set in InitializeComponent, is also the
        /// size every added picture is resized to.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// Search text from the constructor; type 0 uses it alone, and type 1 uses it as the second
        /// term after _Nom2.
        /// </summary>
        string _NomRecherche = "";
        /// <summary>
        /// Second search term, read only by type 1; it must be set before the web or Google buttons
        /// are clicked, and an empty value makes the Google search use _NomRecherche alone.
        /// </summary>
        public string _Nom2 = "";
        /// <summary>
        /// Filled by buttonOk_Click as PathTempo\Img{n}.jpg; the local PathImage variables in the
        /// add handlers shadow this field and never change it.
        /// </summary>
        public string PathImage = "";
        /// <summary>
        /// 0 selects artist lookups and 1 album lookups; any other value makes both search buttons
        /// do nothing except disable themselves.
        /// </summary>
        private int _TypeImage;
        public bool IsCompilation = false;
        /// <summary>
        /// Cache folder taken from Init.FolderCache when the form is created; each new form numbers
        /// from Img0 again, so it overwrites files written by an earlier one.
        /// </summary>
        string PathTempo = Init.FolderCache + "\\FindImage";
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Number of the last picture added, -1 while the list is empty. Example: after three
        /// pictures it is 2, and the files Img0.jpg to Img2.jpg exist.
        /// </summary>
        private int IndexImage = -1;
        /// <summary>
        /// Reused for each new list item; only the latest item stays referenced here.
        /// </summary>
        private System.Windows.Forms.ListViewItem litemimageArtist;
        private System.Windows.Forms.Button buttonFindWithGoogle;
        #endregion
        /// <summary>
        /// Frees the components container, and with it the ImageList and its thumbnails, when the
        /// form is disposed from code rather than finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ok starts disabled until a thumbnail is selected, Cancel is also the form's CancelButton
        /// so Escape triggers it, and the file dialog filter limits choices to four picture
        /// formats.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFindImage));
            this.listViewImageWallPaper = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buttonFindOnWEB = new System.Windows.Forms.Button();
            this.buttonAddFromDisk = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonFindWithGoogle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewImageWallPaper
            // 
            this.listViewImageWallPaper.LargeImageList = this.imageList;
            this.listViewImageWallPaper.Location = new System.Drawing.Point(12, 12);
            this.listViewImageWallPaper.Name = "listViewImageWallPaper";
            this.listViewImageWallPaper.Size = new System.Drawing.Size(288, 517);
            this.listViewImageWallPaper.SmallImageList = this.imageList;
            this.listViewImageWallPaper.TabIndex = 2;
            this.listViewImageWallPaper.TileSize = new System.Drawing.Size(300, 128);
            this.listViewImageWallPaper.UseCompatibleStateImageBehavior = false;
            this.listViewImageWallPaper.SelectedIndexChanged += new System.EventHandler(this.listViewImageWallPaper_SelectedIndexChanged);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(200, 200);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonFindOnWEB
            // 
            this.buttonFindOnWEB.Location = new System.Drawing.Point(306, 12);
            this.buttonFindOnWEB.Name = "buttonFindOnWEB";
            this.buttonFindOnWEB.Size = new System.Drawing.Size(156, 38);
            this.buttonFindOnWEB.TabIndex = 3;
            this.buttonFindOnWEB.Text = "Auto Find on Web...";
            this.buttonFindOnWEB.UseVisualStyleBackColor = true;
            this.buttonFindOnWEB.Click += new System.EventHandler(this.buttonFindOnWEB_Click);
            // 
            // buttonAddFromDisk
            // 
            this.buttonAddFromDisk.Location = new System.Drawing.Point(306, 100);
            this.buttonAddFromDisk.Name = "buttonAddFromDisk";
            this.buttonAddFromDisk.Size = new System.Drawing.Size(156, 38);
            this.buttonAddFromDisk.TabIndex = 4;
            this.buttonAddFromDisk.Text = "Add from Disk...";
            this.buttonAddFromDisk.UseVisualStyleBackColor = true;
            this.buttonAddFromDisk.Click += new System.EventHandler(this.buttonAddFromDisk_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(387, 506);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(306, 506);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "JPG|*.jpg|PNG|*.png|BMP|*.bmp|Gif|*.gif";
            // 
            // buttonFindWithGoogle
            // 
            this.buttonFindWithGoogle.Location = new System.Drawing.Point(306, 56);
            this.buttonFindWithGoogle.Name = "buttonFindWithGoogle";
            this.buttonFindWithGoogle.Size = new System.Drawing.Size(156, 38);
            this.buttonFindWithGoogle.TabIndex = 7;
            this.buttonFindWithGoogle.Text = "Find with Google...";
            this.buttonFindWithGoogle.UseVisualStyleBackColor = true;
            this.buttonFindWithGoogle.Click += new System.EventHandler(this.buttonFindWithGoogle_Click);
            // 
            // FrmFindImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(471, 541);
            this.Controls.Add(this.buttonFindWithGoogle);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonAddFromDisk);
            this.Controls.Add(this.buttonFindOnWEB);
            this.Controls.Add(this.listViewImageWallPaper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFindImage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find Image";
            this.ResumeLayout(false);

        }

        #region Constructeur
        /// <summary>
        /// Constructeur classe FrmFindimage
        /// </summary>
        public FrmFindImage(int TypeImage,string NomRecherche)
        {
            // Controls must exist before any handler runs; the cache folder is created here so
            // every later Save finds its directory.
            InitializeComponent();
            _TypeImage = TypeImage;
            _NomRecherche = NomRecherche;
            Tools.CreateDirectories(PathTempo);
        
        }

        #endregion

        #region Boutons de contrôle
        
        /// <summary>
        /// Cancel
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Hides rather than disposes; because the designer gives this button
            // DialogResult.Cancel, a modal ShowDialog returns Cancel and PathImage keeps its
            // previous value.
            this.Hide();
        }
        /// <summary>
        /// Add from disk image
        /// </summary>
        private void buttonAddFromDisk_Click(object sender, System.EventArgs e)
        {
            // Cleared first so the test below can tell a chosen file from a cancelled dialog,
            // whose FileName stays empty; the ShowDialog result itself is not used.
            openFileDialog1.FileName = "";
            openFileDialog1.ShowDialog();
            if (openFileDialog1.FileName != "")
            {
                String selectedFileName = openFileDialog1.FileName;
                // Image.FromFile keeps the file open until the image is disposed below, after the
                // import form has closed.
                System.Drawing.Image ImageSelect = System.Drawing.Image.FromFile(Fichiers.CheminLocal(selectedFileName));
                // Format et reduction de l'image
                FrmImportImage FrmImport = new FrmImportImage();
                FrmImport.pictureBoxImport.BackgroundImage = ImageSelect;
                FrmImport.ShowDialog();
                // Only a picture the import form leaves in ImageTempo is added; otherwise the
                // counter and the list stay unchanged.
                if (FrmImport.ImageTempo != null)
                {
                    IndexImage = IndexImage + 1;
                    // The thumbnail is sized to the ImageList's 200x200, while the full ImageTempo
                    // picture is what gets saved, always as JPEG whatever the source format.
                    System.Drawing.Image _ImageResize = Dessin.RetailleImage(FrmImport.ImageTempo,
                        this.imageList.ImageSize.Width, this.imageList.ImageSize.Height, true);
                    // Creation path image
                    string PathImage = PathTempo + "\\Img" + IndexImage.ToString() + ".jpg";
                    FrmImport.ImageTempo.Save(Fichiers.CheminLocal(PathImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                    // Affiche image. The thumbnails stay alive: under Mono the list keeps them, not
                    // copies, and they are freed with it.
                    imageList.Images.Add(_ImageResize);
                    litemimageArtist = new ListViewItem();
                    // The item's image index equals the number just given to the thumbnail, which
                    // holds as long as imageList and the list grow together one picture at a time.
                    litemimageArtist.ImageIndex = IndexImage;
                    listViewImageWallPaper.Items.Add(litemimageArtist);
                    this.listViewImageWallPaper.Refresh();
                    FrmImport.ImageTempo.Dispose();

                }
                // The source picture and the import form are released whether or not a picture was
                // kept.
                ImageSelect.Dispose();
                FrmImport.Dispose();
            }
        }

        /// <summary>
        /// Find Image on Web
        /// </summary>
        private void buttonFindOnWEB_Click(object sender, System.EventArgs e)
        {
            // Disabled first, so each dialog searches the services only once: a second click
            // during the DoEvents calls below cannot add the same pictures again. Wait cursor
            // and DoEvents let the form repaint before the blocking network calls start.
            buttonFindOnWEB.Enabled = false;
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            System.Windows.Forms.Application.DoEvents();
            try
            {
                // Each type asks Last.fm first, which contributes at most one picture here, and
                // then Discogs, which may contribute several, all appended in that order.
                switch (_TypeImage)
                {
                    case 0: // Image of Artist
                        #region 
                        
                            // Last.Fm info
                            Info.Artist _ArtistInfo = LastFm.getInfoArtist(_NomRecherche,""); // put "" parce que _Nom2 = useless pour image Artist
                            // Both the null check and the empty check come before the download;
                            // failing either skips straight to Discogs.
                            if (_ArtistInfo.image != null) // One image
                            {
                                if (_ArtistInfo.image.Length > 0)
                                {
                                    // Download Image
                                    System.Drawing.Image imageDownload = Download.DownloadImage(_ArtistInfo.image, "dummy");
                                    if (imageDownload != null)
                                    {
                                        // The counter moves only once a download has succeeded,
                                        // keeping numbers in step with the list.
                                        IndexImage = IndexImage + 1;
                                        // Redimensionnement de l'image à 200x200
                                        System.Drawing.Image _ImageResize = Dessin.RetailleImage(imageDownload,
                                            this.imageList.ImageSize.Width, this.imageList.ImageSize.Height, true);
                                        // Creation path image
                                        string PathImage = PathTempo + "\\Img" + IndexImage.ToString()+".jpg";
                                        // The original download is saved at full size; only the
                                        // resized copy goes into the list.
                                        imageDownload.Save(Fichiers.CheminLocal(PathImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                                        // Affiche image
                                        imageList.Images.Add(_ImageResize);
                                        litemimageArtist = new ListViewItem();
                                        litemimageArtist.ImageIndex = IndexImage;
                                        listViewImageWallPaper.Items.Add(litemimageArtist);
                                        this.listViewImageWallPaper.Refresh();
                                        imageDownload.Dispose();
                                    }
                                }
                            }
                        
                        // Discogs
                        string[] _Listimages = Discogs.GetImageArtist(_NomRecherche);
                        // A null list or a null download result skips Discogs and leaves any
                        // Last.fm picture in place.
                        if (_Listimages != null)
                        {
                            System.Drawing.Image[] imagesDownload = Download.DownloadImagesFromWeb(_Listimages);
                            if (imagesDownload != null)
                            {
                                for (int index = 0; index < imagesDownload.Length; index++)
                                {
                                    // Example: with one Last.fm picture numbered 0 and two Discogs
                                    // pictures, these take numbers 1 and 2 and are saved as
                                    // Img1.jpg and Img2.jpg.
                                    IndexImage = IndexImage + 1;
                                    System.Drawing.Image _ImageResize = Dessin.RetailleImage(imagesDownload[index],
                                        this.imageList.ImageSize.Width, this.imageList.ImageSize.Height, true);
                                    // Creation path image
                                    string PathImage = PathTempo + "\\Img" + IndexImage.ToString() + ".jpg";
                                    imagesDownload[index].Save(Fichiers.CheminLocal(PathImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                                    imageList.Images.Add(_ImageResize);
                                    litemimageArtist = new ListViewItem();
                                    litemimageArtist.ImageIndex = IndexImage;
                                    listViewImageWallPaper.Items.Add(litemimageArtist);
                                    this.listViewImageWallPaper.Refresh();
                                    // Lets the form repaint and react between downloaded pictures
                                    // in the artist case only; the album loop below has no such
                                    // call.
                                    System.Windows.Forms.Application.DoEvents();
                                    imagesDownload[index].Dispose();
                                }
                            }
                        }
 
                        #endregion
                        break;
                    case 1: // Image of Album
                        #region
                        
                            // Last.Fm info
                            Info.Album _AlbumInfo = LastFm.getInfoAlbum(_Nom2,_NomRecherche); 
                            if (_AlbumInfo.image != null)
                            {
                                if (_AlbumInfo.image.Length > 0)
                                    {
                                    // Download Image
                                    System.Drawing.Image imageDownload = Download.DownloadImage(_AlbumInfo.image, "dummy");
                                    if (imageDownload != null)
                                    {
                                        IndexImage = IndexImage + 1;
                                        // Redimensionnement de l'image à 200x200
                                        System.Drawing.Image _ImageResize = Dessin.RetailleImage(imageDownload,
                                            this.imageList.ImageSize.Width, this.imageList.ImageSize.Height, true);
                                        // Creation path image
                                        string PathImage = PathTempo + "\\Img" + IndexImage.ToString() + ".jpg";
                                        imageDownload.Save(Fichiers.CheminLocal(PathImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                                        // Affiche image
                                        imageList.Images.Add(_ImageResize);
                                        litemimageArtist = new ListViewItem();
                                        litemimageArtist.ImageIndex = IndexImage;
                                        listViewImageWallPaper.Items.Add(litemimageArtist);
                                        this.listViewImageWallPaper.Refresh();
                                        imageDownload.Dispose();
                                    }
                                }
                            }
                        

                        // Discogs
                        _Listimages = Discogs.GetImageAlbum(_Nom2,_NomRecherche);
                        System.Drawing.Image[] imagesDownloadAlbum = Download.DownloadImagesFromWeb(_Listimages);
                        if (imagesDownloadAlbum != null)
                        {
                            for (int index = 0; index < imagesDownloadAlbum.Length; index++)
                            {
                                IndexImage = IndexImage + 1;
                                System.Drawing.Image _ImageResize = Dessin.RetailleImage(imagesDownloadAlbum[index],
                                    this.imageList.ImageSize.Width, this.imageList.ImageSize.Height, true);
                                // Creation path image
                                string PathImage = PathTempo + "\\Img" + IndexImage.ToString() + ".jpg";
                                imagesDownloadAlbum[index].Save(Fichiers.CheminLocal(PathImage), System.Drawing.Imaging.ImageFormat.Jpeg);
                                // Affiche image
                                imageList.Images.Add(_ImageResize);
                                litemimageArtist = new ListViewItem();
                                litemimageArtist.ImageIndex = IndexImage;
                                listViewImageWallPaper.Items.Add(litemimageArtist);
                                this.listViewImageWallPaper.Refresh();
                                imagesDownloadAlbum[index].Dispose();
                            }
                        }

                        #endregion
                         break;
                     // Other types search nothing, yet the web button stays disabled.
                     default:
                      break;
                }
            }
            catch
            {
                // A picture that failed gives its number back, so numbers follow the thumbnails.
                IndexImage = listViewImageWallPaper.Items.Count - 1;
            }
            // Runs whether the search succeeded or threw. Any exception is swallowed, and
            // thumbnails added before it stay in the list.
            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Refresh();
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Click Ok
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // The first selected index is used; the list keeps its default multi-selection, so
            // several items may be selected but only the first counts.
            if (listViewImageWallPaper.SelectedItems.Count > 0)
            {
                // The list position maps back to the file name because items were added in the
                // same order as their numbers; selecting the third item gives Img2.jpg.
                int Index = listViewImageWallPaper.SelectedIndices[0];
                // Creation path image
                PathImage = PathTempo + "\\Img" + Index.ToString() + ".jpg";
                // PathImage stays "" unless Ok is pressed with a selection, so the caller can tell
                // a chosen picture from a cancel by an empty path. The dialog ends by its result:
                // Hide would leave the editor disabled under Mono.
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Selected change in Image List
        /// </summary>
        private void listViewImageWallPaper_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps Ok usable only while something is selected, so buttonOk_Click normally sees a
            // selection.
            if (listViewImageWallPaper.SelectedItems.Count > 0)
            {
                this.buttonOk.Enabled = true;
            }
            else
            {
                buttonOk.Enabled = false;
            }
            
        }

        /// <summary>
        /// Find Image with Google
        /// </summary>
        private void buttonFindWithGoogle_Click(object sender, System.EventArgs e)
        {
            // Opens a Google image search instead of adding pictures; anything found there can
            // enter the list only through Add from Disk.
            switch (_TypeImage)
            {
                case 0: // Image of Artist
                    //   https://www.google.com/search?site=imghp&tbm=isch&source=hp&biw=1680&bih=965&q=Hybrid+Minds
                    Tools.OpenUrl("https://www.google.com/search?site=imghp&tbm=isch&source=hp&biw=1680&bih=965&q="
                           + _NomRecherche.Trim().Replace("&", "%26").Replace(" ", "+"));
                    break;
                case 1: // Image of Album
                    //   https://www.google.com/search?site=imghp&tbm=isch&source=hp&biw=1680&bih=965&q=Hybrid+Minds
                    if (_Nom2 != "")
                    {
                        // With both terms present they are joined by +; _Nom2 "A B" and
                        // _NomRecherche "C" give q=A+B+C.
                        Tools.OpenUrl("https://www.google.com/search?site=imghp&tbm=isch&source=hp&biw=1680&bih=965&q="
                               + _Nom2.Replace("&", "%26").Replace(" ", "+") + "+" + _NomRecherche.Replace("&", "%26").Replace(" ", "+"));
                    }
                    else
                    {
                        Tools.OpenUrl("https://www.google.com/search?site=imghp&tbm=isch&source=hp&biw=1680&bih=965&q="
                               + _NomRecherche.Replace("&", "%26").Replace(" ", "+"));
                    }
                    break;
                default:
                    break;
            }
            // Disabled after one click whatever the type, so each dialog opens the search at most
            // once.
            buttonFindWithGoogle.Enabled = false;
        }
        #endregion
    }
}
