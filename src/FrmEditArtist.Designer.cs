namespace MyDuneMusic
{
    partial class FrmEditArtist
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
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonFindDescription = new System.Windows.Forms.Button();
            this.textBoxBio = new System.Windows.Forms.TextBox();
            this.pictureBoxPortrait = new System.Windows.Forms.PictureBox();
            this.buttonChangeImage = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.textBoxNewGenre = new System.Windows.Forms.TextBox();
            this.buttonAddToThisGenre = new System.Windows.Forms.Button();
            this.listViewImageWallPaper = new System.Windows.Forms.ListView();
            this.buttonFindWallpaper = new System.Windows.Forms.Button();
            this.buttonFindWithGoogle = new System.Windows.Forms.Button();
            this.buttonAddArtistwallpaper = new System.Windows.Forms.Button();
            this.buttonDeleteArtistWallpaper = new System.Windows.Forms.Button();
            this.buttonPosArtistwallpaperUp = new System.Windows.Forms.Button();
            this.buttonPosArtistwallpaperDown = new System.Windows.Forms.Button();
            this.imageListWallpaper = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortrait)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(12, 13);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(341, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // buttonFindDescription
            // 
            this.buttonFindDescription.Location = new System.Drawing.Point(359, 13);
            this.buttonFindDescription.Name = "buttonFindDescription";
            this.buttonFindDescription.Size = new System.Drawing.Size(21, 20);
            this.buttonFindDescription.TabIndex = 1;
            this.buttonFindDescription.Text = "?";
            this.buttonFindDescription.UseVisualStyleBackColor = true;
            this.buttonFindDescription.Click += new System.EventHandler(this.buttonFindDescription_Click);
            // 
            // textBoxBio
            // 
            this.textBoxBio.Multiline = true;
            this.textBoxBio.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxBio.Location = new System.Drawing.Point(12, 39);
            this.textBoxBio.Name = "textBoxBio";
            this.textBoxBio.Size = new System.Drawing.Size(368, 392);
            this.textBoxBio.TabIndex = 2;
            // 
            // pictureBoxPortrait
            // 
            this.pictureBoxPortrait.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxPortrait.TabStop = false;
            this.pictureBoxPortrait.Location = new System.Drawing.Point(386, 13);
            this.pictureBoxPortrait.Name = "pictureBoxPortrait";
            this.pictureBoxPortrait.Size = new System.Drawing.Size(200, 200);
            this.pictureBoxPortrait.TabIndex = 3;
            // 
            // buttonChangeImage
            // 
            this.buttonChangeImage.Location = new System.Drawing.Point(386, 220);
            this.buttonChangeImage.Name = "buttonChangeImage";
            this.buttonChangeImage.Size = new System.Drawing.Size(199, 32);
            this.buttonChangeImage.TabIndex = 4;
            this.buttonChangeImage.Text = "Change Image";
            this.buttonChangeImage.UseVisualStyleBackColor = true;
            this.buttonChangeImage.Click += new System.EventHandler(this.buttonChangeImage_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(441, 288);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(107, 34);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(441, 337);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(107, 34);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "Update";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // textBoxNewGenre
            // 
            this.textBoxNewGenre.Location = new System.Drawing.Point(12, 451);
            this.textBoxNewGenre.Name = "textBoxNewGenre";
            this.textBoxNewGenre.Size = new System.Drawing.Size(104, 20);
            this.textBoxNewGenre.TabIndex = 7;
            this.textBoxNewGenre.TextChanged += new System.EventHandler(this.textBoxNewGenre_TextChanged);
            // 
            // buttonAddToThisGenre
            // 
            this.buttonAddToThisGenre.Enabled = false;
            this.buttonAddToThisGenre.Location = new System.Drawing.Point(122, 451);
            this.buttonAddToThisGenre.Name = "buttonAddToThisGenre";
            this.buttonAddToThisGenre.Size = new System.Drawing.Size(258, 21);
            this.buttonAddToThisGenre.TabIndex = 8;
            this.buttonAddToThisGenre.Text = "Add all songs to this genre...";
            this.buttonAddToThisGenre.UseVisualStyleBackColor = true;
            this.buttonAddToThisGenre.Click += new System.EventHandler(this.buttonAddToThisGenre_Click);
            // 
            // listViewImageWallPaper
            // 
            this.listViewImageWallPaper.LargeImageList = this.imageListWallpaper;
            this.listViewImageWallPaper.UseCompatibleStateImageBehavior = false;
            this.listViewImageWallPaper.Location = new System.Drawing.Point(592, 13);
            this.listViewImageWallPaper.Name = "listViewImageWallPaper";
            this.listViewImageWallPaper.Size = new System.Drawing.Size(340, 379);
            this.listViewImageWallPaper.TabIndex = 9;
            this.listViewImageWallPaper.SelectedIndexChanged += new System.EventHandler(this.listViewImageWallPaper_SelectedIndexChanged);
            // 
            // buttonFindWallpaper
            // 
            this.buttonFindWallpaper.Location = new System.Drawing.Point(591, 398);
            this.buttonFindWallpaper.Name = "buttonFindWallpaper";
            this.buttonFindWallpaper.Size = new System.Drawing.Size(152, 29);
            this.buttonFindWallpaper.TabIndex = 10;
            this.buttonFindWallpaper.Text = "Auto Find Wallpaper...";
            this.buttonFindWallpaper.UseVisualStyleBackColor = true;
            this.buttonFindWallpaper.Click += new System.EventHandler(this.buttonFindWallpaper_Click);
            // 
            // buttonFindWithGoogle
            // 
            this.buttonFindWithGoogle.Location = new System.Drawing.Point(591, 434);
            this.buttonFindWithGoogle.Name = "buttonFindWithGoogle";
            this.buttonFindWithGoogle.Size = new System.Drawing.Size(152, 30);
            this.buttonFindWithGoogle.TabIndex = 11;
            this.buttonFindWithGoogle.Text = "Find with Google...";
            this.buttonFindWithGoogle.UseVisualStyleBackColor = true;
            this.buttonFindWithGoogle.Click += new System.EventHandler(this.buttonFindWithGoogle_Click);
            // 
            // buttonAddArtistwallpaper
            // 
            this.buttonAddArtistwallpaper.Location = new System.Drawing.Point(750, 398);
            this.buttonAddArtistwallpaper.Name = "buttonAddArtistwallpaper";
            this.buttonAddArtistwallpaper.Size = new System.Drawing.Size(120, 30);
            this.buttonAddArtistwallpaper.TabIndex = 12;
            this.buttonAddArtistwallpaper.Text = "Add Wallpaper";
            this.buttonAddArtistwallpaper.UseVisualStyleBackColor = true;
            this.buttonAddArtistwallpaper.Click += new System.EventHandler(this.buttonAddArtistwallpaper_Click);
            // 
            // buttonDeleteArtistWallpaper
            // 
            this.buttonDeleteArtistWallpaper.Enabled = false;
            this.buttonDeleteArtistWallpaper.Location = new System.Drawing.Point(750, 434);
            this.buttonDeleteArtistWallpaper.Name = "buttonDeleteArtistWallpaper";
            this.buttonDeleteArtistWallpaper.Size = new System.Drawing.Size(120, 30);
            this.buttonDeleteArtistWallpaper.TabIndex = 13;
            this.buttonDeleteArtistWallpaper.Text = "Remove Wallpaper";
            this.buttonDeleteArtistWallpaper.UseVisualStyleBackColor = true;
            this.buttonDeleteArtistWallpaper.Click += new System.EventHandler(this.buttonDeleteArtistWallpaper_Click);
            // 
            // buttonPosArtistwallpaperUp
            // 
            this.buttonPosArtistwallpaperUp.Enabled = false;
            this.buttonPosArtistwallpaperUp.Location = new System.Drawing.Point(876, 398);
            this.buttonPosArtistwallpaperUp.Name = "buttonPosArtistwallpaperUp";
            this.buttonPosArtistwallpaperUp.Size = new System.Drawing.Size(56, 30);
            this.buttonPosArtistwallpaperUp.TabIndex = 14;
            this.buttonPosArtistwallpaperUp.Text = "Up";
            this.buttonPosArtistwallpaperUp.UseVisualStyleBackColor = true;
            this.buttonPosArtistwallpaperUp.Click += new System.EventHandler(this.buttonPosArtistwallpaperUp_Click);
            // 
            // buttonPosArtistwallpaperDown
            // 
            this.buttonPosArtistwallpaperDown.Enabled = false;
            this.buttonPosArtistwallpaperDown.Location = new System.Drawing.Point(876, 434);
            this.buttonPosArtistwallpaperDown.Name = "buttonPosArtistwallpaperDown";
            this.buttonPosArtistwallpaperDown.Size = new System.Drawing.Size(56, 30);
            this.buttonPosArtistwallpaperDown.TabIndex = 15;
            this.buttonPosArtistwallpaperDown.Text = "Down";
            this.buttonPosArtistwallpaperDown.UseVisualStyleBackColor = true;
            this.buttonPosArtistwallpaperDown.Click += new System.EventHandler(this.buttonPosArtistwallpaperDown_Click);
            // 
            // imageListWallpaper
            // 
            this.imageListWallpaper.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListWallpaper.ImageSize = new System.Drawing.Size(256, 144);
            this.imageListWallpaper.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "JPG|*.jpg|PNG|*.png|BMP|*.bmp|Gif|*.gif";
            // 
            // FrmEditArtist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 484);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonFindDescription);
            this.Controls.Add(this.textBoxBio);
            this.Controls.Add(this.pictureBoxPortrait);
            this.Controls.Add(this.buttonChangeImage);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.textBoxNewGenre);
            this.Controls.Add(this.buttonAddToThisGenre);
            this.Controls.Add(this.listViewImageWallPaper);
            this.Controls.Add(this.buttonFindWallpaper);
            this.Controls.Add(this.buttonFindWithGoogle);
            this.Controls.Add(this.buttonAddArtistwallpaper);
            this.Controls.Add(this.buttonDeleteArtistWallpaper);
            this.Controls.Add(this.buttonPosArtistwallpaperUp);
            this.Controls.Add(this.buttonPosArtistwallpaperDown);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEditArtist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Artist";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmEditArtist_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortrait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Button buttonFindDescription;
        private System.Windows.Forms.TextBox textBoxBio;
        private System.Windows.Forms.PictureBox pictureBoxPortrait;
        private System.Windows.Forms.Button buttonChangeImage;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.TextBox textBoxNewGenre;
        private System.Windows.Forms.Button buttonAddToThisGenre;
        private System.Windows.Forms.ListView listViewImageWallPaper;
        private System.Windows.Forms.Button buttonFindWallpaper;
        private System.Windows.Forms.Button buttonFindWithGoogle;
        private System.Windows.Forms.Button buttonAddArtistwallpaper;
        private System.Windows.Forms.Button buttonDeleteArtistWallpaper;
        private System.Windows.Forms.Button buttonPosArtistwallpaperUp;
        private System.Windows.Forms.Button buttonPosArtistwallpaperDown;
        private System.Windows.Forms.ImageList imageListWallpaper;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
