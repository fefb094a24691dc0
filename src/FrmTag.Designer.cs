namespace MyDuneMusic
{
    partial class FrmTag
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkBoxAlbum = new System.Windows.Forms.CheckBox();
            this.textBoxAlbum = new System.Windows.Forms.TextBox();
            this.checkBoxTitle = new System.Windows.Forms.CheckBox();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.checkBoxArtists = new System.Windows.Forms.CheckBox();
            this.textBoxArtists = new System.Windows.Forms.TextBox();
            this.checkBoxGenres = new System.Windows.Forms.CheckBox();
            this.textBoxGenres = new System.Windows.Forms.TextBox();
            this.checkBoxCompilation = new System.Windows.Forms.CheckBox();
            this.checkBoxImage = new System.Windows.Forms.CheckBox();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.labelFiles = new System.Windows.Forms.Label();
            this.listBoxFiles = new System.Windows.Forms.ListBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxAlbum
            // 
            this.checkBoxAlbum.AutoSize = true;
            this.checkBoxAlbum.Location = new System.Drawing.Point(12, 14);
            this.checkBoxAlbum.Name = "checkBoxAlbum";
            this.checkBoxAlbum.TabIndex = 0;
            this.checkBoxAlbum.Text = "Album:";
            this.checkBoxAlbum.UseVisualStyleBackColor = true;
            // 
            // textBoxAlbum
            // 
            this.textBoxAlbum.Location = new System.Drawing.Point(100, 12);
            this.textBoxAlbum.Name = "textBoxAlbum";
            this.textBoxAlbum.Size = new System.Drawing.Size(380, 20);
            this.textBoxAlbum.TabIndex = 1;
            // 
            // checkBoxTitle
            // 
            this.checkBoxTitle.AutoSize = true;
            this.checkBoxTitle.Location = new System.Drawing.Point(12, 40);
            this.checkBoxTitle.Name = "checkBoxTitle";
            this.checkBoxTitle.TabIndex = 2;
            this.checkBoxTitle.Text = "Title:";
            this.checkBoxTitle.UseVisualStyleBackColor = true;
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(100, 38);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(380, 20);
            this.textBoxTitle.TabIndex = 3;
            // 
            // checkBoxArtists
            // 
            this.checkBoxArtists.AutoSize = true;
            this.checkBoxArtists.Location = new System.Drawing.Point(12, 66);
            this.checkBoxArtists.Name = "checkBoxArtists";
            this.checkBoxArtists.TabIndex = 4;
            this.checkBoxArtists.Text = "Artists:";
            this.checkBoxArtists.UseVisualStyleBackColor = true;
            // 
            // textBoxArtists
            // 
            this.textBoxArtists.Location = new System.Drawing.Point(100, 64);
            this.textBoxArtists.Name = "textBoxArtists";
            this.textBoxArtists.ReadOnly = true;
            this.textBoxArtists.Size = new System.Drawing.Size(380, 20);
            this.textBoxArtists.TabIndex = 5;
            // 
            // checkBoxGenres
            // 
            this.checkBoxGenres.AutoSize = true;
            this.checkBoxGenres.Location = new System.Drawing.Point(12, 92);
            this.checkBoxGenres.Name = "checkBoxGenres";
            this.checkBoxGenres.TabIndex = 6;
            this.checkBoxGenres.Text = "Genres:";
            this.checkBoxGenres.UseVisualStyleBackColor = true;
            // 
            // textBoxGenres
            // 
            this.textBoxGenres.Location = new System.Drawing.Point(100, 90);
            this.textBoxGenres.Name = "textBoxGenres";
            this.textBoxGenres.Size = new System.Drawing.Size(380, 20);
            this.textBoxGenres.TabIndex = 7;
            // 
            // checkBoxCompilation
            // 
            this.checkBoxCompilation.AutoSize = true;
            this.checkBoxCompilation.Location = new System.Drawing.Point(100, 116);
            this.checkBoxCompilation.Name = "checkBoxCompilation";
            this.checkBoxCompilation.TabIndex = 8;
            this.checkBoxCompilation.Text = "Compilation";
            this.checkBoxCompilation.UseVisualStyleBackColor = true;
            // 
            // checkBoxImage
            // 
            this.checkBoxImage.AutoSize = true;
            this.checkBoxImage.Location = new System.Drawing.Point(12, 144);
            this.checkBoxImage.Name = "checkBoxImage";
            this.checkBoxImage.TabIndex = 9;
            this.checkBoxImage.Text = "Cover:";
            this.checkBoxImage.UseVisualStyleBackColor = true;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxImage.Location = new System.Drawing.Point(100, 142);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxImage.TabIndex = 10;
            this.pictureBoxImage.TabStop = false;
            // 
            // labelFiles
            // 
            this.labelFiles.AutoSize = true;
            this.labelFiles.Location = new System.Drawing.Point(12, 218);
            this.labelFiles.Name = "labelFiles";
            this.labelFiles.Size = new System.Drawing.Size(31, 13);
            this.labelFiles.TabIndex = 11;
            this.labelFiles.Text = "Files:";
            // 
            // listBoxFiles
            // 
            this.listBoxFiles.HorizontalScrollbar = true;
            this.listBoxFiles.Location = new System.Drawing.Point(12, 236);
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.Size = new System.Drawing.Size(468, 95);
            this.listBoxFiles.TabIndex = 12;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(260, 343);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(107, 34);
            this.buttonOk.TabIndex = 13;
            this.buttonOk.Text = "Tag Files";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(373, 343);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(107, 34);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FrmTag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(492, 389);
            this.Controls.Add(this.checkBoxAlbum);
            this.Controls.Add(this.textBoxAlbum);
            this.Controls.Add(this.checkBoxTitle);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.checkBoxArtists);
            this.Controls.Add(this.textBoxArtists);
            this.Controls.Add(this.checkBoxGenres);
            this.Controls.Add(this.textBoxGenres);
            this.Controls.Add(this.checkBoxCompilation);
            this.Controls.Add(this.checkBoxImage);
            this.Controls.Add(this.pictureBoxImage);
            this.Controls.Add(this.labelFiles);
            this.Controls.Add(this.listBoxFiles);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTag";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tag Files";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox checkBoxAlbum;
        private System.Windows.Forms.TextBox textBoxAlbum;
        private System.Windows.Forms.CheckBox checkBoxTitle;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.CheckBox checkBoxArtists;
        private System.Windows.Forms.TextBox textBoxArtists;
        private System.Windows.Forms.CheckBox checkBoxGenres;
        private System.Windows.Forms.TextBox textBoxGenres;
        private System.Windows.Forms.CheckBox checkBoxCompilation;
        private System.Windows.Forms.CheckBox checkBoxImage;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.Label labelFiles;
        private System.Windows.Forms.ListBox listBoxFiles;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
