/*
 * Binds the template editor's inputs to the in-memory template model and also holds the main menu,
 * donation, track and genre handlers. Each loader copies a template section into the inputs while
 * a guard flag is set, and each input's change handler writes its value into a shared working copy
 * and calls a save routine. The save routines skip all model work while the guard is set.
 * Otherwise they copy the working copy into the section named by Templates.QuelTemplateEdit, then
 * either rebuild the preview or delete the cached wallpaper and re-run tree selection, and write
 * the template when AutoSave is on. DrawSizeSetting then overlays a rectangle for the active tab.
 * The export and scan-and-export commands ping the device first and disable the form while
 * Export.Go runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Resources;
using System.Threading;
using Microsoft.Win32;

namespace MyDuneMusic
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Fills the Items Area inputs from one area section. The change handlers write into
        /// AreaItemsEnCours, which this method does not assign, so AreaItemsEnCours must already
        /// hold the section being shown, or edits go to another object.
        /// </summary>
        private void UpdateEditTemplateAreaItems(Templates._AreaItems LesAeraItems)
        {
            // Setting a NumericUpDown.Value to a different number raises ValueChanged, so every
            // handler below runs during this load. They still copy values into AreaItemsEnCours,
            // but SauveNewTemplate sees this flag and skips assignment, preview rebuild and
            // saving.
            UpdateEditTemplateAreaItemsEncours = true;
            numericUpDownAreaX.Value = LesAeraItems.x;
            numericUpDownAreaY.Value = LesAeraItems.y;
            numericUpDownAreaHeight.Value = LesAeraItems.height;
            numericUpDownAreaWidth.Value = LesAeraItems.width;
            numericUpDownAreaCols.Value = LesAeraItems.num_cols;
            numericUpDownAreaRows.Value = LesAeraItems.num_rows;
            checkBoxAreaSelection_Box.Checked = LesAeraItems.paint_icon_selection_box == "yes";
            checkBoxAreaBox_background.Checked = LesAeraItems.paint_content_box_background == "yes";
            // The NumericUpDown.Value setter throws when given a number above Maximum. The stored
            // factor is first lowered to Maximum: with Maximum 2.0 and a stored 3.5, the
            // parameter's factor becomes 2.0 and the input shows 2.0.
            if ((decimal)LesAeraItems.icon_scale_factor > numericUpDownAreaIcon_scale_factor.Maximum)
            {
                LesAeraItems.icon_scale_factor = (double)numericUpDownAreaIcon_scale_factor.Maximum;
            }
            numericUpDownAreaIcon_scale_factor.Value = (decimal)LesAeraItems.icon_scale_factor;
            if ((decimal)LesAeraItems.icon_sel_scale_factor > numericUpDownAreaIcon_sel_scale_factor.Maximum)
            {
                LesAeraItems.icon_sel_scale_factor = (double)numericUpDownAreaIcon_sel_scale_factor.Maximum;
            }
            numericUpDownAreaIcon_sel_scale_factor.Value = (decimal)LesAeraItems.icon_sel_scale_factor;
            // The four padding values go to separate inputs; each one changes only its own side in
            // the handlers below.
            numericUpDownAreaPaddingTop.Value = LesAeraItems.Padding.top;
            numericUpDownAreaPaddingBottom.Value = LesAeraItems.Padding.bottom;
            numericUpDownAreaPaddingLeft.Value = LesAeraItems.Padding.left;
            numericUpDownAreaPaddingRight.Value = LesAeraItems.Padding.right;
            UpdateEditTemplateAreaItemsEncours = false;
        }
        /// <summary>
        /// Stores the check state as the strings "yes" or "no", the same form the loader compares
        /// with "yes". Any other stored text shows as unchecked until the box is toggled.
        /// </summary>
        private void checkBoxAreaSelection_Box_CheckedChanged_1(object sender, EventArgs e)
        {
            if (checkBoxAreaSelection_Box.Checked == true)
            {
                AreaItemsEnCours.paint_icon_selection_box = "yes";
            }
            else
            {
                AreaItemsEnCours.paint_icon_selection_box = "no";
            }
            SauveNewTemplate();
        }

        private void checkBoxAreaBox_background_CheckedChanged_1(object sender, EventArgs e)
        {
            if (checkBoxAreaBox_background.Checked == true)
            {
                AreaItemsEnCours.paint_content_box_background = "yes";
            }
            else
            {
                AreaItemsEnCours.paint_content_box_background = "no";
            }
            SauveNewTemplate();
        }

        /// <summary>
        /// Each numeric handler follows one pattern: it casts the decimal to int, which truncates
        /// (12.7 becomes 12), stores it in the working area, then calls SauveNewTemplate.
        /// </summary>
        private void numericUpDownAreaX_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.x = (int)numericUpDownAreaX.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaY_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.y = (int)numericUpDownAreaY.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaWidth_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.width = (int)numericUpDownAreaWidth.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaHeight_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.height = (int)numericUpDownAreaHeight.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaCols_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.num_cols = (int)numericUpDownAreaCols.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaRows_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.num_rows = (int)numericUpDownAreaRows.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaPaddingTop_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.Padding.top = (int)numericUpDownAreaPaddingTop.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaPaddingBottom_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.Padding.bottom = (int)numericUpDownAreaPaddingBottom.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaPaddingLeft_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.Padding.left = (int)numericUpDownAreaPaddingLeft.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaPaddingRight_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.Padding.right = (int)numericUpDownAreaPaddingRight.Value;
            SauveNewTemplate();
        }

        /// <summary>
        /// Scale factors are kept as double in the model, so the decimal is converted rather than
        /// truncated: 1.25 stays 1.25.
        /// </summary>
        private void numericUpDownAreaIcon_scale_factor_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.icon_scale_factor = (double)numericUpDownAreaIcon_scale_factor.Value;
            SauveNewTemplate();
        }

        private void numericUpDownAreaIcon_sel_scale_factor_ValueChanged_1(object sender, EventArgs e)
        {
            AreaItemsEnCours.icon_sel_scale_factor = (double)numericUpDownAreaIcon_sel_scale_factor.Value;
            SauveNewTemplate();
        }
        /// <summary>
        /// Copies the working area into the template section chosen by Templates.QuelTemplateEdit.
        /// The menu sections then get their preview image rebuilt here; the three info sections
        /// hand off to TreeViewSelectSuite instead. A value of QuelTemplateEdit that matches no
        /// case assigns nothing, but the AutoSave write still happens.
        /// </summary>
        private void SauveNewTemplate()
        {
            if (UpdateEditTemplateAreaItemsEncours == false)
            {
                switch (Templates.QuelTemplateEdit)
                {
                    case "Menu":
                        Templates.Main.area = AreaItemsEnCours;
                        // pictureBoxPreview must already hold a background image, because it is
                        // disposed without a null check. Disposing the old image before replacing
                        // it releases its GDI resources.
                        pictureBoxPreview.BackgroundImage.Dispose();
                        // The background file path is the template folder, a backslash and the
                        // section's background name, passed through Fichiers.CheminLocal. For
                        // example, a path of C:\T\Blue and a background of main.jpg gives
                        // C:\T\Blue\main.jpg. The bitmap is opened from that file and rendered
                        // with the updated area.
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Main.background)), Templates.Main.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Artist":
                        Templates.Menu_Artist.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Artist.background)), Templates.Menu_Artist.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Artist_Level2":
                        Templates.Menu_Artist_Level2.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Artist_Level2.background)), Templates.Menu_Artist_Level2.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Album":
                        Templates.Menu_Album.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Album.background)), Templates.Menu_Album.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Album_Level2":
                        Templates.Menu_Album_Level2.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Album_Level2.background)), Templates.Menu_Album_Level2.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Compilation":
                        Templates.Menu_Compilation.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Compilation.background)), Templates.Menu_Compilation.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Compilation_Level2":
                        Templates.Menu_Compilation_Level2.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Compilation_Level2.background)), Templates.Menu_Compilation_Level2.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Genres":
                        Templates.Menu_Genres.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Genres.background)), Templates.Menu_Genres.area, IconsMenuTempo, 2);
                        break;
                    case "Menu_Genres_Level2":
                        Templates.Menu_Genres_Level2.area = AreaItemsEnCours;
                        pictureBoxPreview.BackgroundImage.Dispose();
                        pictureBoxPreview.BackgroundImage = Dessin.GenerePreview(new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + Templates.Menu_Genres_Level2.background)), Templates.Menu_Genres_Level2.area, IconsMenuTempo, 2);
                        break;
                    // Info sections keep their item grid in area_item rather than area, and have
                    // no preview built in this method.
                    case "ArtistInfo":
                        Templates.ArtistInfo.area_item = AreaItemsEnCours;
                        TreeViewSelectSuite();
                        break;
                    case "AlbumInfo":
                        Templates.AlbumInfo.area_item = AreaItemsEnCours;
                        TreeViewSelectSuite();
                        break;
                    case "CompilationInfo":
                        Templates.CompilationInfo.area_item = AreaItemsEnCours;
                        TreeViewSelectSuite();
                        break;
                }

                // With AutoSave off, changes stay only in the in-memory Templates until written
                // some other way.
                if (Templates.AutoSave == true) { Templates.UpdateTemplate(); }
            }
            // Runs outside the guard, so the selection rectangle is redrawn on every input change,
            // including the changes made during a load.
            DrawSizeSetting();
        }
        private void UpdateNodeTreeview(string path)
        {
            // Nodes.Find with true searches every depth and matches on each node's Name key, not
            // its displayed text.
            TreeNode[] Node = treeViewInfo.Nodes.Find(path, true);
        }
        /// <summary>
        /// Fills the Name, Info Area, Info and Image inputs from one info section.
        /// </summary>
        private void UpdateEditTemplateNameInfo(Templates._Info LesInfos)
        {
            UpdateEditTemplateNameInfoEnCours = true;
            // The working copy is replaced before any input changes. The ValueChanged handlers
            // fired by the following lines therefore write into the new section, not the previous
            // one.
            LesInfosEnCours = LesInfos;
            NamenumericUpDownX.Value = LesInfos.name.x;
            NamenumericUpDownY.Value = LesInfos.name.y;
            NamenumericUpDownHeight.Value = LesInfos.name.height;
            NamenumericUpDownWidth.Value = LesInfos.name.width;
            NamenumericUpDownSize.Value = LesInfos.name.size;
            NamenumericUpDownShadow.Value = LesInfos.name.Shadow;
            NamepanelColor.BackColor = LesInfos.name.color;
            NamepanelColorShadow.BackColor = LesInfos.name.colorShadow;

            InfoAreanumericUpDownX.Value = LesInfos.area_info.x;
            InfoAreanumericUpDownY.Value = LesInfos.area_info.y;
            InfoAreanumericUpDownHeight.Value = LesInfos.area_info.height;
            InfoAreanumericUpDownWidth.Value = LesInfos.area_info.width;

            InfonumericUpDownX.Value = LesInfos.info.x;
            InfonumericUpDownY.Value = LesInfos.info.y;
            InfonumericUpDownHeight.Value = LesInfos.info.height;
            InfonumericUpDownWidth.Value = LesInfos.info.width;
            InfonumericUpDownSize.Value = LesInfos.info.size;
            InfonumericUpDownShadow.Value = LesInfos.info.Shadow;
            InfopanelColor.BackColor = LesInfos.info.color;
            InfopanelColorShadow.BackColor = LesInfos.info.colorShadow;

            ImagenumericUpDownX.Value = LesInfos.image.x;
            ImagenumericUpDownY.Value = LesInfos.image.y;
            ImagenumericUpDownHeight.Value = LesInfos.image.height;
            // The Image width input holds taillemax, not a width. DrawSizeSetting draws it as the
            // side of a square centred on the image position.
            ImagenumericUpDownWidth.Value = LesInfos.image.taillemax;

            UpdateEditTemplateNameInfoEnCours = false;
        }

        /// <summary>
        /// X and Y handlers for Name, Info and Image skip saving while InfoAreaEdit is set. A move
        /// of the Info Area shifts all three, and it then saves once at the end instead of once per
        /// shifted input.
        /// </summary>
        private void NamenumericUpDownX_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.name.x = (int)NamenumericUpDownX.Value;
            if (InfoAreaEdit == false) { SauveNewTemplateNameInfo(); }
        }
        private void NamenumericUpDownY_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.name.y = (int)NamenumericUpDownY.Value;
            if (InfoAreaEdit == false) { SauveNewTemplateNameInfo(); }
        }

        /// <summary>
        /// Size, width, height and shadow are not moved by the Info Area, so their handlers always
        /// save.
        /// </summary>
        private void NamenumericUpDownSize_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.name.size = (int)NamenumericUpDownSize.Value;
            SauveNewTemplateNameInfo();
        }

        private void NamenumericUpDownWidth_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.name.width = (int)NamenumericUpDownWidth.Value;
            SauveNewTemplateNameInfo();
        }

        private void NamenumericUpDownHeight_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.name.height = (int)NamenumericUpDownHeight.Value;
            SauveNewTemplateNameInfo();
        }

        private void NamenumericUpDownShadow_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.name.Shadow = (int)NamenumericUpDownShadow.Value;
            SauveNewTemplateNameInfo();
        }

        /// <summary>
        /// Opens the colour dialog on the current name colour, passing its alpha channel separately
        /// so transparency is kept. The save runs even when the dialog is cancelled, which rebuilds
        /// the view with the unchanged colour.
        /// </summary>
        private void NamepanelColor_MouseClick(object sender, MouseEventArgs e)
        {
            CustomCommonDialog.CustomColorDialog dialog = new CustomCommonDialog.CustomColorDialog(Handle);
            dialog.InitColor = LesInfosEnCours.name.color;
            dialog.InitAlphaValue = LesInfosEnCours.name.color.A;

            Boolean result = dialog.Show();
            if (result)
            {
                LesInfosEnCours.name.color = dialog.SelectedColor;
                NamepanelColor.BackColor = LesInfosEnCours.name.color;
                NamepanelColor.Refresh();
            }
            SauveNewTemplateNameInfo();
        }
        private void NamepanelColorShadow_MouseClick(object sender, MouseEventArgs e)
        {
            CustomCommonDialog.CustomColorDialog dialog = new CustomCommonDialog.CustomColorDialog(Handle);
            dialog.InitColor = LesInfosEnCours.name.colorShadow;
            dialog.InitAlphaValue = LesInfosEnCours.name.colorShadow.A;

            Boolean result = dialog.Show();
            if (result)
            {
                LesInfosEnCours.name.colorShadow = dialog.SelectedColor;
                NamepanelColorShadow.BackColor = LesInfosEnCours.name.colorShadow;
                NamepanelColorShadow.Refresh();
            }
            SauveNewTemplateNameInfo();
        }

        /// <summary>
        /// Moving the Info Area horizontally moves Image, Name and Info by the same amount. delta
        /// is computed before area_info.x is updated. Example: area x goes from 100 to 120, so
        /// delta is 20, and an image at 50 moves to 70.
        /// </summary>
        private void InfoAreanumericUpDownX_ValueChanged(object sender, EventArgs e)
        {
            InfoAreaEdit = true;
            int delta = (int)InfoAreanumericUpDownX.Value - LesInfosEnCours.area_info.x;
            LesInfosEnCours.area_info.x = (int)InfoAreanumericUpDownX.Value;
            try
            {
                // Each assignment fires that input's handler right away. The handler stores the
                // new x but does not save, because InfoAreaEdit is true.
                ImagenumericUpDownX.Value = ImagenumericUpDownX.Value + delta;
                NamenumericUpDownX.Value = NamenumericUpDownX.Value + delta;
                InfonumericUpDownX.Value = InfonumericUpDownX.Value + delta;
            }
            catch { }
            SauveNewTemplateNameInfo();
            InfoAreaEdit = false;
        }
        /// <summary>
        /// Vertical version of the Info Area move, with the same delta rule and the same order:
        /// Image, Name, Info.
        /// </summary>
        private void InfoAeranumericUpDownY_ValueChanged(object sender, EventArgs e)
        {
            InfoAreaEdit = true;
            int delta = (int)InfoAreanumericUpDownY.Value - LesInfosEnCours.area_info.y;
            LesInfosEnCours.area_info.y = (int)InfoAreanumericUpDownY.Value;
            try
            {
                ImagenumericUpDownY.Value = ImagenumericUpDownY.Value + delta;
                NamenumericUpDownY.Value = NamenumericUpDownY.Value + delta;
                InfonumericUpDownY.Value = InfonumericUpDownY.Value + delta;
            }
            catch { }
            SauveNewTemplateNameInfo();
            InfoAreaEdit = false;
        }

        /// <summary>
        /// Resizing the Info Area does not change the inner elements' positions or sizes.
        /// </summary>
        private void InfoAreanumericUpDownWidth_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.area_info.width = (int)InfoAreanumericUpDownWidth.Value;
            SauveNewTemplateNameInfo();
        }

        private void InfoAreanumericUpDownHeight_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.area_info.height = (int)InfoAreanumericUpDownHeight.Value;
            SauveNewTemplateNameInfo();
        }
        private void InfonumericUpDownX_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.info.x = (int)InfonumericUpDownX.Value;
            if (InfoAreaEdit == false) { SauveNewTemplateNameInfo(); }
        }
        private void InfonumericUpDownY_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.info.y = (int)InfonumericUpDownY.Value;
            if (InfoAreaEdit == false) { SauveNewTemplateNameInfo(); }
        }

        private void InfonumericUpDownSize_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.info.size = (int)InfonumericUpDownSize.Value;
            SauveNewTemplateNameInfo();
        }

        private void InfonumericUpDownWidth_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.info.width = (int)InfonumericUpDownWidth.Value;
            SauveNewTemplateNameInfo();
        }

        private void InfonumericUpDownHeight_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.info.height = (int)InfonumericUpDownHeight.Value;
            SauveNewTemplateNameInfo();
        }

        private void InfonumericUpDownShadow_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.info.Shadow = (int)InfonumericUpDownShadow.Value;
            SauveNewTemplateNameInfo();
        }
        private void InfopanelColor_MouseClick(object sender, MouseEventArgs e)
        {
            CustomCommonDialog.CustomColorDialog dialog = new CustomCommonDialog.CustomColorDialog(Handle);
            dialog.InitColor = LesInfosEnCours.info.color;
            dialog.InitAlphaValue = LesInfosEnCours.info.color.A;

            Boolean result = dialog.Show();
            if (result)
            {
                LesInfosEnCours.info.color = dialog.SelectedColor;
                InfopanelColor.BackColor = LesInfosEnCours.info.color;
                InfopanelColor.Refresh();
            }
            SauveNewTemplateNameInfo();
        }
        private void InfopanelColorShadow_MouseClick(object sender, MouseEventArgs e)
        {
            CustomCommonDialog.CustomColorDialog dialog = new CustomCommonDialog.CustomColorDialog(Handle);
            dialog.InitColor = LesInfosEnCours.info.colorShadow;
            dialog.InitAlphaValue = LesInfosEnCours.info.colorShadow.A;

            Boolean result = dialog.Show();
            if (result)
            {
                LesInfosEnCours.info.colorShadow = dialog.SelectedColor;
                InfopanelColorShadow.BackColor = LesInfosEnCours.info.colorShadow;
                InfopanelColorShadow.Refresh();
            }
            SauveNewTemplateNameInfo();
        }

        private void ImagenumericUpDownX_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.image.x = (int)ImagenumericUpDownX.Value;
            if (InfoAreaEdit == false) { SauveNewTemplateNameInfo(); }
        }
        private void ImagenumericUpDownY_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.image.y = (int)ImagenumericUpDownY.Value;
            if (InfoAreaEdit == false) { SauveNewTemplateNameInfo(); }
        }

        private void ImagenumericUpDownWidth_ValueChanged(object sender, EventArgs e)
        {
            // Maps the Image width input to taillemax; there is no separate image width.
            LesInfosEnCours.image.taillemax = (int)ImagenumericUpDownWidth.Value;
            SauveNewTemplateNameInfo();
        }

        private void ImagenumericUpDownHeight_ValueChanged(object sender, EventArgs e)
        {
            LesInfosEnCours.image.height = (int)ImagenumericUpDownHeight.Value;
            SauveNewTemplateNameInfo();
        }
        /// <summary>
        /// Copies the whole working info into the section for the current template type, then
        /// deletes the selected item's cached wallpaper so the next rendering cannot reuse the old
        /// one. treeViewInfo.SelectedNode must be non-null for the three info cases.
        /// </summary>
        private void SauveNewTemplateNameInfo()
        {
            if (UpdateEditTemplateNameInfoEnCours == false)
            {
                String Nom;
                switch (Templates.QuelTemplateEdit)
                {
                    case "ArtistInfo":
                        Templates.ArtistInfo = LesInfosEnCours;
                        // Node keys have the form type name, colon, item key. Removing the prefix
                        // leaves the file stem: a node named Artist:Foo gives Foo, which maps to
                        // Foo.jpg in the artists cache folder.
                        Nom = treeViewInfo.SelectedNode.Name.Replace(eTypeNode.Artist.ToString() + ":", "");
                        if (Fichiers.Exists2(Init.FolderCacheWallPapperArtists + "\\" + Nom + ".jpg"))
                        {
                            // BackgroundTempo is disposed and pending messages are processed
                            // before the delete. Any failure to delete is ignored, and the tree
                            // selection runs either way.
                            BackgroundTempo.Dispose();
                            Application.DoEvents();
                            try { File.Delete(Init.FolderCacheWallPapperArtists + "\\" + Nom + ".jpg"); }
                            catch { }
                        }
                        TreeViewSelectSuite();
                        break;
                    case "AlbumInfo":
                        Templates.AlbumInfo = LesInfosEnCours;
                        Nom = treeViewInfo.SelectedNode.Name.Replace(eTypeNode.Album.ToString() + ":", "");
                        if (Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + "\\" + Nom + ".jpg"))
                        {
                            BackgroundTempo.Dispose();
                            Application.DoEvents();
                            try { File.Delete(Init.FolderCacheWallPapperAlbums + "\\" + Nom + ".jpg"); Application.DoEvents(); }
                            catch { }
                        }
                        TreeViewSelectSuite();
                        break;
                    case "CompilationInfo":
                        Templates.CompilationInfo = LesInfosEnCours;
                        Nom = treeViewInfo.SelectedNode.Name.Replace(eTypeNode.Compilation.ToString() + ":", "");
                        // Compilation wallpapers are looked up in the albums cache folder, the
                        // same folder as albums.
                        if (Fichiers.Exists2(Init.FolderCacheWallPapperAlbums + "\\" + Nom + ".jpg"))
                        {
                            BackgroundTempo.Dispose();
                            Application.DoEvents();
                            try { File.Delete(Init.FolderCacheWallPapperAlbums + "\\" + Nom + ".jpg"); }
                            catch { }
                        }
                        TreeViewSelectSuite();
                        break;
                }

                if (Templates.AutoSave == true) { Templates.UpdateTemplate(); }
            }
            DrawSizeSetting();
        }
        /// <summary>
        /// Exports to the device share, keeping the form disabled while Export.Go runs and clearing
        /// Init.InfoDuringEdit during the export.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Init.InfoDuringEdit = false;

            int ReturnIntenet = -1;
            // Tools.Ping result -1 is treated as unreachable. With an empty Init.DuneIp no ping is
            // made, the value stays -1, and the export is refused.
            if (Init.DuneIp != "") ReturnIntenet = Tools.Ping(Init.DuneIp);
            int ReturnComputer = 1;


            // The single bar is a non-short-circuit boolean OR. Both sides are evaluated, and
            // either one being -1 stops the export.
            if (ReturnIntenet == -1 | ReturnComputer == -1)
            {
                MessageBox.Show("Check your Internet or Dune connetion\r\nAnd try again...", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The flag is restored on this early return too, so editing resumes in the same
                // state as before the click.
                Init.InfoDuringEdit = true;
                return;
            }

            this.exportToolStripMenuItem.Enabled = false;
            Enabled = false;
            Refresh();
            Application.DoEvents();

            // Builds a UNC root from the device name: a name of box gives \\box\.
            String pcPath = @"\\" + Init.DuneName + @"\";
            // Under Mono the menu keeps the mouse while its Click runs: Cancel would get no click
            menuStrip1.Capture = false;
            Export.Go(pcPath, false);

            this.exportToolStripMenuItem.Enabled = true;
            Enabled = true;
            Application.DoEvents();
            Focus();
            Init.InfoDuringEdit = true;
        }
        /// <summary>
        /// With AutoSave on, draws a rectangle over the preview for whatever the active tab edits.
        /// The switch matches the tab captions exactly, so a tab with any other caption draws the 1
        /// by 1 default at 0,0.
        /// </summary>
        private void DrawSizeSetting()
        {
            if (Templates.AutoSave == true)
            {
                int leX = 0;
                int leY = 0;
                int leWidth = 1;
                int leHeight = 1;
                switch (tabControlTemplate.TabPages[tabControlTemplate.SelectedIndex].Text)
                {
                    case "Info Area":
                        leX = (int)InfoAreanumericUpDownX.Value;
                        leY = (int)InfoAreanumericUpDownY.Value;
                        leWidth = (int)InfoAreanumericUpDownWidth.Value;
                        leHeight = (int)InfoAreanumericUpDownHeight.Value;
                        break;
                    case "Image":
                        // The image position is its centre. With x 200, y 300 and taillemax 100,
                        // the square runs from 150,250 and is 100 by 100. Integer division rounds
                        // down, so 101 gives a half of 50.
                        leX = (int)ImagenumericUpDownX.Value - (int)ImagenumericUpDownWidth.Value / 2;
                        leY = (int)ImagenumericUpDownY.Value - (int)ImagenumericUpDownWidth.Value / 2;
                        leWidth = (int)ImagenumericUpDownWidth.Value;
                        leHeight = (int)ImagenumericUpDownWidth.Value;
                        break;
                    case "Name":
                        leX = (int)NamenumericUpDownX.Value;
                        leY = (int)NamenumericUpDownY.Value;
                        leWidth = (int)NamenumericUpDownWidth.Value;
                        leHeight = (int)NamenumericUpDownHeight.Value;
                        break;
                    case "Info":
                        leX = (int)InfonumericUpDownX.Value;
                        leY = (int)InfonumericUpDownY.Value;
                        leWidth = (int)InfonumericUpDownWidth.Value;
                        leHeight = (int)InfonumericUpDownHeight.Value;
                        break;
                    case "Items Area":
                        leX = (int)numericUpDownAreaX.Value;
                        leY = (int)numericUpDownAreaY.Value;
                        leWidth = (int)numericUpDownAreaWidth.Value;
                        leHeight = (int)numericUpDownAreaHeight.Value;
                        break;
                }
                this.pictureBoxPreview.Image = Dessin.ImageAvecSelection(leX, leY, leWidth, leHeight);
            }
            else
            {
                // With AutoSave off the overlay is cleared rather than left stale.
                this.pictureBoxPreview.Image = null;
            }
        }
        /// <summary>
        /// Changing tab only redraws the overlay for the newly selected inputs; nothing is saved.
        /// </summary>
        private void tabControlTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            DrawSizeSetting();
        }

        /// <summary>
        /// Runs a scan, reloads the tree if anything was scanned, then exports. Depending on the
        /// Job settings it may then power off the device or the PC.
        /// </summary>
        private void scanExportToolStripMenuScanAndExport_Click(object sender, EventArgs e)
        {
            Init.InfoDuringEdit = false;

            int ReturnIntenet = -1;
            if (Init.DuneIp != "") ReturnIntenet = Tools.Ping(Init.DuneIp);
            int ReturnComputer = 1;


            if (ReturnIntenet == -1 | ReturnComputer == -1)
            {
                MessageBox.Show("Check your Internet or Dune connetion\r\nAnd try again...", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Init.InfoDuringEdit = true;
                return;
            }

            Enabled = false;
            this.scanExportToolStripMenuScanAndExport.Enabled = false;
            this.exportToolStripMenuItem.Enabled = false;
            this.scanToolStripMenuItem.Enabled = false;

            Enabled = false;
            Refresh();
            Application.DoEvents();
            // Export.DoJob is checked again after the scan and after the export. Anything that
            // clears it during those stages stops the stages that follow.
            Export.DoJob = true;

            if (Scanne()) // S'il y a eu un scan alors on recharge l'imfo
            {
                ChargeTreeviewInfo();
                // After a reload the previous selection no longer exists, so the first node keyed
                // Menu is selected when one is found.
                TreeNode[] Node = treeViewInfo.Nodes.Find("Menu", true);
                if (Node.Length > 0) treeViewInfo.SelectedNode = Node[0];
            }
            Focus();

            // Export is skipped when no scan file exists, even if the scan step returned false.
            if (Export.DoJob & BaseDeDonnees.ExistFileScan())
            {
                String pcPath = @"\\" + Init.DuneName + @"\";
                Enabled = false;
                Export.Go(pcPath, false);
                if (Export.DoJob)
                {
                    // Reads the two Job options. Index 1 turns off the device and index 0 turns
                    // off the PC and ends the application. Both are compared case-sensitively with
                    // the string True.
                    Configs.LeNode Option = Configs.ReadNode("Job");
                    if (Option.AttrValue[1] == "True") Tools.TurnOffDuneHD(Init.DuneIp);
                    if (Option.AttrValue[0] == "True") { Tools.TurnOffPC(); Application.Exit(); }
                }
            }

            Enabled = true;
            Focus();
            Export.DoJob = false;
            Init.InfoDuringEdit = true;
        }
        /// <summary>
        /// The about box is shown modally and blocks the main form until closed.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 AboutBox = new AboutBox1();
            AboutBox.ShowDialog();
        }

        private void donationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes a fixed donation page address to Tools.OpenUrl; nothing in the form changes.
            Tools.OpenUrl("https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=donations%40mail%2eexample&lc=FR&item_name=MyDuneHD&currency_code=EUR&bn=PP%2dDonationsBF%3abtn_donateCC_LG%2egif%3aNonHosted");
        }
        /// <summary>
        /// Switches the donation menu icon between its two resource images. The previous bitmap is
        /// disposed before a fresh copy of the other resource is made and assigned, so only one
        /// copy is held at a time.
        /// </summary>
        private void AnimationDonationChange()
        {
            DonationIn = !DonationIn;
            if (ImageDonation != null)
            {
                ImageDonation.Dispose();
                ImageDonation = null;
            }
            if (DonationIn)
            {
                ImageDonation = new Bitmap(MyDuneMusic.Properties.Resources.donateIn);
            }
            else
            {
                ImageDonation = new Bitmap(MyDuneMusic.Properties.Resources.donateOut);
            }
            donationToolStripMenuItem.Image = ImageDonation;
        }

        /// <summary>
        /// Blocks the UI thread for 250 ms per toggle while processing messages between steps. The
        /// default of 4 takes about one second, and an even count ends on the starting icon.
        /// </summary>
        private void AnimationDonation(int NbTime = 4)
        {
            for (int i = 0; i < NbTime; i++)
            {
                AnimationDonationChange();
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
            }
        }
        /// <summary>
        /// The view button is enabled only while a track is selected, which keeps
        /// buttonViewTrack_Click from running with nothing selected.
        /// </summary>
        private void listBoxTracks_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxTracks.SelectedItem != null)
                buttonViewTrack.Enabled = true;
            else
                buttonViewTrack.Enabled = false;
        }

        private void buttonViewTrack_Click(object sender, EventArgs e)
        {
            if (listBoxTracks.SelectedItem != null)
            {
                // The list items are Tools.ComboboxItem objects, and their Value holds the track
                // key that forms the tree node name.
                string key = ((Tools.ComboboxItem)listBoxTracks.SelectedItem).Value.ToString();
                if (key != "")
                {
                    TreeNode[] Node = treeViewInfo.Nodes.Find(eTypeNode.Track.ToString() + ":" + key, true);
                    // When more than one node matches Track plus the key, the last match found is
                    // selected.
                    if (Node.Length > 0) { treeViewInfo.SelectedNode = Node[Node.Length - 1]; }
                }
            }
        }

        /// <summary>
        /// Removes the selected genre from every file that has it, rebuilds the genre branch, then
        /// reselects the Genres root. The genre name is the selected node's display text, and a
        /// node keyed Genres must exist after the reload, since the first match is used without a
        /// check.
        /// </summary>
        private void buttonDeleteGenre_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            Refresh();
            Application.DoEvents();

            // Retire les tracks du genre
            Info.File[] LesFichiersÀMAJ;
            LesFichiersÀMAJ = BaseDeDonnees.FindFilesOfGenre(treeViewInfo.SelectedNode.Text);
            // The file list is taken before the tree is rebuilt, while the selected node still
            // names the genre being deleted.
            BaseDeDonneesExploitation.GenresDeleteGenreToFile(LesFichiersÀMAJ, treeViewInfo.SelectedNode.Text);

            RechargeTreeGenres();
            TreeNode[] Nodes = treeViewInfo.Nodes.Find("Genres", true);
            treeViewInfo.SelectedNode = Nodes[0];
            TreeViewSelect();

            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            Refresh();
            Application.DoEvents();
        }
        /// <summary>
        /// Both genre buttons depend only on the box not being empty; text made only of spaces
        /// still enables them.
        /// </summary>
        private void textBoxNewGenre_TextChanged(object sender, EventArgs e)
        {
            this.buttonAddNewGenreToFile.Enabled = this.textBoxNewGenre.Text != "";
            this.buttonAddNewGenreToFile.Refresh();
            this.buttonMoveFilesToGenre.Enabled = this.textBoxNewGenre.Text != "";
            this.buttonMoveFilesToGenre.Refresh();
        }
    }
}
