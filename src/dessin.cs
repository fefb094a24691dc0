/*
 * Builds the layered images the program shows. These include full HD wallpapers, an info screen
 * with a framed and optionally masked picture plus word-wrapped name and info text, menu previews
 * that place icons on a template grid inside a glass box, and collages of randomly rotated framed
 * covers. Nearly every method creates a 32bpp ARGB bitmap, opens a Graphics on it with
 * high-quality settings, clears it to transparent, draws, disposes the Graphics and returns the
 * bitmap, leaving its disposal to the caller. The framing methods pass pictures through the static
 * members of Mask and empty them afterwards, so two framing calls must not run at the same time.
 * Fonts and template images are read from the folder of Templates.TemplateEnCours.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace MyDuneMusic
{
    /// <summary>
    /// Static helpers only. The single piece of state kept between calls is DefaultWallpaperPre,
    /// which drives the default wallpaper rotation.
    /// </summary>
    class Dessin
    {
        #region Fenètre Infos
        /// <summary>
        /// Puts the info picture inside its frame. The picture is fitted to the frame's window
        /// (framework.x, y, width, height) and masked when the template names a mask, and the frame
        /// image is laid on top. The result is then scaled so the window keeps roughly the
        /// picture's own size, and finally fitted to image.taillemax. Example: a 600x600 frame with
        /// a 500x500 window and a 300x200 picture gives a 400x300 stamp before the taillemax fit.
        /// </summary>
        private static Image MakeFramework(Image ImageInfo, Templates._Info LeTemplate)
        {
            Bitmap imFramework;
            Bitmap imMaskInfoTempo = null;
            Bitmap imMaskInfoTempo2 = null;

            // The frame file is looked up under the current template folder, and its pixel size
            // sets the size of the working canvas.
            imFramework = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + LeTemplate.framework.Default));
            Image imFrame = new Bitmap(imFramework.Width, imFramework.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics oGraphicImage = Graphics.FromImage(imFrame);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            oGraphicImage.Clear(Color.Transparent);

            // The picture is stretched to exactly the window size, without keeping its aspect
            // ratio, so that it matches the mask cut below pixel for pixel.
            Image imTempoInfo = Dessin.RetailleImage(ImageInfo, LeTemplate.framework.width, LeTemplate.framework.height);

            Bitmap Image2Info = new Bitmap(imTempoInfo);

            if (LeTemplate.framework.Mask != null)
            {
                imMaskInfoTempo2 = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + LeTemplate.framework.Mask));
                // The mask file covers the whole frame, so only the region lying under the window
                // is cut out, giving a mask the same size as the stretched picture.
                imMaskInfoTempo = DecoupeMask(imMaskInfoTempo2, LeTemplate.framework.x, LeTemplate.framework.y, LeTemplate.framework.width, LeTemplate.framework.height);

                // Mask is driven through static members: picture and mask are set,
                // PrepareMaskImage is called, then maskedImage is drawn. All three are disposed
                // and set to null further down so the next call starts from empty members.
                Mask.loadedImage = Image2Info;
                Mask.originalMaskImage = imMaskInfoTempo;
                Mask.PrepareMaskImage();
                oGraphicImage.DrawImage(Mask.maskedImage, LeTemplate.framework.x, LeTemplate.framework.y, LeTemplate.framework.width, LeTemplate.framework.height);
            }
            else
            {
                // Without a mask the original picture, not the stretched copy, is scaled by
                // DrawImage straight into the window.
                oGraphicImage.DrawImage(ImageInfo, LeTemplate.framework.x, LeTemplate.framework.y, LeTemplate.framework.width, LeTemplate.framework.height);
            }

            // The frame is drawn after the picture so its border covers the picture's edges.
            oGraphicImage.DrawImage(imFramework, 1, 1, imFrame.Width, imFrame.Height);
            oGraphicImage.Dispose();
            // Each side of the stamp equals the picture's side plus the frame's border, which is
            // the frame size minus the window size on that axis.
            Image Stamp = Dessin.RetailleImage(imFrame, ImageInfo.Width + (imFramework.Width - LeTemplate.framework.width), ImageInfo.Height + (imFramework.Height - LeTemplate.framework.height));
            // The one-number RetailleImage overload fits the longer side to taillemax while
            // keeping the aspect ratio.
            imFrame = Dessin.RetailleImage(Stamp, LeTemplate.image.taillemax);

            // The two mask bitmaps are only created together in the mask branch, so a single test
            // guards both disposals.
            if (imMaskInfoTempo2 != null) { imMaskInfoTempo2.Dispose(); imMaskInfoTempo2 = null; imMaskInfoTempo.Dispose(); imMaskInfoTempo = null; }
            if (Mask.loadedImage != null) { Mask.loadedImage.Dispose(); Mask.loadedImage = null; }
            if (Mask.originalMaskImage != null) { Mask.originalMaskImage.Dispose(); Mask.originalMaskImage = null; }
            if (Mask.maskedImage != null) { Mask.maskedImage.Dispose(); Mask.maskedImage = null; }

            if (imTempoInfo != null) { imTempoInfo.Dispose(); imTempoInfo = null; }
            if (Image2Info != null) { Image2Info.Dispose(); Image2Info = null; }
            if (Stamp != null) { Stamp.Dispose(); Stamp = null; }
            if (imFramework != null) { imFramework.Dispose(); imFramework = null; }
            return imFrame;
        }

        /// <summary>
        /// Returns a Width x Height transparent bitmap holding the part of the mask that starts at
        /// (X, Y). Drawing the full mask at (-X, -Y) moves that point to the origin, and the
        /// bitmap's bounds clip everything outside. Example: with X=50 and Y=40, mask pixel (50,40)
        /// lands at (0,0).
        /// </summary>
        private static Bitmap DecoupeMask(Bitmap Mask, int X, int Y, int Width, int Height)
        {
            Bitmap imMaskInfo = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics oGraphicImage = Graphics.FromImage(imMaskInfo);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            oGraphicImage.Clear(Color.Transparent);

            oGraphicImage.DrawImage(Mask, -X, -Y, Mask.Width, Mask.Height);
            oGraphicImage.Dispose();

            return imMaskInfo;
        }

        /// <summary>
        /// Uses the same framing steps as MakeFramework but takes an _ImageInfo, and stretches the
        /// result back to exactly the input image's size. The frame border is therefore squeezed
        /// inside the original dimensions instead of added around them: a 200x150 image with a
        /// 600x600 frame comes back 200x150. CreateIconMulti calls it for each cover. The input
        /// image is not disposed here.
        /// </summary>
        public static Image AddFrameworkToImage(Image Image, Templates._ImageInfo TheFramework)
        {
            Bitmap imFramework;
            Bitmap imMaskInfoTempo = null;
            Bitmap imMaskInfoTempo2 = null;

            imFramework = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + TheFramework.Default));
            Image imFrame = new Bitmap(imFramework.Width, imFramework.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics oGraphicImage = Graphics.FromImage(imFrame);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;


            oGraphicImage.Clear(Color.Transparent);

            // As in MakeFramework, the picture is stretched to the window size so that it lines up
            // with the mask cut from the same window.
            Image imTempoInfo = Dessin.RetailleImage(Image, TheFramework.width, TheFramework.height);
            Bitmap Image2Info = new Bitmap(imTempoInfo);

            if (TheFramework.Mask != null)
            {
                imMaskInfoTempo2 = new Bitmap(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + TheFramework.Mask));
                imMaskInfoTempo = DecoupeMask(imMaskInfoTempo2, TheFramework.x, TheFramework.y, TheFramework.width, TheFramework.height);

                Mask.loadedImage = Image2Info;
                Mask.originalMaskImage = imMaskInfoTempo;
                
                Mask.PrepareMaskImage();

                // DoEvents lets the window process pending messages between mask preparation and
                // drawing, which happens once per cover when CreateIconMulti loops.
                Application.DoEvents();

                oGraphicImage.DrawImage(Mask.maskedImage, TheFramework.x, TheFramework.y, TheFramework.width, TheFramework.height);
            }
            else
            {
                // Without a mask the original image is scaled by DrawImage into the window.
                oGraphicImage.DrawImage(Image, TheFramework.x, TheFramework.y, TheFramework.width, TheFramework.height);
            }

            oGraphicImage.DrawImage(imFramework, 1, 1, imFramework.Width, imFramework.Height);
            oGraphicImage.Dispose();

            // The frame source is released as soon as it has been drawn, since only its copy on
            // the canvas is still needed.
            imFramework.Dispose();
            // Stretched to the input image's width and height, so the frame's own aspect ratio is
            // not kept.
            Image FrameToShow = Dessin.RetailleImage(imFrame, Image.Width, Image.Height);
            if (imMaskInfoTempo2 != null) { imMaskInfoTempo2.Dispose(); imMaskInfoTempo2 = null; imMaskInfoTempo.Dispose(); imMaskInfoTempo = null; }

            if (Mask.loadedImage != null) { Mask.loadedImage.Dispose(); Mask.loadedImage = null; }
            if (Mask.originalMaskImage != null) { Mask.originalMaskImage.Dispose(); Mask.originalMaskImage = null; }
            if (Mask.maskedImage != null) { Mask.maskedImage.Dispose(); Mask.maskedImage = null; }

            if (imTempoInfo != null) { imTempoInfo.Dispose(); imTempoInfo = null; }
            if (Image2Info != null) { Image2Info.Dispose(); Image2Info = null; }
            // The full-size canvas is disposed because only the resized copy is returned.
            if (imFrame != null) { imFrame.Dispose(); }

            return FrameToShow;
        }

        /// <summary>
        /// Builds the full HD info screen in layers: the wallpaper, the area mask image, the framed
        /// picture centered on (image.x, image.y), then the name and the optional info text. Each
        /// text is word-wrapped to its box and drawn with a drop shadow. Every step is written to a
        /// debug log under Init.FolderDatas, so the last line logged shows how far a failing call
        /// got. Wallpaper and Im_Info are left to the caller.
        /// </summary>
        public static Image GenereBackground_Infos(Templates._Info LeTemplate, Image Wallpaper, Image Im_Info, string Name, string Info)
        {
            LogDebug iLog = new LogDebug(Init.FolderDatas + "\\GenereBackground_Infos.txt", "GenereBackground_Infos " + Name);

            iLog.AddLigne("Create Image Empty");
            Bitmap imEmpty = new Bitmap(1920, 1080, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            iLog.AddLigne("Create GFX");
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);
            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;
            oGraphicImage.Clear(Color.Transparent);
            iLog.AddLigne("DrawImage Wallpaper");
            // The wallpaper is stretched to 1920x1080 whatever its own size or aspect ratio.
            oGraphicImage.DrawImage(Wallpaper, 1, 1, 1920, 1080);
            iLog.AddLigne("ImMask = Bitmap.FromFile");
            // An image loaded with FromFile keeps its file open until it is disposed, which
            // happens only in the cleanup at the end.
            Image imMask = Bitmap.FromFile(Fichiers.CheminLocal(Templates.TemplateEnCours.Path + "\\" + LeTemplate.area_info.ImageMask));
            iLog.AddLigne("DrawImage(ImMask");
            oGraphicImage.DrawImage(imMask, LeTemplate.area_info.x, LeTemplate.area_info.y, LeTemplate.area_info.width, LeTemplate.area_info.height);
            iLog.AddLigne("MakeFramework(Im_Info");
            Image Im_InfoTempo = Dessin.MakeFramework(Im_Info, LeTemplate);
            iLog.AddLigne("DrawImage(Im_InfoTempo");
            // image.x and image.y give the stamp's center, so half its width and height are
            // subtracted. Example: a 400x300 stamp centered on (960,540) is drawn from (760,390).
            oGraphicImage.DrawImage(Im_InfoTempo, LeTemplate.image.x - (Im_InfoTempo.Width / 2), LeTemplate.image.y - (Im_InfoTempo.Height / 2));
            Im_InfoTempo.Dispose();
            Im_InfoTempo = null;

            SizeF stringSize = new SizeF();
            SizeF stringSize2 = new SizeF();

            PrivateFontCollection fontCollection = new PrivateFontCollection();
            // The collection created on the line above is replaced by the one ChargeFonts builds
            // from the template's .ttf files.
            fontCollection = Dessin.ChargeFonts();

            // Each font family is looked up by its exact name through FindIndexFont, and the Font
            // is then built from that family name with the template's size and style.
            Font fontName = new Font(fontCollection.Families[Dessin.FindIndexFont(fontCollection, LeTemplate.name.font)].Name, LeTemplate.name.size, LeTemplate.name.style);
            Font fontInfo = new Font(fontCollection.Families[Dessin.FindIndexFont(fontCollection, LeTemplate.info.font)].Name, LeTemplate.info.size, LeTemplate.info.style);

            iLog.AddLigne("Ecriture Name");
            // Words are split on single spaces, so two spaces in a row give an empty word that
            // still adds one space to the line.
            string[] tabMotsName = Name.Split(new string[] { " " }, StringSplitOptions.None);
            string[] tabLignesName = new string[0];

            int NbLigne = 1;

            iLog.AddLigne("Calcul taille Name");
            // The lines array starts with one null entry. Because null + " " + word gives " word",
            // every line begins with a space.
            Array.Resize(ref tabLignesName, NbLigne);
            for (int i = 0; i < tabMotsName.Length; i++)
            {
                try
                {
                    // The current line is measured with the next word added. If the measurement
                    // throws, the width counts as 0 and the word stays on the current line.
                    string sMesure = tabLignesName[NbLigne - 1] + " " + tabMotsName[i];
                    iLog.AddLigne("MeasureString 1:" + sMesure);
                    stringSize = oGraphicImage.MeasureString(sMesure, fontName);
                    iLog.AddLigne("End MeasureString 1");
                }
                catch
                {
                    stringSize.Height = 0;
                    stringSize.Width = 0;
                }

                // A word that keeps the line narrower than name.width joins it. Otherwise the word
                // starts a new line on its own, even when that word alone is wider than the box.
                if (stringSize.Width < LeTemplate.name.width)
                {
                    tabLignesName[NbLigne - 1] = tabLignesName[NbLigne - 1] + " " + tabMotsName[i];
                }
                else
                {
                    NbLigne++;
                    Array.Resize(ref tabLignesName, NbLigne);
                    tabLignesName[NbLigne - 1] = tabLignesName[NbLigne - 1] + " " + tabMotsName[i];
                }

                // All lines so far are joined with CRLF and measured together to check the block's
                // height against the box.
                string resultString = "";
                for (int a = 0; a < tabLignesName.Length; a++)
                {
                    resultString = resultString + tabLignesName[a] + "\r\n";
                }

                try
                {
                    if (resultString != "")
                    {
                        iLog.AddLigne("MeasureString 2");
                        stringSize2 = oGraphicImage.MeasureString(resultString, fontName);
                        iLog.AddLigne("End MeasureString 2");
                    }
                    else
                    {
                        stringSize2.Height = 0;
                        stringSize2.Width = 0;
                    }
                }
                catch
                {
                    stringSize2.Height = 0;
                    stringSize2.Width = 0;
                }

                // When the block becomes taller than name.height, the loop stops and the words not
                // yet placed are dropped. The newest line is also removed, but only when three or
                // more lines exist: with NbLigne=3 the array shrinks to 2, while with NbLigne=2
                // both lines stay.
                if (stringSize2.Height > LeTemplate.name.height)
                {
                    if ((NbLigne - 1) > 1)
                    {
                        Array.Resize(ref tabLignesName, (NbLigne - 1));
                    }

                    break;
                }
            }
            // The name is rebuilt from the kept lines, each ended by CRLF, so the drawn text ends
            // with a line break.
            Name = "";
            for (int a = 0; a < tabLignesName.Length; a++)
            {
                Name = Name + tabLignesName[a] + "\r\n";
            }

            try
            {
                if (Name != "")
                {
                    iLog.AddLigne("MeasureString 3");
                    stringSize = oGraphicImage.MeasureString(Name, fontName);
                    iLog.AddLigne("End MeasureString 3");
                }
                else
                {
                    stringSize.Height = 0;
                    stringSize.Width = 0;
                }
            }
            catch
            {
                stringSize.Height = 0;
                stringSize.Width = 0;
            }

            iLog.AddLigne("DrawString Name");
            SolidBrush drawBrush = new SolidBrush(LeTemplate.name.color);
            SolidBrush drawBrushShadow = new SolidBrush(LeTemplate.name.colorShadow);
            // The shadow is drawn first, offset by name.Shadow pixels on both axes, and the text
            // is drawn over it at (x, y).
            oGraphicImage.DrawString(Name, fontName, drawBrushShadow, LeTemplate.name.Shadow + LeTemplate.name.x, LeTemplate.name.Shadow + LeTemplate.name.y);
            oGraphicImage.DrawString(Name, fontName, drawBrush, (float)(LeTemplate.name.x), (float)(LeTemplate.name.y));
            drawBrush.Dispose();
            drawBrushShadow.Dispose();



            iLog.AddLigne("Ecriture Info");
            // When Info is null only the name is written; the brushes above have already been
            // disposed, so new ones are made inside this block.
            if (Info != null)
            {
                // The text is filtered first.
                Info = MyDuneMusic.LastFm.FiltreCommentaire(Info);
                // Info uses the same wrapping as the name, but with the info font and the info box
                // size.
                string[] tabMotsInfo = Info.Split(new string[] { " " }, StringSplitOptions.None);
                string[] tabLignesInfo = new string[0];

                NbLigne = 1;

                iLog.AddLigne("Calcul taille Info");
                Array.Resize(ref tabLignesInfo, NbLigne);
                for (int i = 0; i < tabMotsInfo.Length; i++)
                {
                    try
                    {
                        string sMesure = tabLignesInfo[NbLigne - 1] + " " + tabMotsInfo[i];
                        iLog.AddLigne("MeasureString 1:" + sMesure);
                        stringSize = oGraphicImage.MeasureString(sMesure, fontInfo);
                        iLog.AddLigne("End MeasureString 1");
                    }
                    catch
                    {
                        stringSize.Height = 0;
                        stringSize.Width = 0;
                    }

                    if (stringSize.Width < LeTemplate.info.width)
                    {
                        tabLignesInfo[NbLigne - 1] = tabLignesInfo[NbLigne - 1] + " " + tabMotsInfo[i];
                    }
                    else
                    {
                        NbLigne++;
                        Array.Resize(ref tabLignesInfo, NbLigne);
                        tabLignesInfo[NbLigne - 1] = tabLignesInfo[NbLigne - 1] + " " + tabMotsInfo[i];
                    }

                    string resultString = "";
                    for (int a = 0; a < tabLignesInfo.Length; a++)
                    {
                        resultString = resultString + tabLignesInfo[a] + "\r\n";
                    }

                    try
                    {
                        if (resultString != "")
                        {
                            iLog.AddLigne("MeasureString 2");
                            stringSize2 = oGraphicImage.MeasureString(resultString, fontInfo);
                            iLog.AddLigne("End MeasureString 2");
                        }
                        else
                        {
                            stringSize2.Height = 0;
                            stringSize2.Width = 0;
                        }
                    }
                    catch
                    {
                        stringSize2.Height = 0;
                        stringSize2.Width = 0;
                    }

                    // On overflow, the surplus line is dropped and " ..." marks the last kept
                    // line. With only one or two lines, nothing is dropped and the mark goes on the
                    // first line.
                    if (stringSize2.Height > LeTemplate.info.height)
                    {
                        if ((NbLigne - 1) > 1)
                        {
                            Array.Resize(ref tabLignesInfo, (NbLigne - 1));
                        }
                        // Example: an overflow at NbLigne=4 shrinks the array to 3 lines, and
                        // LastLine=2 is the last line kept.
                        int LastLine = Math.Max(NbLigne - 2, 0);
                        tabLignesInfo[LastLine] = tabLignesInfo[LastLine] + " ...";
                        break;
                    }
                }

                // The kept lines are joined with CRLF into the text that is drawn.
                string resultString2 = "";
                for (int a = 0; a < tabLignesInfo.Length; a++)
                {
                    resultString2 = resultString2 + tabLignesInfo[a] + "\r\n";
                }

                drawBrush = new SolidBrush(LeTemplate.info.color);
                drawBrushShadow = new SolidBrush(LeTemplate.info.colorShadow);
                iLog.AddLigne("DrawString InfoFinal");
                // As with the name, the shadow is offset by info.Shadow and drawn under the text.
                oGraphicImage.DrawString(resultString2, fontInfo, drawBrushShadow, LeTemplate.info.Shadow + LeTemplate.info.x, LeTemplate.info.Shadow + LeTemplate.info.y);
                oGraphicImage.DrawString(resultString2, fontInfo, drawBrush, (float)(LeTemplate.info.x), (float)(LeTemplate.info.y));
                drawBrush.Dispose();
                drawBrushShadow.Dispose();
            }

            iLog.AddLigne("ImMask.Dispose");
            // Disposing the mask image here also releases the template file it was loaded from.
            imMask.Dispose();
            imMask = null;
            iLog.AddLigne("Dispose Font 1");
            // The two fonts are disposed before the private collection their families come from.
            fontName.Dispose();
            fontName = null;
            iLog.AddLigne("Dispose Font 2");
            fontInfo.Dispose();
            fontInfo = null;
            iLog.AddLigne("Dispose Font 3");
            fontCollection.Dispose();
            fontCollection = null;

            oGraphicImage.Dispose();
            iLog.AddLigne("Fin");
            // Closes the debug log opened at the start of this method.
            iLog.Close("GenereBackground_Infos");

            return imEmpty;

        }

        /// <summary>
        /// The menu background is just the wallpaper stretched to 1920x1080 and drawn at (1,1) on a
        /// transparent canvas.
        /// </summary>
        public static Image GenereBackground_Menus(Templates._Menu LeTemplate, Image Wallpaper)
        {
            Bitmap imEmpty = new Bitmap(1920, 1080, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;


            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);
            oGraphicImage.DrawImage(Wallpaper, 1, 1, 1920, 1080);

            oGraphicImage.Dispose();

            return imEmpty;

        }
        #endregion


        #region Listes Messages
        /// <summary>
        /// Cell size is the area minus its padding, divided by the number of columns or rows using
        /// integer division, less a fixed 30 px in width and 56 px in height. Example: width 1200,
        /// left and right padding 50 each, 4 columns gives 275 per cell and an icon width of 245. A
        /// zero column or row count throws DivideByZeroException.
        /// </summary>
        public static System.Drawing.Size CalculateIconForOneTemplate(Templates._AreaItems LeTemplate)
        {
            System.Drawing.Size isize = new Size();

            int iWidthWithPadding = ((LeTemplate.width - (LeTemplate.Padding.left + LeTemplate.Padding.right)) / LeTemplate.num_cols);
            int iHeightWithPadding = ((LeTemplate.height - (LeTemplate.Padding.top + LeTemplate.Padding.bottom)) / LeTemplate.num_rows);
            isize.Width = iWidthWithPadding - 30;
            isize.Height = iHeightWithPadding - 56;

            return isize;
        }

        /// <summary>
        /// Returns the smaller side of the icon size, which is the largest square icon that fits a
        /// cell. Example: 245x180 gives 180.
        /// </summary>
        public static int CalculateSizeMaxIconForOneTemplate(Templates._AreaItems LeTemplate)
        {
            System.Drawing.Size SizeMaxIcon = CalculateIconForOneTemplate(LeTemplate);
            int iSizeMaxWin = SizeMaxIcon.Width;

            if (SizeMaxIcon.Height < SizeMaxIcon.Width)
            {
                iSizeMaxWin = SizeMaxIcon.Height;
            }

            return iSizeMaxWin;
        }

        /// <summary>
        /// Draws a menu preview: the background, an optional glass box, then the icons row by row,
        /// each centered in its cell. Icons are scaled by icon_scale_factor, except the one at
        /// IndexSelect, which uses icon_sel_scale_factor and may get the selection frame. Without
        /// icons every cell gets the resource default icon. Any exception while drawing is
        /// swallowed and the image drawn so far is returned. Background is disposed here, so
        /// callers must not reuse it.
        /// </summary>
        public static Image GenerePreview(Image Background, Templates._AreaItems LeTemplate, Image[] LesIcons = null, int IndexSelect = 2)
        {
            Bitmap imEmpty = new Bitmap(1920, 1080, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);

            try
            {
                oGraphicImage.DrawImage(Background, 1, 1, 1920, 1080);

                if (LeTemplate.paint_content_box_background == "yes")
                {
                    using (Image ImageBox = Dessin.Genere_box_background(LeTemplate))
                    {
                        // The glass box is made at the area's exact size and stretched 20 px wider
                        // and 23 px taller, then drawn 3 px up and left of the area.
                        oGraphicImage.DrawImage(ImageBox, LeTemplate.x - 3, LeTemplate.y - 3, LeTemplate.width + 20, LeTemplate.height + 23);
                    }
                }

                // The default icon is fitted to the largest square side a cell allows, keeping its
                // aspect ratio.
                System.Drawing.Image imDefaultIcon = RetailleImage(new Bitmap(MyDuneMusic.Properties.Resources.MyDuneHDMusic), Dessin.CalculateSizeMaxIconForOneTemplate(LeTemplate));

                if (LesIcons == null)
                {
                    // Every cell holds the same default icon object, which is disposed once after
                    // the loop, not once per cell.
                    LesIcons = new System.Drawing.Image[(LeTemplate.num_cols * LeTemplate.num_rows)];
                    for (int i = 0; i < LesIcons.Length; i++)
                    {
                        LesIcons[i] = imDefaultIcon;
                    }
                }

                // These are the same cell sizes as CalculateIconForOneTemplate, without its fixed
                // margins.
                int iIconWidthWithPadding = ((LeTemplate.width - (LeTemplate.Padding.left + LeTemplate.Padding.right)) / LeTemplate.num_cols);

                int iIconHeightWithPadding = ((LeTemplate.height - (LeTemplate.Padding.top + LeTemplate.Padding.bottom)) / LeTemplate.num_rows);

                // xIcon and yIcon hold the current cell's offset inside the area, starting at the
                // top-left padding.
                int xIcon = LeTemplate.Padding.left;
                int yIcon = LeTemplate.Padding.top;

                // The selection frame is 26 px larger than a cell on each axis and is drawn 13 px
                // up and left of it, so it overhangs the cell by 13 px on every side.
                System.Drawing.Image imSelectionBox = Genere_box_selection(iIconWidthWithPadding + 26, iIconHeightWithPadding + 26);

                int iCol = 1;

                for (int i = 0; i < LesIcons.Length; i++)
                {
                    double scale = LeTemplate.icon_scale_factor;
                    if (IndexSelect == i)
                    {
                        scale = LeTemplate.icon_sel_scale_factor;
                    }

                    System.Drawing.Image imResized = RescaleImage(LesIcons[i], scale);

                    // Each icon's position is the area origin plus the cell offset plus half the
                    // cell minus half the icon. Example: a 275 px cell and a 200 px icon put the
                    // icon 37 px in from the cell's left edge.
                    oGraphicImage.DrawImage(imResized, xIcon + LeTemplate.x + (iIconWidthWithPadding / 2) - (imResized.Width / 2), yIcon + LeTemplate.y + (iIconHeightWithPadding / 2) - (imResized.Height / 2));

                    // The selection frame is drawn after its icon so it sits on top of it.
                    if (IndexSelect == i & LeTemplate.paint_icon_selection_box == "yes")
                    {
                        oGraphicImage.DrawImage(imSelectionBox, xIcon + LeTemplate.x - 13, yIcon + LeTemplate.y - 13);
                    }

                    // After num_cols cells, x returns to the left padding and y moves down one
                    // cell. Icons past num_cols*num_rows keep moving down, below the area.
                    if (iCol == LeTemplate.num_cols)
                    {
                        xIcon = LeTemplate.Padding.left;
                        yIcon = yIcon + iIconHeightWithPadding;
                        iCol = 1;
                    }
                    else
                    {
                        xIcon = xIcon + iIconWidthWithPadding;
                        iCol++;
                    }

                    // Only the rescaled copy is disposed each time; the icons in LesIcons are left
                    // as they are.
                    if (imResized != null) { imResized.Dispose(); imResized = null; }
                }
                if (imSelectionBox != null) { imSelectionBox.Dispose(); imSelectionBox = null; }
                if (imDefaultIcon != null) { imDefaultIcon.Dispose(); imDefaultIcon = null; }
            }
            catch
            {

            }

            if (Background != null) { Background.Dispose(); Background = null; }

            oGraphicImage.Dispose();
            oGraphicImage = null;


            return imEmpty;
        }

        /// <summary>
        /// Builds a width x height glass panel from eight resource pieces. The four corners are
        /// placed at the panel's corners, the side pieces are repeated on every pixel row between
        /// the corners, and the top and bottom pieces on every pixel column between them. The
        /// inside is then filled with one color.
        /// </summary>
        private static System.Drawing.Image Genere_box_background(Templates._AreaItems LeTemplate)
        {
            Bitmap imEmpty = new Bitmap(LeTemplate.width, LeTemplate.height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;


            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);

            System.Drawing.Image im_osd_glass_bottom = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_bottom);
            System.Drawing.Image im_osd_glass_bottom_left = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_bottom_left);
            System.Drawing.Image im_osd_glass_bottom_right = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_bottom_right);
            System.Drawing.Image im_osd_glass_left = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_left);
            System.Drawing.Image im_osd_glass_right = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_right);
            System.Drawing.Image im_osd_glass_top = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_top);
            System.Drawing.Image im_osd_glass_top_left = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_top_left);
            System.Drawing.Image im_osd_glass_top_right = new Bitmap(MyDuneMusic.Properties.Resources.osd_glass_top_right);

            oGraphicImage.DrawImage(im_osd_glass_top_left, 1, 1);
            oGraphicImage.DrawImage(im_osd_glass_bottom_left, 1, LeTemplate.height - im_osd_glass_bottom_left.Height);
            oGraphicImage.DrawImage(im_osd_glass_top_right, LeTemplate.width - im_osd_glass_top_right.Width, 1);
            oGraphicImage.DrawImage(im_osd_glass_bottom_right, LeTemplate.width - im_osd_glass_bottom_right.Width, LeTemplate.height - im_osd_glass_bottom_right.Height);

            // The loop runs from one pixel below the top-left corner while y stays under height
            // minus the bottom-left corner's height. Example: a 400 px panel with 20 px corners
            // draws rows 21 to 379.
            for (int y = im_osd_glass_top_left.Height + 1; y < (LeTemplate.height - (im_osd_glass_top_left.Height + im_osd_glass_bottom_left.Height)) + im_osd_glass_top_left.Height; y++)
            {
                oGraphicImage.DrawImage(im_osd_glass_left, 1, y);
                oGraphicImage.DrawImage(im_osd_glass_right, LeTemplate.width - im_osd_glass_right.Width, y);
            }

            // Likewise x runs from one pixel right of the top-left corner while it stays under
            // width minus the top-right corner's width.
            for (int x = im_osd_glass_top_left.Width + 1; x < (LeTemplate.width - (im_osd_glass_top_left.Width + im_osd_glass_top_right.Width)) + im_osd_glass_top_left.Width; x++)
            {
                oGraphicImage.DrawImage(im_osd_glass_top, x, 1);
                oGraphicImage.DrawImage(im_osd_glass_bottom, x, LeTemplate.height - im_osd_glass_bottom.Height);
            }

            // The hex string, without its '#', is parsed with AllowHexSpecifier into one 32-bit
            // ARGB value for Color.FromArgb.
            System.Drawing.Color OSDColor = System.Drawing.Color.FromArgb(Int32.Parse("#99000000".Replace("#", ""), System.Globalization.NumberStyles.AllowHexSpecifier));

            System.Drawing.SolidBrush OSDBrushInter = new SolidBrush(OSDColor);

            // The fill covers only the rectangle between the corner pieces, so the glass edges
            // stay as drawn.
            oGraphicImage.FillRectangle(OSDBrushInter, im_osd_glass_top_left.Width, im_osd_glass_top_left.Height, LeTemplate.width - (im_osd_glass_top_left.Width + im_osd_glass_top_right.Width), (LeTemplate.height - (im_osd_glass_top_left.Height + im_osd_glass_bottom_left.Height)));
            OSDBrushInter.Dispose();


            im_osd_glass_bottom.Dispose();
            im_osd_glass_bottom_left.Dispose();
            im_osd_glass_bottom_right.Dispose();
            im_osd_glass_left.Dispose();
            im_osd_glass_right.Dispose();
            im_osd_glass_top.Dispose();
            im_osd_glass_top_left.Dispose();
            im_osd_glass_top_right.Dispose();

            oGraphicImage.Dispose();
            oGraphicImage = null;


            return imEmpty;

        }

        /// <summary>
        /// Assembles the selection frame from eight resource pieces, with the same corner and edge
        /// placement as Genere_box_background. No fill is applied, so the inside stays transparent
        /// and the icon under it shows through.
        /// </summary>
        private static System.Drawing.Image Genere_box_selection(int width, int height)
        {
            Bitmap imEmpty = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;


            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);

            System.Drawing.Image selection_bottom = new Bitmap(MyDuneMusic.Properties.Resources.selection_bottom);
            System.Drawing.Image selection_bottom_left = new Bitmap(MyDuneMusic.Properties.Resources.selection_bottom_left);
            System.Drawing.Image selection_bottom_right = new Bitmap(MyDuneMusic.Properties.Resources.selection_bottom_right);
            System.Drawing.Image selection_left = new Bitmap(MyDuneMusic.Properties.Resources.selection_left);
            System.Drawing.Image selection_right = new Bitmap(MyDuneMusic.Properties.Resources.selection_right);
            System.Drawing.Image selection_top = new Bitmap(MyDuneMusic.Properties.Resources.selection_top);
            System.Drawing.Image selection_top_left = new Bitmap(MyDuneMusic.Properties.Resources.selection_top_left);
            System.Drawing.Image selection_top_right = new Bitmap(MyDuneMusic.Properties.Resources.selection_top_right);

            oGraphicImage.DrawImage(selection_top_left, 1, 1);
            oGraphicImage.DrawImage(selection_bottom_left, 1, height - selection_bottom_left.Height);
            oGraphicImage.DrawImage(selection_top_right, width - selection_top_right.Width, 1);
            oGraphicImage.DrawImage(selection_bottom_right, width - selection_bottom_right.Width, height - selection_bottom_right.Height);

            for (int y = selection_top_left.Height + 1; y < (height - (selection_top_left.Height + selection_bottom_left.Height)) + selection_top_left.Height; y++)
            {
                oGraphicImage.DrawImage(selection_left, 1, y);
                oGraphicImage.DrawImage(selection_right, width - selection_right.Width, y);
            }

            for (int x = selection_top_left.Width + 1; x < (width - (selection_top_left.Width + selection_top_right.Width)) + selection_top_left.Width; x++)
            {
                oGraphicImage.DrawImage(selection_top, x, 1);
                oGraphicImage.DrawImage(selection_bottom, x, height - selection_bottom.Height);
            }

            selection_bottom.Dispose();
            selection_bottom_left.Dispose();
            selection_bottom_right.Dispose();
            selection_left.Dispose();
            selection_right.Dispose();
            selection_top.Dispose();
            selection_top_left.Dispose();
            selection_top_right.Dispose();

            //Dispose free mem
            oGraphicImage.Dispose();
            oGraphicImage = null;


            return imEmpty;

        }

        /// <summary>
        /// Builds a 500x500 collage of up to eight covers. For each .png in PathImages whose base
        /// name has a .jpg in PathCache, that jpg is fitted to 200 px, framed with
        /// LeTemplate.framework, rotated by a random angle and dropped at a random point kept
        /// inside the canvas. A cover that throws is skipped. Returns null when no cover was drawn,
        /// so callers must test for null.
        /// </summary>
        public static Image CreateIconMulti(string PathImages, Templates._Menu LeTemplate, string PathCache)
        {
            Bitmap imEmpty = new Bitmap(500, 500, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);

            DirectoryInfo dirs = new DirectoryInfo(PathImages);
            FileInfo[] files = dirs.GetFiles("*.png");

            int cp = 0, memx = 0, memy = 0, memangle = 0;

            System.Drawing.Image imLocalImage = null;
            System.Drawing.Image imResize = null;
            System.Drawing.Image imStamp = null;


            foreach (FileInfo CurFile in files)
            {
                // The png only supplies a name; the picture itself is read from the cache.
                // Example: abc.png leads to PathCache\abc.jpg.
                string NameWithoutExtension = CurFile.Name.Substring(0, CurFile.Name.Length - CurFile.Extension.Length);
                if (MyDuneMusic.Fichiers.Exists2(PathCache + "\\" + NameWithoutExtension + ".jpg"))
                {
                    try
                    {
                        imLocalImage = new Bitmap(Fichiers.CheminLocal(PathCache + "\\" + NameWithoutExtension + ".jpg"));

                        imResize = RetailleImage(imLocalImage, 200);
                        imStamp =Dessin.AddFrameworkToImage(imResize, LeTemplate.framework);



                        // x comes from a time-seeded Random in [141, 359), the upper bound of Next
                        // being exclusive. y uses a Random seeded with x plus the previous cover's
                        // y (0 for the first) and the same range, since the canvas is square. The
                        // angle is seeded with x minus y and falls in [-60, 59].
                        Random numbx = new Random();
                        memx = numbx.Next(141, imEmpty.Width - 141);
                        numbx = new Random(memx + memy);
                        memy = numbx.Next(141, imEmpty.Width - 141);

                        Random angle = new Random(memx - memy);
                        memangle = angle.Next(-60, 60);

                        Bitmap Source = new Bitmap(imStamp);
                        // The rotated cover is centered on the chosen point before the clamping
                        // below.
                        Bitmap rotatedImage = rotateImage(Source, memangle);
                        int xx = memx - (rotatedImage.Width / 2);
                        int yy = memy - (rotatedImage.Height / 2);
                        // xx and yy are clamped so the rotated cover stays inside the canvas.
                        if (xx < 0) { xx = 0; }
                        if (yy < 0) { yy = 0; }
                        if ((xx + rotatedImage.Width) > imEmpty.Width) { xx = imEmpty.Width - rotatedImage.Width; }
                        if ((yy + rotatedImage.Height) > imEmpty.Height) { yy = imEmpty.Height - rotatedImage.Height; }
                        oGraphicImage.DrawImage(rotatedImage, xx, yy);


                        imLocalImage.Dispose();
                        imResize.Dispose();
                        imStamp.Dispose();
                        Source.Dispose();
                        rotatedImage.Dispose();

                        cp++;

                        
                        // The count only increases after a successful draw, so covers that failed
                        // do not count toward the limit of eight.
                        if (cp >= 8)
                        {
                            break;
                        }
                    }
                    catch
                    {

                    }
                }

            }

            if (cp == 0)
            {
                imEmpty.Dispose();
                imEmpty = null;
            }

            oGraphicImage.Dispose();
            oGraphicImage = null;

            return imEmpty;
        }

        /// <summary>
        /// Returns a new bitmap just large enough to hold bmp rotated by angle degrees, shifted so
        /// that no part falls at negative coordinates. The box is |sin|·h + |cos|·w wide and
        /// |sin|·w + |cos|·h tall. Example: 200x100 at 30° gives about 223x186. bmp itself is not
        /// disposed.
        /// </summary>
        public static Bitmap rotateImage(Bitmap bmp, float angle)
        {
            // Angles above 180 are turned negative, so 270 becomes -90. Because % keeps the sign,
            // -400 becomes -40.
            angle = angle % 360;

            if (angle > 180)
                angle -= 360;

            PixelFormat pf = default(PixelFormat);
            pf = PixelFormat.Format32bppArgb;

            float sin = (float)Math.Abs(Math.Sin(angle * Math.PI / 180.0)); // this function takes radians
            float cos = (float)Math.Abs(Math.Cos(angle * Math.PI / 180.0)); // this one too
            float newImgWidth = sin * bmp.Height + cos * bmp.Width;
            float newImgHeight = sin * bmp.Width + cos * bmp.Height;
            float originX = 0f;
            float originY = 0f;

            // In GDI+ a positive angle turns clockwise, which swings the bottom-left corner to x =
            // -sin·h, so the origin moves right by that much. Example: 200x100 at 30° moves it 50
            // px. A negative angle lifts the top-right corner, so the origin moves down by sin·w
            // instead. Past ±90° both axes are shifted.
            if (angle > 0)
            {
                if (angle <= 90)
                    originX = sin * bmp.Height;
                else
                {
                    originX = newImgWidth;
                    originY = newImgHeight - sin * bmp.Width;
                }
            }
            else
            {
                if (angle >= -90)
                    originY = sin * bmp.Width;
                else
                {
                    originX = newImgWidth - sin * bmp.Height;
                    originY = newImgHeight;
                }
            }

            // The float sizes are truncated to int, so the canvas can be up to one pixel smaller
            // than the exact box on each axis.
            Bitmap newImg = new Bitmap((int)newImgWidth, (int)newImgHeight, pf);
            Graphics g = Graphics.FromImage(newImg);

            //Suppression des objets en cour et réinit du background
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.Clear(Color.Transparent);

            g.TranslateTransform(originX, originY); // offset the origin to our calculated values
            g.RotateTransform(angle); // set up rotate
            // Bilinear interpolation replaces the bicubic mode set above for the rotated draw.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear; // set up interpolation
            // DrawImageUnscaled keeps bmp at its own size, and the translate and rotate transforms
            // place it.
            g.DrawImageUnscaled(bmp, 0, 0); // draw the image at 0, 0
            g.Dispose();

            return newImg;
        }
        #endregion

        #region User Controls X,Y
        /// <summary>
        /// Returns a transparent 1920x1080 overlay carrying only a 2 px red rectangle outline at
        /// the given position and size.
        /// </summary>
        public static Image ImageAvecSelection(int X, int Y, int Width, int Height)
        {
            Bitmap imEmpty = new Bitmap(1920, 1080, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);
            using (Pen PenSelection = new Pen(Color.Red, 2))
            {
                oGraphicImage.DrawRectangle(PenSelection, X, Y, Width, Height);
            }
            oGraphicImage.Dispose();
            return imEmpty;
        }
        #endregion

        #region Corps du programme
        /// <summary>
        /// Copies ImageBase at (1,1), then draws Stamp on top. The stamp is drawn at its own size
        /// only when posX and posY both differ from 1; otherwise it is stretched to ImageBase's
        /// full size, so (1,200) stretches it. Stamp is disposed here, ImageBase is not.
        /// </summary>
        public static Image StampOnImage(Image ImageBase, Image Stamp, int posX = 1, int posY = 1)
        {
            Bitmap imEmpty = new Bitmap(ImageBase.Width, ImageBase.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);
            oGraphicImage.DrawImage(ImageBase, 1, 1, ImageBase.Width, ImageBase.Height);
            int x = ImageBase.Width, y = ImageBase.Height;
            if (posX != 1 && posY != 1)
            {
                x = Stamp.Width; y = Stamp.Height;
            }
            oGraphicImage.DrawImage(Stamp, posX, posY, x, y);
            Stamp.Dispose();
            oGraphicImage.Dispose();
            return imEmpty;
        }

        /// <summary>
        /// Index of the default wallpaper last returned. It is -1 until the first call and keeps
        /// its value between calls.
        /// </summary>
        private static int DefaultWallpaperPre = -1;

        /// <summary>
        /// Hands out the .jpg files under the template's DefaultWallpaper folder and its subfolders
        /// in turn, starting after a random one. Example: with 3 files and a random start of 2, the
        /// index moves to 3 and wraps to 0, then the next call gives 1. Any exception, including an
        /// empty folder making files[0] fail, returns the fixed DefaultWallpaper.jpg path instead.
        /// </summary>
        public static string DefaultWallpaper()
        {
            string DefaultWallpaperPath = Templates.TemplateEnCours.Path + "\\DefaultWallpaper\\DefaultWallpaper.jpg";
            try
            {
                DirectoryInfo dirs = new DirectoryInfo(Templates.TemplateEnCours.Path + "\\DefaultWallpaper");
                FileInfo[] files = dirs.GetFiles("*.jpg", SearchOption.AllDirectories);

                if (DefaultWallpaperPre == -1)
                {
                    Random DefaultWallpaperAleatoire = new Random();
                    DefaultWallpaperPre = DefaultWallpaperAleatoire.Next(0, files.Count());
                }

                DefaultWallpaperPre++;
                if (DefaultWallpaperPre > (files.Count() - 1))
                {
                    DefaultWallpaperPre = 0;
                }

                DefaultWallpaperPath = files[DefaultWallpaperPre].FullName;

            }
            catch { }

            return DefaultWallpaperPath;
        }

        /// <summary>
        /// Loads the file and stretches it to 1920x1080 without keeping its aspect ratio. Disposing
        /// the loaded image releases the file.
        /// </summary>
        public static Image ImageFileToFullHD(string PathImage)
        {
            System.Drawing.Image imFond = Image.FromFile(Fichiers.CheminLocal(PathImage));

            Bitmap imEmpty = new Bitmap(1920, 1080, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);
            oGraphicImage.DrawImage(imFond, 1, 1, 1920, 1080);


            imFond.Dispose();

            oGraphicImage.Dispose();

            return imEmpty;
        }

        /// <summary>
        /// Fits the longer side to TailleMax and keeps the aspect ratio; a square counts as wide.
        /// Example: 800x600 with 200 gives 200x150, and 600x800 gives 150x200. This overload draws
        /// at (0,0).
        /// </summary>
        public static Image RetailleImage(System.Drawing.Image ImageBase, int TailleMax)
        {
            int height = 0, width = 0;
            double ratio = (double)ImageBase.Width / (double)ImageBase.Height;

            if (ratio >= 1)
            {
                width = TailleMax;
                height = (int)((double)TailleMax / ratio);
            }
            else
            {
                height = TailleMax;
                width = (int)((double)TailleMax * ratio);
            }

            Bitmap imEmpty = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);
            oGraphicImage.DrawImage(ImageBase, 0, 0, width, height);


            oGraphicImage.Dispose();

            return imEmpty;
        }

        /// <summary>
        /// Copies the image into a same-size ARGB bitmap, using default Graphics settings, then
        /// clones the CropLocation region. The rectangle must lie inside the image, or Clone
        /// throws.
        /// </summary>
        public static Image Crop(Image ImageBase, Rectangle CropLocation)
        {
            Bitmap imEmpty = new Bitmap(ImageBase.Width, ImageBase.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);


            oGraphicImage.DrawImage(ImageBase, 0, 0, ImageBase.Width, ImageBase.Height);

            Bitmap bmpImage = imEmpty.Clone(CropLocation, imEmpty.PixelFormat);

            imEmpty.Dispose();
            oGraphicImage.Dispose();

            return bmpImage;
        }

        /// <summary>
        /// Forwards the Size's width and height to the overload that stretches to an exact size.
        /// </summary>
        public static Image RetailleImage(System.Drawing.Image ImageBase, Size Taille)
        {
            return RetailleImage(ImageBase, Taille.Width, Taille.Height);
        }

        /// <summary>
        /// Stretches to exactly Width x Height without keeping the aspect ratio, drawing at (1,1).
        /// </summary>
        public static Image RetailleImage(System.Drawing.Image ImageBase, int Width, int Height)
        {
            Bitmap imEmpty = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);
            oGraphicImage.DrawImage(ImageBase, 1, 1, Width, Height);
            oGraphicImage.Dispose();
            return imEmpty;
        }

        /// <summary>
        /// The canvas is exactly Width x Height. A wide or square image fills the width and is
        /// centered vertically; a tall one fills the height and is centered horizontally. Example:
        /// 400x200 into 300x300 is drawn 300x150 at y = 1 + 150 - 75 = 76.
        /// </summary>
        public static Image RetailleImage(System.Drawing.Image ImageBase, int Width, int Height, bool SaveProportion)
        {
            int width = 0, height = 0;
            Bitmap imEmpty = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);

            double ratio = (double)ImageBase.Width / (double)ImageBase.Height;

            if (ratio >= 1)
            {
                width = Width;
                height = (int)((double)Width / ratio);
                oGraphicImage.DrawImage(ImageBase, 1, 1 + (Height / 2) - (height / 2), width, height);
            }
            else
            {
                height = Height;
                width = (int)((double)Height * ratio);
                oGraphicImage.DrawImage(ImageBase, 1 + (Width / 2) - (width / 2), 1, width, height);
            }

            oGraphicImage.Dispose();

            return imEmpty;
        }

        /// <summary>
        /// Both sides are multiplied by Scale and truncated. Example: 180x180 at 1.25 gives
        /// 225x225. A scale that truncates a side to 0 makes the Bitmap constructor throw.
        /// </summary>
        public static Image RescaleImage(System.Drawing.Image ImageBase, double Scale)
        {
            int width = 0, height = 0;

            height = (int)(ImageBase.Height * Scale);
            width = (int)(ImageBase.Width * Scale);

            Bitmap imEmpty = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            //Creé Graphics
            Graphics oGraphicImage = Graphics.FromImage(imEmpty);

            oGraphicImage.CompositingQuality = CompositingQuality.HighQuality;
            oGraphicImage.InterpolationMode = InterpolationMode.HighQualityBicubic;
            oGraphicImage.SmoothingMode = SmoothingMode.HighQuality;

            //Suppression des objets en cour et réinit du background
            oGraphicImage.Clear(Color.Transparent);

            oGraphicImage.DrawImage(ImageBase, 1, 1, width, height);

            oGraphicImage.Dispose();

            return imEmpty;
        }
        #endregion

        #region Fonts
        /// <summary>
        /// Adds every .ttf under the template folder, subfolders included, to a new private
        /// collection. The caller must dispose the collection after the fonts built from it.
        /// </summary>
        public static System.Drawing.Text.PrivateFontCollection ChargeFonts()
        {
            PrivateFontCollection fontCollection = new PrivateFontCollection();

            DirectoryInfo dirs = new DirectoryInfo(Templates.TemplateEnCours.Path);
            FileInfo[] CurFiles = dirs.GetFiles("*.ttf", SearchOption.AllDirectories);
            foreach (FileInfo CurFile in CurFiles)
            {
                fontCollection.AddFontFile(CurFile.FullName);
            }

            return fontCollection;
        }

        /// <summary>
        /// Linear search for the first family whose name equals NameFont exactly, case included.
        /// When nothing matches, the loop ends and Families.Length is returned.
        /// </summary>
        public static int FindIndexFont(PrivateFontCollection fontCollection, string NameFont)
        {
            int ret = -1;
            for (ret = 0; ret < fontCollection.Families.Length; ret++)
            {
                if (fontCollection.Families[ret].Name == NameFont)
                {
                    break;
                }
            }
            return ret;
        }
        #endregion

        #region Miniature
        /// <summary>
        /// Scans the codecs returned by ImageCodecInfo.GetImageDecoders and returns the first whose
        /// FormatID equals format.Guid, or null when none matches.
        /// </summary>
        public static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }
        #endregion
    }
}
