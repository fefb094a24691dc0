namespace MyDuneMusic
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.scanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanExportToolStripMenuScanAndExport = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.donationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewInfo = new System.Windows.Forms.TreeView();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.groupBoxEditTemplate = new System.Windows.Forms.GroupBox();
            this.tabControlTemplate = new System.Windows.Forms.TabControl();
            this.tabPageItemsArea = new System.Windows.Forms.TabPage();
            this.tabPageInfoArea = new System.Windows.Forms.TabPage();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.tabPageName = new System.Windows.Forms.TabPage();
            this.tabPageInfo = new System.Windows.Forms.TabPage();
            this.labelAreaX = new System.Windows.Forms.Label();
            this.numericUpDownAreaX = new System.Windows.Forms.NumericUpDown();
            this.labelAreaY = new System.Windows.Forms.Label();
            this.numericUpDownAreaY = new System.Windows.Forms.NumericUpDown();
            this.labelAreaWidth = new System.Windows.Forms.Label();
            this.numericUpDownAreaWidth = new System.Windows.Forms.NumericUpDown();
            this.labelAreaHeight = new System.Windows.Forms.Label();
            this.numericUpDownAreaHeight = new System.Windows.Forms.NumericUpDown();
            this.labelAreaCols = new System.Windows.Forms.Label();
            this.numericUpDownAreaCols = new System.Windows.Forms.NumericUpDown();
            this.labelAreaRows = new System.Windows.Forms.Label();
            this.numericUpDownAreaRows = new System.Windows.Forms.NumericUpDown();
            this.labelAreaPaddingTop = new System.Windows.Forms.Label();
            this.numericUpDownAreaPaddingTop = new System.Windows.Forms.NumericUpDown();
            this.labelAreaPaddingBottom = new System.Windows.Forms.Label();
            this.numericUpDownAreaPaddingBottom = new System.Windows.Forms.NumericUpDown();
            this.labelAreaPaddingLeft = new System.Windows.Forms.Label();
            this.numericUpDownAreaPaddingLeft = new System.Windows.Forms.NumericUpDown();
            this.labelAreaPaddingRight = new System.Windows.Forms.Label();
            this.numericUpDownAreaPaddingRight = new System.Windows.Forms.NumericUpDown();
            this.labelAreaIcon_scale_factor = new System.Windows.Forms.Label();
            this.numericUpDownAreaIcon_scale_factor = new System.Windows.Forms.NumericUpDown();
            this.labelAreaIcon_sel_scale_factor = new System.Windows.Forms.Label();
            this.numericUpDownAreaIcon_sel_scale_factor = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAreaSelection_Box = new System.Windows.Forms.CheckBox();
            this.checkBoxAreaBox_background = new System.Windows.Forms.CheckBox();
            this.InfoArealabelX = new System.Windows.Forms.Label();
            this.InfoAreanumericUpDownX = new System.Windows.Forms.NumericUpDown();
            this.InfoArealabelY = new System.Windows.Forms.Label();
            this.InfoAreanumericUpDownY = new System.Windows.Forms.NumericUpDown();
            this.InfoArealabelWidth = new System.Windows.Forms.Label();
            this.InfoAreanumericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.InfoArealabelHeight = new System.Windows.Forms.Label();
            this.InfoAreanumericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.ImagelabelX = new System.Windows.Forms.Label();
            this.ImagenumericUpDownX = new System.Windows.Forms.NumericUpDown();
            this.ImagelabelY = new System.Windows.Forms.Label();
            this.ImagenumericUpDownY = new System.Windows.Forms.NumericUpDown();
            this.ImagelabelWidth = new System.Windows.Forms.Label();
            this.ImagenumericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.ImagelabelHeight = new System.Windows.Forms.Label();
            this.ImagenumericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.NamelabelX = new System.Windows.Forms.Label();
            this.NamenumericUpDownX = new System.Windows.Forms.NumericUpDown();
            this.NamelabelY = new System.Windows.Forms.Label();
            this.NamenumericUpDownY = new System.Windows.Forms.NumericUpDown();
            this.NamelabelWidth = new System.Windows.Forms.Label();
            this.NamenumericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.NamelabelHeight = new System.Windows.Forms.Label();
            this.NamenumericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.NamelabelSize = new System.Windows.Forms.Label();
            this.NamenumericUpDownSize = new System.Windows.Forms.NumericUpDown();
            this.NamelabelShadow = new System.Windows.Forms.Label();
            this.NamenumericUpDownShadow = new System.Windows.Forms.NumericUpDown();
            this.NamelabelColor = new System.Windows.Forms.Label();
            this.NamepanelColor = new System.Windows.Forms.Panel();
            this.NamelabelColorShadow = new System.Windows.Forms.Label();
            this.NamepanelColorShadow = new System.Windows.Forms.Panel();
            this.InfolabelX = new System.Windows.Forms.Label();
            this.InfonumericUpDownX = new System.Windows.Forms.NumericUpDown();
            this.InfolabelY = new System.Windows.Forms.Label();
            this.InfonumericUpDownY = new System.Windows.Forms.NumericUpDown();
            this.InfolabelWidth = new System.Windows.Forms.Label();
            this.InfonumericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.InfolabelHeight = new System.Windows.Forms.Label();
            this.InfonumericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.InfolabelSize = new System.Windows.Forms.Label();
            this.InfonumericUpDownSize = new System.Windows.Forms.NumericUpDown();
            this.InfolabelShadow = new System.Windows.Forms.Label();
            this.InfonumericUpDownShadow = new System.Windows.Forms.NumericUpDown();
            this.InfolabelColor = new System.Windows.Forms.Label();
            this.InfopanelColor = new System.Windows.Forms.Panel();
            this.InfolabelColorShadow = new System.Windows.Forms.Label();
            this.InfopanelColorShadow = new System.Windows.Forms.Panel();
            this.groupBoxInfoTrack = new System.Windows.Forms.GroupBox();
            this.labelInfoAlbum = new System.Windows.Forms.Label();
            this.labelInfoArtists = new System.Windows.Forms.Label();
            this.labelInfoGenres = new System.Windows.Forms.Label();
            this.labelInfoNbFiles = new System.Windows.Forms.Label();
            this.pictureBoxAlbum = new System.Windows.Forms.PictureBox();
            this.listBoxFile = new System.Windows.Forms.ListBox();
            this.groupBoxInfoGenre = new System.Windows.Forms.GroupBox();
            this.listBoxTracks = new System.Windows.Forms.ListBox();
            this.buttonViewTrack = new System.Windows.Forms.Button();
            this.buttonDeleteGenre = new System.Windows.Forms.Button();
            this.labelNewGenre = new System.Windows.Forms.Label();
            this.textBoxNewGenre = new System.Windows.Forms.TextBox();
            this.buttonAddNewGenreToFile = new System.Windows.Forms.Button();
            this.buttonMoveFilesToGenre = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.groupBoxPreview.SuspendLayout();
            this.groupBoxEditTemplate.SuspendLayout();
            this.tabControlTemplate.SuspendLayout();
            this.tabPageItemsArea.SuspendLayout();
            this.tabPageInfoArea.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.tabPageName.SuspendLayout();
            this.tabPageInfo.SuspendLayout();
            this.groupBoxInfoTrack.SuspendLayout();
            this.groupBoxInfoGenre.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.scanExportToolStripMenuScanAndExport,
            this.editToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.donationToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1280, 24);
            // 
            // scanToolStripMenuItem
            // 
            this.scanToolStripMenuItem.Name = "scanToolStripMenuItem";
            this.scanToolStripMenuItem.Text = "Scan";
            this.scanToolStripMenuItem.Click += new System.EventHandler(this.scanToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "Export to Dune";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // scanExportToolStripMenuScanAndExport
            // 
            this.scanExportToolStripMenuScanAndExport.Name = "scanExportToolStripMenuScanAndExport";
            this.scanExportToolStripMenuScanAndExport.Text = "Scan and Export";
            this.scanExportToolStripMenuScanAndExport.Click += new System.EventHandler(this.scanExportToolStripMenuScanAndExport_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Image = global::MyDuneMusic.Properties.Resources.Edit;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Visible = false;
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // donationToolStripMenuItem
            // 
            this.donationToolStripMenuItem.Image = global::MyDuneMusic.Properties.Resources.donateOut;
            this.donationToolStripMenuItem.Name = "donationToolStripMenuItem";
            this.donationToolStripMenuItem.Text = "Donation";
            this.donationToolStripMenuItem.Click += new System.EventHandler(this.donationToolStripMenuItem_Click);
            // 
            // treeViewInfo
            // 
            this.treeViewInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewInfo.HideSelection = false;
            this.treeViewInfo.ImageIndex = 0;
            this.treeViewInfo.ImageList = this.imageListTree;
            this.treeViewInfo.Location = new System.Drawing.Point(0, 24);
            this.treeViewInfo.Name = "treeViewInfo";
            this.treeViewInfo.PathSeparator = "\\";
            this.treeViewInfo.SelectedImageIndex = 0;
            this.treeViewInfo.ShowNodeToolTips = true;
            this.treeViewInfo.Size = new System.Drawing.Size(360, 736);
            this.treeViewInfo.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewInfo_AfterSelect);
            // 
            // imageListTree
            // 
            this.imageListTree.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.MyDuneHDMusic); // 0 Menu
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.Workers); // 1 Artist
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.EcouteMusic); // 2 Album
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.MyDuneHDMusic); // 3 Compilation
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.Settings); // 4 Genre
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.EcouteMusic); // 5 Track
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.Edit); // 6 Artist without picture
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.Edit); // 7 Album without cover
            this.imageListTree.Images.Add(global::MyDuneMusic.Properties.Resources.Edit); // 8 Compilation without cover
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Controls.Add(this.pictureBoxPreview);
            this.groupBoxPreview.Location = new System.Drawing.Point(366, 27);
            this.groupBoxPreview.Name = "groupBoxPreview";
            this.groupBoxPreview.Size = new System.Drawing.Size(908, 516);
            this.groupBoxPreview.Text = "Preview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxPreview.Location = new System.Drawing.Point(22, 20);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(864, 486);
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // groupBoxEditTemplate
            // 
            this.groupBoxEditTemplate.Controls.Add(this.tabControlTemplate);
            this.groupBoxEditTemplate.Location = new System.Drawing.Point(366, 545);
            this.groupBoxEditTemplate.Name = "groupBoxEditTemplate";
            this.groupBoxEditTemplate.Size = new System.Drawing.Size(908, 209);
            this.groupBoxEditTemplate.Text = "Edit Template";
            // 
            // tabControlTemplate
            // 
            this.tabControlTemplate.Controls.Add(this.tabPageItemsArea);
            this.tabControlTemplate.Controls.Add(this.tabPageInfoArea);
            this.tabControlTemplate.Controls.Add(this.tabPageImage);
            this.tabControlTemplate.Controls.Add(this.tabPageName);
            this.tabControlTemplate.Controls.Add(this.tabPageInfo);
            this.tabControlTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlTemplate.Name = "tabControlTemplate";
            this.tabControlTemplate.SelectedIndexChanged += new System.EventHandler(this.tabControlTemplate_SelectedIndexChanged);
            // 
            // tabPageItemsArea
            // 
            this.tabPageItemsArea.Controls.Add(this.labelAreaX);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaX);
            this.tabPageItemsArea.Controls.Add(this.labelAreaY);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaY);
            this.tabPageItemsArea.Controls.Add(this.labelAreaWidth);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaWidth);
            this.tabPageItemsArea.Controls.Add(this.labelAreaHeight);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaHeight);
            this.tabPageItemsArea.Controls.Add(this.labelAreaCols);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaCols);
            this.tabPageItemsArea.Controls.Add(this.labelAreaRows);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaRows);
            this.tabPageItemsArea.Controls.Add(this.labelAreaPaddingTop);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaPaddingTop);
            this.tabPageItemsArea.Controls.Add(this.labelAreaPaddingBottom);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaPaddingBottom);
            this.tabPageItemsArea.Controls.Add(this.labelAreaPaddingLeft);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaPaddingLeft);
            this.tabPageItemsArea.Controls.Add(this.labelAreaPaddingRight);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaPaddingRight);
            this.tabPageItemsArea.Controls.Add(this.labelAreaIcon_scale_factor);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaIcon_scale_factor);
            this.tabPageItemsArea.Controls.Add(this.labelAreaIcon_sel_scale_factor);
            this.tabPageItemsArea.Controls.Add(this.numericUpDownAreaIcon_sel_scale_factor);
            this.tabPageItemsArea.Controls.Add(this.checkBoxAreaSelection_Box);
            this.tabPageItemsArea.Controls.Add(this.checkBoxAreaBox_background);
            this.tabPageItemsArea.Name = "tabPageItemsArea";
            this.tabPageItemsArea.Text = "Items Area";
            // 
            // labelAreaX
            // 
            this.labelAreaX.AutoSize = true;
            this.labelAreaX.Location = new System.Drawing.Point(8, 6);
            this.labelAreaX.Name = "labelAreaX";
            this.labelAreaX.Text = "X";
            // 
            // numericUpDownAreaX
            // 
            this.numericUpDownAreaX.Location = new System.Drawing.Point(8, 22);
            this.numericUpDownAreaX.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaX.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaX.Name = "numericUpDownAreaX";
            this.numericUpDownAreaX.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaX.ValueChanged += new System.EventHandler(this.numericUpDownAreaX_ValueChanged_1);
            // 
            // labelAreaY
            // 
            this.labelAreaY.AutoSize = true;
            this.labelAreaY.Location = new System.Drawing.Point(118, 6);
            this.labelAreaY.Name = "labelAreaY";
            this.labelAreaY.Text = "Y";
            // 
            // numericUpDownAreaY
            // 
            this.numericUpDownAreaY.Location = new System.Drawing.Point(118, 22);
            this.numericUpDownAreaY.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaY.Name = "numericUpDownAreaY";
            this.numericUpDownAreaY.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaY.ValueChanged += new System.EventHandler(this.numericUpDownAreaY_ValueChanged_1);
            // 
            // labelAreaWidth
            // 
            this.labelAreaWidth.AutoSize = true;
            this.labelAreaWidth.Location = new System.Drawing.Point(228, 6);
            this.labelAreaWidth.Name = "labelAreaWidth";
            this.labelAreaWidth.Text = "Width";
            // 
            // numericUpDownAreaWidth
            // 
            this.numericUpDownAreaWidth.Location = new System.Drawing.Point(228, 22);
            this.numericUpDownAreaWidth.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaWidth.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaWidth.Name = "numericUpDownAreaWidth";
            this.numericUpDownAreaWidth.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaWidth.ValueChanged += new System.EventHandler(this.numericUpDownAreaWidth_ValueChanged_1);
            // 
            // labelAreaHeight
            // 
            this.labelAreaHeight.AutoSize = true;
            this.labelAreaHeight.Location = new System.Drawing.Point(338, 6);
            this.labelAreaHeight.Name = "labelAreaHeight";
            this.labelAreaHeight.Text = "Height";
            // 
            // numericUpDownAreaHeight
            // 
            this.numericUpDownAreaHeight.Location = new System.Drawing.Point(338, 22);
            this.numericUpDownAreaHeight.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaHeight.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaHeight.Name = "numericUpDownAreaHeight";
            this.numericUpDownAreaHeight.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaHeight.ValueChanged += new System.EventHandler(this.numericUpDownAreaHeight_ValueChanged_1);
            // 
            // labelAreaCols
            // 
            this.labelAreaCols.AutoSize = true;
            this.labelAreaCols.Location = new System.Drawing.Point(448, 6);
            this.labelAreaCols.Name = "labelAreaCols";
            this.labelAreaCols.Text = "Columns";
            // 
            // numericUpDownAreaCols
            // 
            this.numericUpDownAreaCols.Location = new System.Drawing.Point(448, 22);
            this.numericUpDownAreaCols.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaCols.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownAreaCols.Name = "numericUpDownAreaCols";
            this.numericUpDownAreaCols.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaCols.ValueChanged += new System.EventHandler(this.numericUpDownAreaCols_ValueChanged_1);
            // 
            // labelAreaRows
            // 
            this.labelAreaRows.AutoSize = true;
            this.labelAreaRows.Location = new System.Drawing.Point(558, 6);
            this.labelAreaRows.Name = "labelAreaRows";
            this.labelAreaRows.Text = "Rows";
            // 
            // numericUpDownAreaRows
            // 
            this.numericUpDownAreaRows.Location = new System.Drawing.Point(558, 22);
            this.numericUpDownAreaRows.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaRows.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownAreaRows.Name = "numericUpDownAreaRows";
            this.numericUpDownAreaRows.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaRows.ValueChanged += new System.EventHandler(this.numericUpDownAreaRows_ValueChanged_1);
            // 
            // labelAreaPaddingTop
            // 
            this.labelAreaPaddingTop.AutoSize = true;
            this.labelAreaPaddingTop.Location = new System.Drawing.Point(8, 50);
            this.labelAreaPaddingTop.Name = "labelAreaPaddingTop";
            this.labelAreaPaddingTop.Text = "Padding top";
            // 
            // numericUpDownAreaPaddingTop
            // 
            this.numericUpDownAreaPaddingTop.Location = new System.Drawing.Point(8, 66);
            this.numericUpDownAreaPaddingTop.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaPaddingTop.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaPaddingTop.Name = "numericUpDownAreaPaddingTop";
            this.numericUpDownAreaPaddingTop.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaPaddingTop.ValueChanged += new System.EventHandler(this.numericUpDownAreaPaddingTop_ValueChanged_1);
            // 
            // labelAreaPaddingBottom
            // 
            this.labelAreaPaddingBottom.AutoSize = true;
            this.labelAreaPaddingBottom.Location = new System.Drawing.Point(118, 50);
            this.labelAreaPaddingBottom.Name = "labelAreaPaddingBottom";
            this.labelAreaPaddingBottom.Text = "Padding bottom";
            // 
            // numericUpDownAreaPaddingBottom
            // 
            this.numericUpDownAreaPaddingBottom.Location = new System.Drawing.Point(118, 66);
            this.numericUpDownAreaPaddingBottom.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaPaddingBottom.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaPaddingBottom.Name = "numericUpDownAreaPaddingBottom";
            this.numericUpDownAreaPaddingBottom.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaPaddingBottom.ValueChanged += new System.EventHandler(this.numericUpDownAreaPaddingBottom_ValueChanged_1);
            // 
            // labelAreaPaddingLeft
            // 
            this.labelAreaPaddingLeft.AutoSize = true;
            this.labelAreaPaddingLeft.Location = new System.Drawing.Point(228, 50);
            this.labelAreaPaddingLeft.Name = "labelAreaPaddingLeft";
            this.labelAreaPaddingLeft.Text = "Padding left";
            // 
            // numericUpDownAreaPaddingLeft
            // 
            this.numericUpDownAreaPaddingLeft.Location = new System.Drawing.Point(228, 66);
            this.numericUpDownAreaPaddingLeft.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaPaddingLeft.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaPaddingLeft.Name = "numericUpDownAreaPaddingLeft";
            this.numericUpDownAreaPaddingLeft.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaPaddingLeft.ValueChanged += new System.EventHandler(this.numericUpDownAreaPaddingLeft_ValueChanged_1);
            // 
            // labelAreaPaddingRight
            // 
            this.labelAreaPaddingRight.AutoSize = true;
            this.labelAreaPaddingRight.Location = new System.Drawing.Point(338, 50);
            this.labelAreaPaddingRight.Name = "labelAreaPaddingRight";
            this.labelAreaPaddingRight.Text = "Padding right";
            // 
            // numericUpDownAreaPaddingRight
            // 
            this.numericUpDownAreaPaddingRight.Location = new System.Drawing.Point(338, 66);
            this.numericUpDownAreaPaddingRight.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.numericUpDownAreaPaddingRight.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaPaddingRight.Name = "numericUpDownAreaPaddingRight";
            this.numericUpDownAreaPaddingRight.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaPaddingRight.ValueChanged += new System.EventHandler(this.numericUpDownAreaPaddingRight_ValueChanged_1);
            // 
            // labelAreaIcon_scale_factor
            // 
            this.labelAreaIcon_scale_factor.AutoSize = true;
            this.labelAreaIcon_scale_factor.Location = new System.Drawing.Point(8, 94);
            this.labelAreaIcon_scale_factor.Name = "labelAreaIcon_scale_factor";
            this.labelAreaIcon_scale_factor.Text = "Icon scale";
            // 
            // numericUpDownAreaIcon_scale_factor
            // 
            this.numericUpDownAreaIcon_scale_factor.DecimalPlaces = 2;
            this.numericUpDownAreaIcon_scale_factor.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownAreaIcon_scale_factor.Location = new System.Drawing.Point(8, 110);
            this.numericUpDownAreaIcon_scale_factor.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownAreaIcon_scale_factor.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaIcon_scale_factor.Name = "numericUpDownAreaIcon_scale_factor";
            this.numericUpDownAreaIcon_scale_factor.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaIcon_scale_factor.ValueChanged += new System.EventHandler(this.numericUpDownAreaIcon_scale_factor_ValueChanged_1);
            // 
            // labelAreaIcon_sel_scale_factor
            // 
            this.labelAreaIcon_sel_scale_factor.AutoSize = true;
            this.labelAreaIcon_sel_scale_factor.Location = new System.Drawing.Point(118, 94);
            this.labelAreaIcon_sel_scale_factor.Name = "labelAreaIcon_sel_scale_factor";
            this.labelAreaIcon_sel_scale_factor.Text = "Selected icon scale";
            // 
            // numericUpDownAreaIcon_sel_scale_factor
            // 
            this.numericUpDownAreaIcon_sel_scale_factor.DecimalPlaces = 2;
            this.numericUpDownAreaIcon_sel_scale_factor.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownAreaIcon_sel_scale_factor.Location = new System.Drawing.Point(118, 110);
            this.numericUpDownAreaIcon_sel_scale_factor.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownAreaIcon_sel_scale_factor.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownAreaIcon_sel_scale_factor.Name = "numericUpDownAreaIcon_sel_scale_factor";
            this.numericUpDownAreaIcon_sel_scale_factor.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownAreaIcon_sel_scale_factor.ValueChanged += new System.EventHandler(this.numericUpDownAreaIcon_sel_scale_factor_ValueChanged_1);
            // 
            // checkBoxAreaSelection_Box
            // 
            this.checkBoxAreaSelection_Box.AutoSize = true;
            this.checkBoxAreaSelection_Box.Location = new System.Drawing.Point(228, 111);
            this.checkBoxAreaSelection_Box.Name = "checkBoxAreaSelection_Box";
            this.checkBoxAreaSelection_Box.Text = "Paint icon selection box";
            this.checkBoxAreaSelection_Box.CheckedChanged += new System.EventHandler(this.checkBoxAreaSelection_Box_CheckedChanged_1);
            // 
            // checkBoxAreaBox_background
            // 
            this.checkBoxAreaBox_background.AutoSize = true;
            this.checkBoxAreaBox_background.Location = new System.Drawing.Point(448, 111);
            this.checkBoxAreaBox_background.Name = "checkBoxAreaBox_background";
            this.checkBoxAreaBox_background.Text = "Paint content box background";
            this.checkBoxAreaBox_background.CheckedChanged += new System.EventHandler(this.checkBoxAreaBox_background_CheckedChanged_1);
            // 
            // tabPageInfoArea
            // 
            this.tabPageInfoArea.Controls.Add(this.InfoArealabelX);
            this.tabPageInfoArea.Controls.Add(this.InfoAreanumericUpDownX);
            this.tabPageInfoArea.Controls.Add(this.InfoArealabelY);
            this.tabPageInfoArea.Controls.Add(this.InfoAreanumericUpDownY);
            this.tabPageInfoArea.Controls.Add(this.InfoArealabelWidth);
            this.tabPageInfoArea.Controls.Add(this.InfoAreanumericUpDownWidth);
            this.tabPageInfoArea.Controls.Add(this.InfoArealabelHeight);
            this.tabPageInfoArea.Controls.Add(this.InfoAreanumericUpDownHeight);
            this.tabPageInfoArea.Name = "tabPageInfoArea";
            this.tabPageInfoArea.Text = "Info Area";
            // 
            // InfoArealabelX
            // 
            this.InfoArealabelX.AutoSize = true;
            this.InfoArealabelX.Location = new System.Drawing.Point(8, 6);
            this.InfoArealabelX.Name = "InfoArealabelX";
            this.InfoArealabelX.Text = "X";
            // 
            // InfoAreanumericUpDownX
            // 
            this.InfoAreanumericUpDownX.Location = new System.Drawing.Point(8, 22);
            this.InfoAreanumericUpDownX.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfoAreanumericUpDownX.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfoAreanumericUpDownX.Name = "InfoAreanumericUpDownX";
            this.InfoAreanumericUpDownX.Size = new System.Drawing.Size(90, 20);
            this.InfoAreanumericUpDownX.ValueChanged += new System.EventHandler(this.InfoAreanumericUpDownX_ValueChanged);
            // 
            // InfoArealabelY
            // 
            this.InfoArealabelY.AutoSize = true;
            this.InfoArealabelY.Location = new System.Drawing.Point(118, 6);
            this.InfoArealabelY.Name = "InfoArealabelY";
            this.InfoArealabelY.Text = "Y";
            // 
            // InfoAreanumericUpDownY
            // 
            this.InfoAreanumericUpDownY.Location = new System.Drawing.Point(118, 22);
            this.InfoAreanumericUpDownY.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfoAreanumericUpDownY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfoAreanumericUpDownY.Name = "InfoAreanumericUpDownY";
            this.InfoAreanumericUpDownY.Size = new System.Drawing.Size(90, 20);
            this.InfoAreanumericUpDownY.ValueChanged += new System.EventHandler(this.InfoAeranumericUpDownY_ValueChanged);
            // 
            // InfoArealabelWidth
            // 
            this.InfoArealabelWidth.AutoSize = true;
            this.InfoArealabelWidth.Location = new System.Drawing.Point(228, 6);
            this.InfoArealabelWidth.Name = "InfoArealabelWidth";
            this.InfoArealabelWidth.Text = "Width";
            // 
            // InfoAreanumericUpDownWidth
            // 
            this.InfoAreanumericUpDownWidth.Location = new System.Drawing.Point(228, 22);
            this.InfoAreanumericUpDownWidth.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfoAreanumericUpDownWidth.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfoAreanumericUpDownWidth.Name = "InfoAreanumericUpDownWidth";
            this.InfoAreanumericUpDownWidth.Size = new System.Drawing.Size(90, 20);
            this.InfoAreanumericUpDownWidth.ValueChanged += new System.EventHandler(this.InfoAreanumericUpDownWidth_ValueChanged);
            // 
            // InfoArealabelHeight
            // 
            this.InfoArealabelHeight.AutoSize = true;
            this.InfoArealabelHeight.Location = new System.Drawing.Point(338, 6);
            this.InfoArealabelHeight.Name = "InfoArealabelHeight";
            this.InfoArealabelHeight.Text = "Height";
            // 
            // InfoAreanumericUpDownHeight
            // 
            this.InfoAreanumericUpDownHeight.Location = new System.Drawing.Point(338, 22);
            this.InfoAreanumericUpDownHeight.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfoAreanumericUpDownHeight.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfoAreanumericUpDownHeight.Name = "InfoAreanumericUpDownHeight";
            this.InfoAreanumericUpDownHeight.Size = new System.Drawing.Size(90, 20);
            this.InfoAreanumericUpDownHeight.ValueChanged += new System.EventHandler(this.InfoAreanumericUpDownHeight_ValueChanged);
            // 
            // tabPageImage
            // 
            this.tabPageImage.Controls.Add(this.ImagelabelX);
            this.tabPageImage.Controls.Add(this.ImagenumericUpDownX);
            this.tabPageImage.Controls.Add(this.ImagelabelY);
            this.tabPageImage.Controls.Add(this.ImagenumericUpDownY);
            this.tabPageImage.Controls.Add(this.ImagelabelWidth);
            this.tabPageImage.Controls.Add(this.ImagenumericUpDownWidth);
            this.tabPageImage.Controls.Add(this.ImagelabelHeight);
            this.tabPageImage.Controls.Add(this.ImagenumericUpDownHeight);
            this.tabPageImage.Name = "tabPageImage";
            this.tabPageImage.Text = "Image";
            // 
            // ImagelabelX
            // 
            this.ImagelabelX.AutoSize = true;
            this.ImagelabelX.Location = new System.Drawing.Point(8, 6);
            this.ImagelabelX.Name = "ImagelabelX";
            this.ImagelabelX.Text = "Centre X";
            // 
            // ImagenumericUpDownX
            // 
            this.ImagenumericUpDownX.Location = new System.Drawing.Point(8, 22);
            this.ImagenumericUpDownX.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.ImagenumericUpDownX.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.ImagenumericUpDownX.Name = "ImagenumericUpDownX";
            this.ImagenumericUpDownX.Size = new System.Drawing.Size(90, 20);
            this.ImagenumericUpDownX.ValueChanged += new System.EventHandler(this.ImagenumericUpDownX_ValueChanged);
            // 
            // ImagelabelY
            // 
            this.ImagelabelY.AutoSize = true;
            this.ImagelabelY.Location = new System.Drawing.Point(118, 6);
            this.ImagelabelY.Name = "ImagelabelY";
            this.ImagelabelY.Text = "Centre Y";
            // 
            // ImagenumericUpDownY
            // 
            this.ImagenumericUpDownY.Location = new System.Drawing.Point(118, 22);
            this.ImagenumericUpDownY.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.ImagenumericUpDownY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.ImagenumericUpDownY.Name = "ImagenumericUpDownY";
            this.ImagenumericUpDownY.Size = new System.Drawing.Size(90, 20);
            this.ImagenumericUpDownY.ValueChanged += new System.EventHandler(this.ImagenumericUpDownY_ValueChanged);
            // 
            // ImagelabelWidth
            // 
            this.ImagelabelWidth.AutoSize = true;
            this.ImagelabelWidth.Location = new System.Drawing.Point(228, 6);
            this.ImagelabelWidth.Name = "ImagelabelWidth";
            this.ImagelabelWidth.Text = "Size max";
            // 
            // ImagenumericUpDownWidth
            // 
            this.ImagenumericUpDownWidth.Location = new System.Drawing.Point(228, 22);
            this.ImagenumericUpDownWidth.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.ImagenumericUpDownWidth.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.ImagenumericUpDownWidth.Name = "ImagenumericUpDownWidth";
            this.ImagenumericUpDownWidth.Size = new System.Drawing.Size(90, 20);
            this.ImagenumericUpDownWidth.ValueChanged += new System.EventHandler(this.ImagenumericUpDownWidth_ValueChanged);
            // 
            // ImagelabelHeight
            // 
            this.ImagelabelHeight.AutoSize = true;
            this.ImagelabelHeight.Location = new System.Drawing.Point(338, 6);
            this.ImagelabelHeight.Name = "ImagelabelHeight";
            this.ImagelabelHeight.Text = "Height";
            // 
            // ImagenumericUpDownHeight
            // 
            this.ImagenumericUpDownHeight.Location = new System.Drawing.Point(338, 22);
            this.ImagenumericUpDownHeight.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.ImagenumericUpDownHeight.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.ImagenumericUpDownHeight.Name = "ImagenumericUpDownHeight";
            this.ImagenumericUpDownHeight.Size = new System.Drawing.Size(90, 20);
            this.ImagenumericUpDownHeight.ValueChanged += new System.EventHandler(this.ImagenumericUpDownHeight_ValueChanged);
            // 
            // tabPageName
            // 
            this.tabPageName.Controls.Add(this.NamelabelX);
            this.tabPageName.Controls.Add(this.NamenumericUpDownX);
            this.tabPageName.Controls.Add(this.NamelabelY);
            this.tabPageName.Controls.Add(this.NamenumericUpDownY);
            this.tabPageName.Controls.Add(this.NamelabelWidth);
            this.tabPageName.Controls.Add(this.NamenumericUpDownWidth);
            this.tabPageName.Controls.Add(this.NamelabelHeight);
            this.tabPageName.Controls.Add(this.NamenumericUpDownHeight);
            this.tabPageName.Controls.Add(this.NamelabelSize);
            this.tabPageName.Controls.Add(this.NamenumericUpDownSize);
            this.tabPageName.Controls.Add(this.NamelabelShadow);
            this.tabPageName.Controls.Add(this.NamenumericUpDownShadow);
            this.tabPageName.Controls.Add(this.NamelabelColor);
            this.tabPageName.Controls.Add(this.NamepanelColor);
            this.tabPageName.Controls.Add(this.NamelabelColorShadow);
            this.tabPageName.Controls.Add(this.NamepanelColorShadow);
            this.tabPageName.Name = "tabPageName";
            this.tabPageName.Text = "Name";
            // 
            // NamelabelX
            // 
            this.NamelabelX.AutoSize = true;
            this.NamelabelX.Location = new System.Drawing.Point(8, 6);
            this.NamelabelX.Name = "NamelabelX";
            this.NamelabelX.Text = "X";
            // 
            // NamenumericUpDownX
            // 
            this.NamenumericUpDownX.Location = new System.Drawing.Point(8, 22);
            this.NamenumericUpDownX.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.NamenumericUpDownX.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.NamenumericUpDownX.Name = "NamenumericUpDownX";
            this.NamenumericUpDownX.Size = new System.Drawing.Size(90, 20);
            this.NamenumericUpDownX.ValueChanged += new System.EventHandler(this.NamenumericUpDownX_ValueChanged);
            // 
            // NamelabelY
            // 
            this.NamelabelY.AutoSize = true;
            this.NamelabelY.Location = new System.Drawing.Point(118, 6);
            this.NamelabelY.Name = "NamelabelY";
            this.NamelabelY.Text = "Y";
            // 
            // NamenumericUpDownY
            // 
            this.NamenumericUpDownY.Location = new System.Drawing.Point(118, 22);
            this.NamenumericUpDownY.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.NamenumericUpDownY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.NamenumericUpDownY.Name = "NamenumericUpDownY";
            this.NamenumericUpDownY.Size = new System.Drawing.Size(90, 20);
            this.NamenumericUpDownY.ValueChanged += new System.EventHandler(this.NamenumericUpDownY_ValueChanged);
            // 
            // NamelabelWidth
            // 
            this.NamelabelWidth.AutoSize = true;
            this.NamelabelWidth.Location = new System.Drawing.Point(228, 6);
            this.NamelabelWidth.Name = "NamelabelWidth";
            this.NamelabelWidth.Text = "Width";
            // 
            // NamenumericUpDownWidth
            // 
            this.NamenumericUpDownWidth.Location = new System.Drawing.Point(228, 22);
            this.NamenumericUpDownWidth.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.NamenumericUpDownWidth.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.NamenumericUpDownWidth.Name = "NamenumericUpDownWidth";
            this.NamenumericUpDownWidth.Size = new System.Drawing.Size(90, 20);
            this.NamenumericUpDownWidth.ValueChanged += new System.EventHandler(this.NamenumericUpDownWidth_ValueChanged);
            // 
            // NamelabelHeight
            // 
            this.NamelabelHeight.AutoSize = true;
            this.NamelabelHeight.Location = new System.Drawing.Point(338, 6);
            this.NamelabelHeight.Name = "NamelabelHeight";
            this.NamelabelHeight.Text = "Height";
            // 
            // NamenumericUpDownHeight
            // 
            this.NamenumericUpDownHeight.Location = new System.Drawing.Point(338, 22);
            this.NamenumericUpDownHeight.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.NamenumericUpDownHeight.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.NamenumericUpDownHeight.Name = "NamenumericUpDownHeight";
            this.NamenumericUpDownHeight.Size = new System.Drawing.Size(90, 20);
            this.NamenumericUpDownHeight.ValueChanged += new System.EventHandler(this.NamenumericUpDownHeight_ValueChanged);
            // 
            // NamelabelSize
            // 
            this.NamelabelSize.AutoSize = true;
            this.NamelabelSize.Location = new System.Drawing.Point(448, 6);
            this.NamelabelSize.Name = "NamelabelSize";
            this.NamelabelSize.Text = "Font size";
            // 
            // NamenumericUpDownSize
            // 
            this.NamenumericUpDownSize.Location = new System.Drawing.Point(448, 22);
            this.NamenumericUpDownSize.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.NamenumericUpDownSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NamenumericUpDownSize.Name = "NamenumericUpDownSize";
            this.NamenumericUpDownSize.Size = new System.Drawing.Size(90, 20);
            this.NamenumericUpDownSize.ValueChanged += new System.EventHandler(this.NamenumericUpDownSize_ValueChanged);
            // 
            // NamelabelShadow
            // 
            this.NamelabelShadow.AutoSize = true;
            this.NamelabelShadow.Location = new System.Drawing.Point(558, 6);
            this.NamelabelShadow.Name = "NamelabelShadow";
            this.NamelabelShadow.Text = "Shadow";
            // 
            // NamenumericUpDownShadow
            // 
            this.NamenumericUpDownShadow.Location = new System.Drawing.Point(558, 22);
            this.NamenumericUpDownShadow.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.NamenumericUpDownShadow.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.NamenumericUpDownShadow.Name = "NamenumericUpDownShadow";
            this.NamenumericUpDownShadow.Size = new System.Drawing.Size(90, 20);
            this.NamenumericUpDownShadow.ValueChanged += new System.EventHandler(this.NamenumericUpDownShadow_ValueChanged);
            // 
            // NamelabelColor
            // 
            this.NamelabelColor.AutoSize = true;
            this.NamelabelColor.Location = new System.Drawing.Point(8, 50);
            this.NamelabelColor.Name = "NamelabelColor";
            this.NamelabelColor.Text = "Colour";
            // 
            // NamepanelColor
            // 
            this.NamepanelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.NamepanelColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NamepanelColor.Location = new System.Drawing.Point(8, 66);
            this.NamepanelColor.Name = "NamepanelColor";
            this.NamepanelColor.Size = new System.Drawing.Size(90, 20);
            this.NamepanelColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NamepanelColor_MouseClick);
            // 
            // NamelabelColorShadow
            // 
            this.NamelabelColorShadow.AutoSize = true;
            this.NamelabelColorShadow.Location = new System.Drawing.Point(118, 50);
            this.NamelabelColorShadow.Name = "NamelabelColorShadow";
            this.NamelabelColorShadow.Text = "Shadow colour";
            // 
            // NamepanelColorShadow
            // 
            this.NamepanelColorShadow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.NamepanelColorShadow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NamepanelColorShadow.Location = new System.Drawing.Point(118, 66);
            this.NamepanelColorShadow.Name = "NamepanelColorShadow";
            this.NamepanelColorShadow.Size = new System.Drawing.Size(90, 20);
            this.NamepanelColorShadow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NamepanelColorShadow_MouseClick);
            // 
            // tabPageInfo
            // 
            this.tabPageInfo.Controls.Add(this.InfolabelX);
            this.tabPageInfo.Controls.Add(this.InfonumericUpDownX);
            this.tabPageInfo.Controls.Add(this.InfolabelY);
            this.tabPageInfo.Controls.Add(this.InfonumericUpDownY);
            this.tabPageInfo.Controls.Add(this.InfolabelWidth);
            this.tabPageInfo.Controls.Add(this.InfonumericUpDownWidth);
            this.tabPageInfo.Controls.Add(this.InfolabelHeight);
            this.tabPageInfo.Controls.Add(this.InfonumericUpDownHeight);
            this.tabPageInfo.Controls.Add(this.InfolabelSize);
            this.tabPageInfo.Controls.Add(this.InfonumericUpDownSize);
            this.tabPageInfo.Controls.Add(this.InfolabelShadow);
            this.tabPageInfo.Controls.Add(this.InfonumericUpDownShadow);
            this.tabPageInfo.Controls.Add(this.InfolabelColor);
            this.tabPageInfo.Controls.Add(this.InfopanelColor);
            this.tabPageInfo.Controls.Add(this.InfolabelColorShadow);
            this.tabPageInfo.Controls.Add(this.InfopanelColorShadow);
            this.tabPageInfo.Name = "tabPageInfo";
            this.tabPageInfo.Text = "Info";
            // 
            // InfolabelX
            // 
            this.InfolabelX.AutoSize = true;
            this.InfolabelX.Location = new System.Drawing.Point(8, 6);
            this.InfolabelX.Name = "InfolabelX";
            this.InfolabelX.Text = "X";
            // 
            // InfonumericUpDownX
            // 
            this.InfonumericUpDownX.Location = new System.Drawing.Point(8, 22);
            this.InfonumericUpDownX.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfonumericUpDownX.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfonumericUpDownX.Name = "InfonumericUpDownX";
            this.InfonumericUpDownX.Size = new System.Drawing.Size(90, 20);
            this.InfonumericUpDownX.ValueChanged += new System.EventHandler(this.InfonumericUpDownX_ValueChanged);
            // 
            // InfolabelY
            // 
            this.InfolabelY.AutoSize = true;
            this.InfolabelY.Location = new System.Drawing.Point(118, 6);
            this.InfolabelY.Name = "InfolabelY";
            this.InfolabelY.Text = "Y";
            // 
            // InfonumericUpDownY
            // 
            this.InfonumericUpDownY.Location = new System.Drawing.Point(118, 22);
            this.InfonumericUpDownY.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfonumericUpDownY.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfonumericUpDownY.Name = "InfonumericUpDownY";
            this.InfonumericUpDownY.Size = new System.Drawing.Size(90, 20);
            this.InfonumericUpDownY.ValueChanged += new System.EventHandler(this.InfonumericUpDownY_ValueChanged);
            // 
            // InfolabelWidth
            // 
            this.InfolabelWidth.AutoSize = true;
            this.InfolabelWidth.Location = new System.Drawing.Point(228, 6);
            this.InfolabelWidth.Name = "InfolabelWidth";
            this.InfolabelWidth.Text = "Width";
            // 
            // InfonumericUpDownWidth
            // 
            this.InfonumericUpDownWidth.Location = new System.Drawing.Point(228, 22);
            this.InfonumericUpDownWidth.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfonumericUpDownWidth.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfonumericUpDownWidth.Name = "InfonumericUpDownWidth";
            this.InfonumericUpDownWidth.Size = new System.Drawing.Size(90, 20);
            this.InfonumericUpDownWidth.ValueChanged += new System.EventHandler(this.InfonumericUpDownWidth_ValueChanged);
            // 
            // InfolabelHeight
            // 
            this.InfolabelHeight.AutoSize = true;
            this.InfolabelHeight.Location = new System.Drawing.Point(338, 6);
            this.InfolabelHeight.Name = "InfolabelHeight";
            this.InfolabelHeight.Text = "Height";
            // 
            // InfonumericUpDownHeight
            // 
            this.InfonumericUpDownHeight.Location = new System.Drawing.Point(338, 22);
            this.InfonumericUpDownHeight.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfonumericUpDownHeight.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfonumericUpDownHeight.Name = "InfonumericUpDownHeight";
            this.InfonumericUpDownHeight.Size = new System.Drawing.Size(90, 20);
            this.InfonumericUpDownHeight.ValueChanged += new System.EventHandler(this.InfonumericUpDownHeight_ValueChanged);
            // 
            // InfolabelSize
            // 
            this.InfolabelSize.AutoSize = true;
            this.InfolabelSize.Location = new System.Drawing.Point(448, 6);
            this.InfolabelSize.Name = "InfolabelSize";
            this.InfolabelSize.Text = "Font size";
            // 
            // InfonumericUpDownSize
            // 
            this.InfonumericUpDownSize.Location = new System.Drawing.Point(448, 22);
            this.InfonumericUpDownSize.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfonumericUpDownSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.InfonumericUpDownSize.Name = "InfonumericUpDownSize";
            this.InfonumericUpDownSize.Size = new System.Drawing.Size(90, 20);
            this.InfonumericUpDownSize.ValueChanged += new System.EventHandler(this.InfonumericUpDownSize_ValueChanged);
            // 
            // InfolabelShadow
            // 
            this.InfolabelShadow.AutoSize = true;
            this.InfolabelShadow.Location = new System.Drawing.Point(558, 6);
            this.InfolabelShadow.Name = "InfolabelShadow";
            this.InfolabelShadow.Text = "Shadow";
            // 
            // InfonumericUpDownShadow
            // 
            this.InfonumericUpDownShadow.Location = new System.Drawing.Point(558, 22);
            this.InfonumericUpDownShadow.Maximum = new decimal(new int[] { 4000, 0, 0, 0 });
            this.InfonumericUpDownShadow.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.InfonumericUpDownShadow.Name = "InfonumericUpDownShadow";
            this.InfonumericUpDownShadow.Size = new System.Drawing.Size(90, 20);
            this.InfonumericUpDownShadow.ValueChanged += new System.EventHandler(this.InfonumericUpDownShadow_ValueChanged);
            // 
            // InfolabelColor
            // 
            this.InfolabelColor.AutoSize = true;
            this.InfolabelColor.Location = new System.Drawing.Point(8, 50);
            this.InfolabelColor.Name = "InfolabelColor";
            this.InfolabelColor.Text = "Colour";
            // 
            // InfopanelColor
            // 
            this.InfopanelColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InfopanelColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.InfopanelColor.Location = new System.Drawing.Point(8, 66);
            this.InfopanelColor.Name = "InfopanelColor";
            this.InfopanelColor.Size = new System.Drawing.Size(90, 20);
            this.InfopanelColor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.InfopanelColor_MouseClick);
            // 
            // InfolabelColorShadow
            // 
            this.InfolabelColorShadow.AutoSize = true;
            this.InfolabelColorShadow.Location = new System.Drawing.Point(118, 50);
            this.InfolabelColorShadow.Name = "InfolabelColorShadow";
            this.InfolabelColorShadow.Text = "Shadow colour";
            // 
            // InfopanelColorShadow
            // 
            this.InfopanelColorShadow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InfopanelColorShadow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.InfopanelColorShadow.Location = new System.Drawing.Point(118, 66);
            this.InfopanelColorShadow.Name = "InfopanelColorShadow";
            this.InfopanelColorShadow.Size = new System.Drawing.Size(90, 20);
            this.InfopanelColorShadow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.InfopanelColorShadow_MouseClick);
            // 
            // groupBoxInfoTrack
            // 
            this.groupBoxInfoTrack.Controls.Add(this.labelInfoAlbum);
            this.groupBoxInfoTrack.Controls.Add(this.labelInfoArtists);
            this.groupBoxInfoTrack.Controls.Add(this.labelInfoGenres);
            this.groupBoxInfoTrack.Controls.Add(this.labelInfoNbFiles);
            this.groupBoxInfoTrack.Controls.Add(this.pictureBoxAlbum);
            this.groupBoxInfoTrack.Controls.Add(this.listBoxFile);
            this.groupBoxInfoTrack.Location = new System.Drawing.Point(366, 27);
            this.groupBoxInfoTrack.Name = "groupBoxInfoTrack";
            this.groupBoxInfoTrack.Size = new System.Drawing.Size(908, 727);
            this.groupBoxInfoTrack.Text = "Track";
            this.groupBoxInfoTrack.Visible = false;
            // 
            // labelInfoAlbum
            // 
            this.labelInfoAlbum.AutoSize = true;
            this.labelInfoAlbum.Location = new System.Drawing.Point(12, 24);
            this.labelInfoAlbum.Name = "labelInfoAlbum";
            // 
            // labelInfoArtists
            // 
            this.labelInfoArtists.AutoSize = true;
            this.labelInfoArtists.Location = new System.Drawing.Point(12, 46);
            this.labelInfoArtists.Name = "labelInfoArtists";
            // 
            // labelInfoGenres
            // 
            this.labelInfoGenres.AutoSize = true;
            this.labelInfoGenres.Location = new System.Drawing.Point(12, 68);
            this.labelInfoGenres.Name = "labelInfoGenres";
            // 
            // labelInfoNbFiles
            // 
            this.labelInfoNbFiles.AutoSize = true;
            this.labelInfoNbFiles.Location = new System.Drawing.Point(12, 90);
            this.labelInfoNbFiles.Name = "labelInfoNbFiles";
            // 
            // pictureBoxAlbum
            // 
            this.pictureBoxAlbum.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBoxAlbum.Location = new System.Drawing.Point(12, 116);
            this.pictureBoxAlbum.Name = "pictureBoxAlbum";
            this.pictureBoxAlbum.Size = new System.Drawing.Size(300, 300);
            // 
            // listBoxFile
            // 
            this.listBoxFile.HorizontalScrollbar = true;
            this.listBoxFile.Location = new System.Drawing.Point(12, 426);
            this.listBoxFile.Name = "listBoxFile";
            this.listBoxFile.Size = new System.Drawing.Size(884, 290);
            // 
            // groupBoxInfoGenre
            // 
            this.groupBoxInfoGenre.Controls.Add(this.listBoxTracks);
            this.groupBoxInfoGenre.Controls.Add(this.buttonViewTrack);
            this.groupBoxInfoGenre.Controls.Add(this.buttonDeleteGenre);
            this.groupBoxInfoGenre.Controls.Add(this.labelNewGenre);
            this.groupBoxInfoGenre.Controls.Add(this.textBoxNewGenre);
            this.groupBoxInfoGenre.Controls.Add(this.buttonAddNewGenreToFile);
            this.groupBoxInfoGenre.Controls.Add(this.buttonMoveFilesToGenre);
            this.groupBoxInfoGenre.Location = new System.Drawing.Point(366, 27);
            this.groupBoxInfoGenre.Name = "groupBoxInfoGenre";
            this.groupBoxInfoGenre.Size = new System.Drawing.Size(908, 727);
            this.groupBoxInfoGenre.Text = "Genre";
            this.groupBoxInfoGenre.Visible = false;
            // 
            // listBoxTracks
            // 
            this.listBoxTracks.Location = new System.Drawing.Point(12, 24);
            this.listBoxTracks.Name = "listBoxTracks";
            this.listBoxTracks.Size = new System.Drawing.Size(884, 563);
            this.listBoxTracks.SelectedIndexChanged += new System.EventHandler(this.listBoxTracks_SelectedIndexChanged);
            // 
            // buttonViewTrack
            // 
            this.buttonViewTrack.Enabled = false;
            this.buttonViewTrack.Location = new System.Drawing.Point(12, 596);
            this.buttonViewTrack.Name = "buttonViewTrack";
            this.buttonViewTrack.Size = new System.Drawing.Size(160, 28);
            this.buttonViewTrack.Text = "View track";
            this.buttonViewTrack.Click += new System.EventHandler(this.buttonViewTrack_Click);
            // 
            // buttonDeleteGenre
            // 
            this.buttonDeleteGenre.Location = new System.Drawing.Point(180, 596);
            this.buttonDeleteGenre.Name = "buttonDeleteGenre";
            this.buttonDeleteGenre.Size = new System.Drawing.Size(160, 28);
            this.buttonDeleteGenre.Text = "Delete genre";
            this.buttonDeleteGenre.Click += new System.EventHandler(this.buttonDeleteGenre_Click);
            // 
            // labelNewGenre
            // 
            this.labelNewGenre.AutoSize = true;
            this.labelNewGenre.Location = new System.Drawing.Point(12, 645);
            this.labelNewGenre.Name = "labelNewGenre";
            this.labelNewGenre.Text = "New genre :";
            // 
            // textBoxNewGenre
            // 
            this.textBoxNewGenre.Location = new System.Drawing.Point(90, 642);
            this.textBoxNewGenre.Name = "textBoxNewGenre";
            this.textBoxNewGenre.Size = new System.Drawing.Size(250, 20);
            this.textBoxNewGenre.TextChanged += new System.EventHandler(this.textBoxNewGenre_TextChanged);
            // 
            // buttonAddNewGenreToFile
            // 
            this.buttonAddNewGenreToFile.Enabled = false;
            this.buttonAddNewGenreToFile.Location = new System.Drawing.Point(348, 638);
            this.buttonAddNewGenreToFile.Name = "buttonAddNewGenreToFile";
            this.buttonAddNewGenreToFile.Size = new System.Drawing.Size(200, 28);
            this.buttonAddNewGenreToFile.Text = "Add this genre to the files";
            this.buttonAddNewGenreToFile.Click += new System.EventHandler(this.buttonAddNewGenreToFile_Click);
            // 
            // buttonMoveFilesToGenre
            // 
            this.buttonMoveFilesToGenre.Enabled = false;
            this.buttonMoveFilesToGenre.Location = new System.Drawing.Point(556, 638);
            this.buttonMoveFilesToGenre.Name = "buttonMoveFilesToGenre";
            this.buttonMoveFilesToGenre.Size = new System.Drawing.Size(200, 28);
            this.buttonMoveFilesToGenre.Text = "Move the files to this genre";
            this.buttonMoveFilesToGenre.Click += new System.EventHandler(this.buttonMoveFilesToGenre_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 760);
            this.Controls.Add(this.groupBoxInfoGenre);
            this.Controls.Add(this.groupBoxInfoTrack);
            this.Controls.Add(this.groupBoxEditTemplate);
            this.Controls.Add(this.groupBoxPreview);
            this.Controls.Add(this.treeViewInfo);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmMain";
            this.Text = "MyDuneMusic";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBoxPreview.ResumeLayout(false);
            this.groupBoxEditTemplate.ResumeLayout(false);
            this.tabControlTemplate.ResumeLayout(false);
            this.tabPageItemsArea.ResumeLayout(false);
            this.tabPageItemsArea.PerformLayout();
            this.tabPageInfoArea.ResumeLayout(false);
            this.tabPageInfoArea.PerformLayout();
            this.tabPageImage.ResumeLayout(false);
            this.tabPageImage.PerformLayout();
            this.tabPageName.ResumeLayout(false);
            this.tabPageName.PerformLayout();
            this.tabPageInfo.ResumeLayout(false);
            this.tabPageInfo.PerformLayout();
            this.groupBoxInfoTrack.ResumeLayout(false);
            this.groupBoxInfoTrack.PerformLayout();
            this.groupBoxInfoGenre.ResumeLayout(false);
            this.groupBoxInfoGenre.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem scanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanExportToolStripMenuScanAndExport;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem donationToolStripMenuItem;
        private System.Windows.Forms.TreeView treeViewInfo;
        private System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.GroupBox groupBoxPreview;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.GroupBox groupBoxEditTemplate;
        private System.Windows.Forms.TabControl tabControlTemplate;
        private System.Windows.Forms.TabPage tabPageItemsArea;
        private System.Windows.Forms.TabPage tabPageInfoArea;
        private System.Windows.Forms.TabPage tabPageImage;
        private System.Windows.Forms.TabPage tabPageName;
        private System.Windows.Forms.TabPage tabPageInfo;
        private System.Windows.Forms.Label labelAreaX;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaX;
        private System.Windows.Forms.Label labelAreaY;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaY;
        private System.Windows.Forms.Label labelAreaWidth;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaWidth;
        private System.Windows.Forms.Label labelAreaHeight;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaHeight;
        private System.Windows.Forms.Label labelAreaCols;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaCols;
        private System.Windows.Forms.Label labelAreaRows;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaRows;
        private System.Windows.Forms.Label labelAreaPaddingTop;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaPaddingTop;
        private System.Windows.Forms.Label labelAreaPaddingBottom;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaPaddingBottom;
        private System.Windows.Forms.Label labelAreaPaddingLeft;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaPaddingLeft;
        private System.Windows.Forms.Label labelAreaPaddingRight;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaPaddingRight;
        private System.Windows.Forms.Label labelAreaIcon_scale_factor;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaIcon_scale_factor;
        private System.Windows.Forms.Label labelAreaIcon_sel_scale_factor;
        private System.Windows.Forms.NumericUpDown numericUpDownAreaIcon_sel_scale_factor;
        private System.Windows.Forms.CheckBox checkBoxAreaSelection_Box;
        private System.Windows.Forms.CheckBox checkBoxAreaBox_background;
        private System.Windows.Forms.Label InfoArealabelX;
        private System.Windows.Forms.NumericUpDown InfoAreanumericUpDownX;
        private System.Windows.Forms.Label InfoArealabelY;
        private System.Windows.Forms.NumericUpDown InfoAreanumericUpDownY;
        private System.Windows.Forms.Label InfoArealabelWidth;
        private System.Windows.Forms.NumericUpDown InfoAreanumericUpDownWidth;
        private System.Windows.Forms.Label InfoArealabelHeight;
        private System.Windows.Forms.NumericUpDown InfoAreanumericUpDownHeight;
        private System.Windows.Forms.Label ImagelabelX;
        private System.Windows.Forms.NumericUpDown ImagenumericUpDownX;
        private System.Windows.Forms.Label ImagelabelY;
        private System.Windows.Forms.NumericUpDown ImagenumericUpDownY;
        private System.Windows.Forms.Label ImagelabelWidth;
        private System.Windows.Forms.NumericUpDown ImagenumericUpDownWidth;
        private System.Windows.Forms.Label ImagelabelHeight;
        private System.Windows.Forms.NumericUpDown ImagenumericUpDownHeight;
        private System.Windows.Forms.Label NamelabelX;
        private System.Windows.Forms.NumericUpDown NamenumericUpDownX;
        private System.Windows.Forms.Label NamelabelY;
        private System.Windows.Forms.NumericUpDown NamenumericUpDownY;
        private System.Windows.Forms.Label NamelabelWidth;
        private System.Windows.Forms.NumericUpDown NamenumericUpDownWidth;
        private System.Windows.Forms.Label NamelabelHeight;
        private System.Windows.Forms.NumericUpDown NamenumericUpDownHeight;
        private System.Windows.Forms.Label NamelabelSize;
        private System.Windows.Forms.NumericUpDown NamenumericUpDownSize;
        private System.Windows.Forms.Label NamelabelShadow;
        private System.Windows.Forms.NumericUpDown NamenumericUpDownShadow;
        private System.Windows.Forms.Label NamelabelColor;
        private System.Windows.Forms.Panel NamepanelColor;
        private System.Windows.Forms.Label NamelabelColorShadow;
        private System.Windows.Forms.Panel NamepanelColorShadow;
        private System.Windows.Forms.Label InfolabelX;
        private System.Windows.Forms.NumericUpDown InfonumericUpDownX;
        private System.Windows.Forms.Label InfolabelY;
        private System.Windows.Forms.NumericUpDown InfonumericUpDownY;
        private System.Windows.Forms.Label InfolabelWidth;
        private System.Windows.Forms.NumericUpDown InfonumericUpDownWidth;
        private System.Windows.Forms.Label InfolabelHeight;
        private System.Windows.Forms.NumericUpDown InfonumericUpDownHeight;
        private System.Windows.Forms.Label InfolabelSize;
        private System.Windows.Forms.NumericUpDown InfonumericUpDownSize;
        private System.Windows.Forms.Label InfolabelShadow;
        private System.Windows.Forms.NumericUpDown InfonumericUpDownShadow;
        private System.Windows.Forms.Label InfolabelColor;
        private System.Windows.Forms.Panel InfopanelColor;
        private System.Windows.Forms.Label InfolabelColorShadow;
        private System.Windows.Forms.Panel InfopanelColorShadow;
        private System.Windows.Forms.GroupBox groupBoxInfoTrack;
        private System.Windows.Forms.Label labelInfoAlbum;
        private System.Windows.Forms.Label labelInfoArtists;
        private System.Windows.Forms.Label labelInfoGenres;
        private System.Windows.Forms.Label labelInfoNbFiles;
        private System.Windows.Forms.PictureBox pictureBoxAlbum;
        private System.Windows.Forms.ListBox listBoxFile;
        private System.Windows.Forms.GroupBox groupBoxInfoGenre;
        private System.Windows.Forms.ListBox listBoxTracks;
        private System.Windows.Forms.Button buttonViewTrack;
        private System.Windows.Forms.Button buttonDeleteGenre;
        private System.Windows.Forms.Label labelNewGenre;
        private System.Windows.Forms.TextBox textBoxNewGenre;
        private System.Windows.Forms.Button buttonAddNewGenreToFile;
        private System.Windows.Forms.Button buttonMoveFilesToGenre;
    }
}
