namespace MyDuneMusic
{
    partial class FrmEditSong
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditSong));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxSong = new System.Windows.Forms.TextBox();
            this.labelAlbum = new System.Windows.Forms.Label();
            this.listBoxFile = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonChangeAlbum = new System.Windows.Forms.Button();
            this.listBoxOtherAlbums = new System.Windows.Forms.ListBox();
            this.listBoxArtist = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonAddArtist = new System.Windows.Forms.Button();
            this.buttonDeleteArtist = new System.Windows.Forms.Button();
            this.textBoxGenres = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.listBoxAddArtist = new System.Windows.Forms.ListBox();
            this.button1PlayOnDune = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.pictureBoxAlbum = new System.Windows.Forms.PictureBox();
            this.buttonTagFiles = new System.Windows.Forms.Button();
            this.buttonOpenInExplorer = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlbum)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(479, 418);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(107, 34);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "Update";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(592, 418);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(107, 34);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxSong
            // 
            this.textBoxSong.Location = new System.Drawing.Point(12, 12);
            this.textBoxSong.Name = "textBoxSong";
            this.textBoxSong.Size = new System.Drawing.Size(512, 20);
            this.textBoxSong.TabIndex = 8;
            // 
            // labelAlbum
            // 
            this.labelAlbum.AutoSize = true;
            this.labelAlbum.Location = new System.Drawing.Point(12, 45);
            this.labelAlbum.Name = "labelAlbum";
            this.labelAlbum.Size = new System.Drawing.Size(45, 13);
            this.labelAlbum.TabIndex = 9;
            this.labelAlbum.Text = "Album : ";
            // 
            // listBoxFile
            // 
            this.listBoxFile.FormattingEnabled = true;
            this.listBoxFile.Location = new System.Drawing.Point(49, 282);
            this.listBoxFile.Name = "listBoxFile";
            this.listBoxFile.Size = new System.Drawing.Size(650, 69);
            this.listBoxFile.TabIndex = 10;
            this.listBoxFile.SelectedIndexChanged += new System.EventHandler(this.listBoxFile_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 282);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Files:";
            // 
            // buttonChangeAlbum
            // 
            this.buttonChangeAlbum.Location = new System.Drawing.Point(15, 71);
            this.buttonChangeAlbum.Name = "buttonChangeAlbum";
            this.buttonChangeAlbum.Size = new System.Drawing.Size(144, 23);
            this.buttonChangeAlbum.TabIndex = 12;
            this.buttonChangeAlbum.Text = "Change Album...";
            this.buttonChangeAlbum.UseVisualStyleBackColor = true;
            this.buttonChangeAlbum.Click += new System.EventHandler(this.buttonChangeAlbum_Click);
            // 
            // listBoxOtherAlbums
            // 
            this.listBoxOtherAlbums.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxOtherAlbums.FormattingEnabled = true;
            this.listBoxOtherAlbums.ItemHeight = 20;
            this.listBoxOtherAlbums.Location = new System.Drawing.Point(165, 71);
            this.listBoxOtherAlbums.Name = "listBoxOtherAlbums";
            this.listBoxOtherAlbums.Size = new System.Drawing.Size(330, 384);
            this.listBoxOtherAlbums.TabIndex = 13;
            this.listBoxOtherAlbums.Visible = false;
            this.listBoxOtherAlbums.SelectedIndexChanged += new System.EventHandler(this.listBoxOtherAlbums_SelectedIndexChanged);
            this.listBoxOtherAlbums.Leave += new System.EventHandler(this.listBoxOtherAlbums_Leave);
            this.listBoxOtherAlbums.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxOtherAlbums_MouseDoubleClick);
            // 
            // listBoxArtist
            // 
            this.listBoxArtist.FormattingEnabled = true;
            this.listBoxArtist.Location = new System.Drawing.Point(501, 45);
            this.listBoxArtist.Name = "listBoxArtist";
            this.listBoxArtist.Size = new System.Drawing.Size(199, 95);
            this.listBoxArtist.TabIndex = 14;
            this.listBoxArtist.SelectedIndexChanged += new System.EventHandler(this.listBoxArtist_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(436, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Artists :";
            // 
            // buttonAddArtist
            // 
            this.buttonAddArtist.Location = new System.Drawing.Point(603, 146);
            this.buttonAddArtist.Name = "buttonAddArtist";
            this.buttonAddArtist.Size = new System.Drawing.Size(96, 28);
            this.buttonAddArtist.TabIndex = 16;
            this.buttonAddArtist.Text = "Add Artist";
            this.buttonAddArtist.UseVisualStyleBackColor = true;
            this.buttonAddArtist.Click += new System.EventHandler(this.buttonAddArtist_Click);
            // 
            // buttonDeleteArtist
            // 
            this.buttonDeleteArtist.Enabled = false;
            this.buttonDeleteArtist.Location = new System.Drawing.Point(501, 146);
            this.buttonDeleteArtist.Name = "buttonDeleteArtist";
            this.buttonDeleteArtist.Size = new System.Drawing.Size(96, 28);
            this.buttonDeleteArtist.TabIndex = 17;
            this.buttonDeleteArtist.Text = "Delete Artist";
            this.buttonDeleteArtist.UseVisualStyleBackColor = true;
            this.buttonDeleteArtist.Click += new System.EventHandler(this.buttonDeleteArtist_Click);
            // 
            // textBoxGenres
            // 
            this.textBoxGenres.Location = new System.Drawing.Point(498, 196);
            this.textBoxGenres.Multiline = true;
            this.textBoxGenres.Name = "textBoxGenres";
            this.textBoxGenres.Size = new System.Drawing.Size(201, 57);
            this.textBoxGenres.TabIndex = 18;
            this.textBoxGenres.TextChanged += new System.EventHandler(this.textBoxGenres_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(436, 199);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Genre :";
            // 
            // listBoxAddArtist
            // 
            this.listBoxAddArtist.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxAddArtist.FormattingEnabled = true;
            this.listBoxAddArtist.ItemHeight = 20;
            this.listBoxAddArtist.Location = new System.Drawing.Point(365, 146);
            this.listBoxAddArtist.Name = "listBoxAddArtist";
            this.listBoxAddArtist.Size = new System.Drawing.Size(232, 304);
            this.listBoxAddArtist.TabIndex = 20;
            this.listBoxAddArtist.Visible = false;
            this.listBoxAddArtist.SelectedIndexChanged += new System.EventHandler(this.listBoxAddArtist_SelectedIndexChanged);
            this.listBoxAddArtist.Leave += new System.EventHandler(this.listBoxAddArtist_Leave);
            this.listBoxAddArtist.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxAddArtist_MouseDoubleClick);
            // 
            // button1PlayOnDune
            // 
            this.button1PlayOnDune.Enabled = false;
            this.button1PlayOnDune.Image = ((System.Drawing.Image)(resources.GetObject("button1PlayOnDune.Image")));
            this.button1PlayOnDune.Location = new System.Drawing.Point(49, 357);
            this.button1PlayOnDune.Name = "button1PlayOnDune";
            this.button1PlayOnDune.Size = new System.Drawing.Size(60, 60);
            this.button1PlayOnDune.TabIndex = 21;
            this.button1PlayOnDune.UseVisualStyleBackColor = true;
            this.button1PlayOnDune.Click += new System.EventHandler(this.button1PlayOnDune_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Image = ((System.Drawing.Image)(resources.GetObject("buttonStop.Image")));
            this.buttonStop.Location = new System.Drawing.Point(115, 357);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(60, 60);
            this.buttonStop.TabIndex = 22;
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // pictureBoxAlbum
            // 
            this.pictureBoxAlbum.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxAlbum.Location = new System.Drawing.Point(15, 100);
            this.pictureBoxAlbum.Name = "pictureBoxAlbum";
            this.pictureBoxAlbum.Size = new System.Drawing.Size(160, 160);
            this.pictureBoxAlbum.TabIndex = 23;
            this.pictureBoxAlbum.TabStop = false;
            // 
            // buttonTagFiles
            // 
            this.buttonTagFiles.Location = new System.Drawing.Point(49, 423);
            this.buttonTagFiles.Name = "buttonTagFiles";
            this.buttonTagFiles.Size = new System.Drawing.Size(78, 23);
            this.buttonTagFiles.TabIndex = 24;
            this.buttonTagFiles.Text = "Tag Files...";
            this.buttonTagFiles.UseVisualStyleBackColor = true;
            this.buttonTagFiles.Click += new System.EventHandler(this.buttonTagFiles_Click);
            // 
            // buttonOpenInExplorer
            // 
            this.buttonOpenInExplorer.Enabled = false;
            this.buttonOpenInExplorer.Location = new System.Drawing.Point(133, 424);
            this.buttonOpenInExplorer.Name = "buttonOpenInExplorer";
            this.buttonOpenInExplorer.Size = new System.Drawing.Size(140, 22);
            this.buttonOpenInExplorer.TabIndex = 25;
            this.buttonOpenInExplorer.Text = "Open in Explorer...";
            this.buttonOpenInExplorer.UseVisualStyleBackColor = true;
            this.buttonOpenInExplorer.Click += new System.EventHandler(this.buttonOpenInExplorer_Click);
            // 
            // FrmEditSong
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 464);
            this.Controls.Add(this.listBoxAddArtist);
            this.Controls.Add(this.listBoxOtherAlbums);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxGenres);
            this.Controls.Add(this.buttonDeleteArtist);
            this.Controls.Add(this.buttonAddArtist);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listBoxArtist);
            this.Controls.Add(this.buttonChangeAlbum);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBoxFile);
            this.Controls.Add(this.labelAlbum);
            this.Controls.Add(this.textBoxSong);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.button1PlayOnDune);
            this.Controls.Add(this.pictureBoxAlbum);
            this.Controls.Add(this.buttonTagFiles);
            this.Controls.Add(this.buttonOpenInExplorer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEditSong";
            this.Text = "Edit Song";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmEditSong_FormClosing);
            this.Load += new System.EventHandler(this.FrmEditSong_Load);
            this.Click += new System.EventHandler(this.FrmEditSong_Click);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FrmEditSong_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAlbum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxSong;
        private System.Windows.Forms.Label labelAlbum;
        private System.Windows.Forms.ListBox listBoxFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonChangeAlbum;
        private System.Windows.Forms.ListBox listBoxOtherAlbums;
        private System.Windows.Forms.ListBox listBoxArtist;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonAddArtist;
        private System.Windows.Forms.Button buttonDeleteArtist;
        private System.Windows.Forms.TextBox textBoxGenres;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox listBoxAddArtist;
        private System.Windows.Forms.Button button1PlayOnDune;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.PictureBox pictureBoxAlbum;
        private System.Windows.Forms.Button buttonTagFiles;
        private System.Windows.Forms.Button buttonOpenInExplorer;
    }
}
