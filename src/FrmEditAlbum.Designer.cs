namespace MyDuneMusic
{
    partial class FrmEditAlbum
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditAlbum));
            this.buttonPosArtistwallpaperDown = new System.Windows.Forms.Button();
            this.buttonPosArtistwallpaperUp = new System.Windows.Forms.Button();
            this.buttonDeleteArtistWallpaper = new System.Windows.Forms.Button();
            this.buttonAddArtistwallpaper = new System.Windows.Forms.Button();
            this.buttonChangeImage = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxSummary = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.listViewImageWallPaper = new System.Windows.Forms.ListView();
            this.imageListWallpaper = new System.Windows.Forms.ImageList(this.components);
            this.pictureBoxPortrait = new System.Windows.Forms.PictureBox();
            this.radioButtonAlbum = new System.Windows.Forms.RadioButton();
            this.radioButtonCompilation = new System.Windows.Forms.RadioButton();
            this.buttonChangeAllSongForOneOtherAlbum = new System.Windows.Forms.Button();
            this.listBoxSongs = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxOtherAlbums = new System.Windows.Forms.ListBox();
            this.buttonAddToThisGenre = new System.Windows.Forms.Button();
            this.textBoxNewGenre = new System.Windows.Forms.TextBox();
            this.buttonFindWithGoogle = new System.Windows.Forms.Button();
            this.buttonFindDescription = new System.Windows.Forms.Button();
            this.buttonFindWallpaper = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortrait)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPosArtistwallpaperDown
            // 
            this.buttonPosArtistwallpaperDown.Enabled = false;
            this.buttonPosArtistwallpaperDown.Location = new System.Drawing.Point(876, 434);
            this.buttonPosArtistwallpaperDown.Name = "buttonPosArtistwallpaperDown";
            this.buttonPosArtistwallpaperDown.Size = new System.Drawing.Size(56, 30);
            this.buttonPosArtistwallpaperDown.TabIndex = 27;
            this.buttonPosArtistwallpaperDown.Text = "Down";
            this.buttonPosArtistwallpaperDown.UseVisualStyleBackColor = true;
            this.buttonPosArtistwallpaperDown.Click += new System.EventHandler(this.buttonPosArtistwallpaperDown_Click);
            // 
            // buttonPosArtistwallpaperUp
            // 
            this.buttonPosArtistwallpaperUp.Enabled = false;
            this.buttonPosArtistwallpaperUp.Location = new System.Drawing.Point(876, 398);
            this.buttonPosArtistwallpaperUp.Name = "buttonPosArtistwallpaperUp";
            this.buttonPosArtistwallpaperUp.Size = new System.Drawing.Size(56, 30);
            this.buttonPosArtistwallpaperUp.TabIndex = 26;
            this.buttonPosArtistwallpaperUp.Text = "Up";
            this.buttonPosArtistwallpaperUp.UseVisualStyleBackColor = true;
            this.buttonPosArtistwallpaperUp.Click += new System.EventHandler(this.buttonPosArtistwallpaperUp_Click);
            // 
            // buttonDeleteArtistWallpaper
            // 
            this.buttonDeleteArtistWallpaper.Enabled = false;
            this.buttonDeleteArtistWallpaper.Location = new System.Drawing.Point(750, 434);
            this.buttonDeleteArtistWallpaper.Name = "buttonDeleteArtistWallpaper";
            this.buttonDeleteArtistWallpaper.Size = new System.Drawing.Size(120, 30);
            this.buttonDeleteArtistWallpaper.TabIndex = 25;
            this.buttonDeleteArtistWallpaper.Text = "Remove Wallpaper";
            this.buttonDeleteArtistWallpaper.UseVisualStyleBackColor = true;
            this.buttonDeleteArtistWallpaper.Click += new System.EventHandler(this.buttonDeleteArtistWallpaper_Click);
            // 
            // buttonAddArtistwallpaper
            // 
            this.buttonAddArtistwallpaper.Location = new System.Drawing.Point(750, 398);
            this.buttonAddArtistwallpaper.Name = "buttonAddArtistwallpaper";
            this.buttonAddArtistwallpaper.Size = new System.Drawing.Size(120, 30);
            this.buttonAddArtistwallpaper.TabIndex = 24;
            this.buttonAddArtistwallpaper.Text = "Add Wallpaper";
            this.buttonAddArtistwallpaper.UseVisualStyleBackColor = true;
            this.buttonAddArtistwallpaper.Click += new System.EventHandler(this.buttonAddArtistwallpaper_Click);
            // 
            // buttonChangeImage
            // 
            this.buttonChangeImage.Location = new System.Drawing.Point(386, 220);
            this.buttonChangeImage.Name = "buttonChangeImage";
            this.buttonChangeImage.Size = new System.Drawing.Size(199, 32);
            this.buttonChangeImage.TabIndex = 23;
            this.buttonChangeImage.Text = "Change Image";
            this.buttonChangeImage.UseVisualStyleBackColor = true;
            this.buttonChangeImage.Click += new System.EventHandler(this.buttonChangeImage_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(441, 337);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(107, 34);
            this.buttonOk.TabIndex = 22;
            this.buttonOk.Text = "Update";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(441, 288);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(107, 34);
            this.buttonCancel.TabIndex = 21;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxSummary
            // 
            this.textBoxSummary.Location = new System.Drawing.Point(12, 39);
            this.textBoxSummary.Multiline = true;
            this.textBoxSummary.Name = "textBoxSummary";
            this.textBoxSummary.Size = new System.Drawing.Size(368, 174);
            this.textBoxSummary.TabIndex = 20;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(12, 13);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(341, 20);
            this.textBoxName.TabIndex = 19;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "JPG|*.jpg|PNG|*.png|BMP|*.bmp|Gif|*.gif";
            // 
            // listViewImageWallPaper
            // 
            this.listViewImageWallPaper.LargeImageList = this.imageListWallpaper;
            this.listViewImageWallPaper.Location = new System.Drawing.Point(592, 13);
            this.listViewImageWallPaper.Name = "listViewImageWallPaper";
            this.listViewImageWallPaper.Size = new System.Drawing.Size(340, 379);
            this.listViewImageWallPaper.TabIndex = 18;
            this.listViewImageWallPaper.TileSize = new System.Drawing.Size(300, 128);
            this.listViewImageWallPaper.UseCompatibleStateImageBehavior = false;
            this.listViewImageWallPaper.SelectedIndexChanged += new System.EventHandler(this.listViewImageWallPaper_SelectedIndexChanged);
            // 
            // imageListWallpaper
            // 
            this.imageListWallpaper.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListWallpaper.ImageSize = new System.Drawing.Size(256, 144);
            this.imageListWallpaper.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pictureBoxPortrait
            // 
            this.pictureBoxPortrait.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxPortrait.Location = new System.Drawing.Point(386, 13);
            this.pictureBoxPortrait.Name = "pictureBoxPortrait";
            this.pictureBoxPortrait.Size = new System.Drawing.Size(200, 200);
            this.pictureBoxPortrait.TabIndex = 17;
            this.pictureBoxPortrait.TabStop = false;
            // 
            // radioButtonAlbum
            // 
            this.radioButtonAlbum.AutoSize = true;
            this.radioButtonAlbum.Checked = true;
            this.radioButtonAlbum.Location = new System.Drawing.Point(12, 235);
            this.radioButtonAlbum.Name = "radioButtonAlbum";
            this.radioButtonAlbum.Size = new System.Drawing.Size(54, 17);
            this.radioButtonAlbum.TabIndex = 28;
            this.radioButtonAlbum.TabStop = true;
            this.radioButtonAlbum.Text = "Album";
            this.radioButtonAlbum.UseVisualStyleBackColor = true;
            // 
            // radioButtonCompilation
            // 
            this.radioButtonCompilation.AutoSize = true;
            this.radioButtonCompilation.Location = new System.Drawing.Point(105, 235);
            this.radioButtonCompilation.Name = "radioButtonCompilation";
            this.radioButtonCompilation.Size = new System.Drawing.Size(79, 17);
            this.radioButtonCompilation.TabIndex = 29;
            this.radioButtonCompilation.Text = "Compilation";
            this.radioButtonCompilation.UseVisualStyleBackColor = true;
            // 
            // buttonChangeAllSongForOneOtherAlbum
            // 
            this.buttonChangeAllSongForOneOtherAlbum.Location = new System.Drawing.Point(12, 445);
            this.buttonChangeAllSongForOneOtherAlbum.Name = "buttonChangeAllSongForOneOtherAlbum";
            this.buttonChangeAllSongForOneOtherAlbum.Size = new System.Drawing.Size(187, 31);
            this.buttonChangeAllSongForOneOtherAlbum.TabIndex = 30;
            this.buttonChangeAllSongForOneOtherAlbum.Text = "Put all sons inside an other Album...";
            this.buttonChangeAllSongForOneOtherAlbum.UseVisualStyleBackColor = true;
            this.buttonChangeAllSongForOneOtherAlbum.Click += new System.EventHandler(this.buttonChangeAllSongForOneOtherAlbum_Click);
            // 
            // listBoxSongs
            // 
            this.listBoxSongs.FormattingEnabled = true;
            this.listBoxSongs.Location = new System.Drawing.Point(55, 271);
            this.listBoxSongs.Name = "listBoxSongs";
            this.listBoxSongs.Size = new System.Drawing.Size(325, 160);
            this.listBoxSongs.TabIndex = 31;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 271);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 32;
            this.label1.Text = "Songs:";
            // 
            // listBoxOtherAlbums
            // 
            this.listBoxOtherAlbums.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxOtherAlbums.FormattingEnabled = true;
            this.listBoxOtherAlbums.ItemHeight = 20;
            this.listBoxOtherAlbums.Location = new System.Drawing.Point(205, 12);
            this.listBoxOtherAlbums.Name = "listBoxOtherAlbums";
            this.listBoxOtherAlbums.Size = new System.Drawing.Size(363, 464);
            this.listBoxOtherAlbums.TabIndex = 33;
            this.listBoxOtherAlbums.Visible = false;
            this.listBoxOtherAlbums.Leave += new System.EventHandler(this.listBoxOtherAlbums_Leave);
            this.listBoxOtherAlbums.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxOtherAlbums_MouseDoubleClick);
            // 
            // buttonAddToThisGenre
            // 
            this.buttonAddToThisGenre.Enabled = false;
            this.buttonAddToThisGenre.Location = new System.Drawing.Point(329, 451);
            this.buttonAddToThisGenre.Name = "buttonAddToThisGenre";
            this.buttonAddToThisGenre.Size = new System.Drawing.Size(256, 21);
            this.buttonAddToThisGenre.TabIndex = 34;
            this.buttonAddToThisGenre.Text = "Add all songs to this genre...";
            this.buttonAddToThisGenre.UseVisualStyleBackColor = true;
            this.buttonAddToThisGenre.Click += new System.EventHandler(this.buttonAddToThisGenre_Click);
            // 
            // textBoxNewGenre
            // 
            this.textBoxNewGenre.Location = new System.Drawing.Point(219, 451);
            this.textBoxNewGenre.Name = "textBoxNewGenre";
            this.textBoxNewGenre.Size = new System.Drawing.Size(104, 20);
            this.textBoxNewGenre.TabIndex = 35;
            this.textBoxNewGenre.TextChanged += new System.EventHandler(this.textBoxNewGenre_TextChanged);
            // 
            // buttonFindWithGoogle
            // 
            this.buttonFindWithGoogle.Location = new System.Drawing.Point(591, 434);
            this.buttonFindWithGoogle.Name = "buttonFindWithGoogle";
            this.buttonFindWithGoogle.Size = new System.Drawing.Size(152, 30);
            this.buttonFindWithGoogle.TabIndex = 43;
            this.buttonFindWithGoogle.Text = "Find with Google...";
            this.buttonFindWithGoogle.UseVisualStyleBackColor = true;
            this.buttonFindWithGoogle.Click += new System.EventHandler(this.buttonFindWithGoogle_Click);
            // 
            // buttonFindDescription
            // 
            this.buttonFindDescription.Location = new System.Drawing.Point(359, 13);
            this.buttonFindDescription.Name = "buttonFindDescription";
            this.buttonFindDescription.Size = new System.Drawing.Size(21, 20);
            this.buttonFindDescription.TabIndex = 44;
            this.buttonFindDescription.Text = "?";
            this.buttonFindDescription.UseVisualStyleBackColor = true;
            this.buttonFindDescription.Click += new System.EventHandler(this.buttonFindDescription_Click);
            // 
            // buttonFindWallpaper
            // 
            this.buttonFindWallpaper.Location = new System.Drawing.Point(591, 398);
            this.buttonFindWallpaper.Name = "buttonFindWallpaper";
            this.buttonFindWallpaper.Size = new System.Drawing.Size(152, 29);
            this.buttonFindWallpaper.TabIndex = 45;
            this.buttonFindWallpaper.Text = "Auto Find Wallpaper...";
            this.buttonFindWallpaper.UseVisualStyleBackColor = true;
            this.buttonFindWallpaper.Click += new System.EventHandler(this.buttonFindWallpaper_Click);
            // 
            // FrmEditAlbum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 484);
            this.Controls.Add(this.listBoxOtherAlbums);
            this.Controls.Add(this.textBoxNewGenre);
            this.Controls.Add(this.buttonAddToThisGenre);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxSongs);
            this.Controls.Add(this.buttonChangeAllSongForOneOtherAlbum);
            this.Controls.Add(this.radioButtonCompilation);
            this.Controls.Add(this.radioButtonAlbum);
            this.Controls.Add(this.buttonPosArtistwallpaperDown);
            this.Controls.Add(this.buttonPosArtistwallpaperUp);
            this.Controls.Add(this.buttonDeleteArtistWallpaper);
            this.Controls.Add(this.buttonAddArtistwallpaper);
            this.Controls.Add(this.buttonChangeImage);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxSummary);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.listViewImageWallPaper);
            this.Controls.Add(this.pictureBoxPortrait);
            this.Controls.Add(this.buttonFindWithGoogle);
            this.Controls.Add(this.buttonFindDescription);
            this.Controls.Add(this.buttonFindWallpaper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEditAlbum";
            this.Text = "Edit Album";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmEditAlbum_FormClosing);
            this.Click += new System.EventHandler(this.FrmEditAlbum_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortrait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonPosArtistwallpaperDown;
        private System.Windows.Forms.Button buttonPosArtistwallpaperUp;
        private System.Windows.Forms.Button buttonDeleteArtistWallpaper;
        private System.Windows.Forms.Button buttonAddArtistwallpaper;
        private System.Windows.Forms.Button buttonChangeImage;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxSummary;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ListView listViewImageWallPaper;
        private System.Windows.Forms.ImageList imageListWallpaper;
        private System.Windows.Forms.PictureBox pictureBoxPortrait;
        private System.Windows.Forms.RadioButton radioButtonAlbum;
        private System.Windows.Forms.RadioButton radioButtonCompilation;
        private System.Windows.Forms.Button buttonChangeAllSongForOneOtherAlbum;
        private System.Windows.Forms.ListBox listBoxSongs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBoxOtherAlbums;
        private System.Windows.Forms.Button buttonAddToThisGenre;
        private System.Windows.Forms.TextBox textBoxNewGenre;
        private System.Windows.Forms.Button buttonFindWithGoogle;
        private System.Windows.Forms.Button buttonFindDescription;
        private System.Windows.Forms.Button buttonFindWallpaper;
    }
}
