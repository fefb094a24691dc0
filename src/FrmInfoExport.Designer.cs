namespace MyDuneMusic
{
    partial class FrmInfoExport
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
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelProgressBar1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelProgressBar2 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxInfo
            // 
            this.pictureBoxInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxInfo.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxInfo.TabIndex = 0;
            this.pictureBoxInfo.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(124, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(364, 100);
            this.label1.TabIndex = 1;
            // 
            // labelProgressBar1
            // 
            this.labelProgressBar1.AutoEllipsis = true;
            this.labelProgressBar1.Location = new System.Drawing.Point(12, 124);
            this.labelProgressBar1.Name = "labelProgressBar1";
            this.labelProgressBar1.Size = new System.Drawing.Size(476, 16);
            this.labelProgressBar1.TabIndex = 2;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 143);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(476, 20);
            this.progressBar1.TabIndex = 3;
            // 
            // labelProgressBar2
            // 
            this.labelProgressBar2.AutoEllipsis = true;
            this.labelProgressBar2.Location = new System.Drawing.Point(12, 172);
            this.labelProgressBar2.Name = "labelProgressBar2";
            this.labelProgressBar2.Size = new System.Drawing.Size(476, 16);
            this.labelProgressBar2.TabIndex = 4;
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(12, 191);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(476, 20);
            this.progressBar2.TabIndex = 5;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(388, 222);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FrmInfoExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(500, 262);
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelProgressBar1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.labelProgressBar2);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInfoExport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MyDuneMusic";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmInfoExport_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.PictureBox pictureBoxInfo;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label labelProgressBar1;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Label labelProgressBar2;
        public System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Button buttonCancel;
    }
}
