using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;

namespace MyDuneMusic
{
    /// <summary>
    /// Every member is static, so the process holds exactly one current template, and any code
    /// reading these fields sees whatever ReadTemplate or an editor last put there.
    /// </summary>
    public class Templates
    {
        /// <summary>
        /// Shared between ReadTemplate and UpdateTemplate: the read fills it from disk, and the
        /// update edits and saves the same instance, so the saved file keeps any elements or
        /// attributes this class never maps.
        /// </summary>
        private static XmlDocument LeXmlDocument = new XmlDocument();

        /// <summary>
        /// Describes one template folder; GetAllTemplates fills only Name and Path, and
        /// ReadTemplate fills InternalName, author and version from the attributes of the root
        /// template element.
        /// </summary>
        public struct Template
        {
            public String Name;
            public String InternalName;
            public String Path;
            public String author;
            public String version;
        }

        /// <summary>
        /// Padding in the four directions, read from the padding_left, padding_right, padding_top
        /// and padding_bottom attributes of an area element.
        /// </summary>
        public struct _paddingInfo
        {
            public int right;
            public int left;
            public int top;
            public int bottom;
        }

        /// <summary>
        /// Grid-style area read by ReadNodeAreaItems; every attribute it maps is required when the
        /// element exists, and a missing element yields an all-zero value with null strings.
        /// </summary>
        public struct _AreaItems
        {
            public int x;
            public int y;
            public int width;
            public int height;
            public int num_rows;
            public int num_cols;

            public String paint_icon_selection_box;
            public String paint_content_box_background;
            /// <summary>
            /// Both scale factors are stored in the XML with a dot as decimal separator, whatever
            /// the machine's culture.
            /// </summary>
            public double icon_scale_factor;
            public double icon_sel_scale_factor;

            public _paddingInfo Padding;
        }

        /// <summary>
        /// Rectangle plus mask name for the info panel of an artist, album or compilation view.
        /// </summary>
        public struct _AreaInfo
        {
            public int x;
            public int y;
            public int width;
            public int height;
            public String ImageMask;
        }

        /// <summary>
        /// Image placement; width, height and taillemax are -1 when the XML omits the matching
        /// attribute, and SetNodeImages uses that -1 to skip writing them.
        /// </summary>
        public struct _ImageInfo
        {
            public int x;
            public int y;
            public int width;
            public int height;
            /// <summary>
            /// Read from the sizemax attribute.
            /// </summary>
            public int taillemax;
            public String Default;
            public String Mask;
        }

        /// <summary>
        /// Text placement and styling read by ReadNodeTextInfo.
        /// </summary>
        public struct _TextInfo
        {
            public int x;
            public int y;
            public int width;
            public int height;
            public String font;
            public int size;
            /// <summary>
            /// Built from an eight- or six-digit hex value; with six digits the alpha byte is zero.
            /// </summary>
            public Color color;
            public Color colorShadow;
            public int Shadow;
            /// <summary>
            /// Holds one style only; ReadNodeTextInfo never combines flags, and SetNodeTextInfo
            /// writes combined flags as REGULAR.
            /// </summary>
            public FontStyle style;
        }

        /// <summary>
        /// Settings for the main menu screen: logo position defaults to 50,35 when the logo element
        /// is absent.
        /// </summary>
        public struct _Main
        {
            public String background;
            public _AreaItems area;
            public int logo_x;
            public int logo_y;
            public _TextInfo TexteLogo;
            public _TextInfo TexteInfo;
        }

        /// <summary>
        /// Settings for one menu screen; background and Icon are assigned only when their elements
        /// exist, so otherwise they keep their previous values.
        /// </summary>
        public struct _Menu
        {
            public String background;
            public _AreaItems area;
            public String Icon;
            public _ImageInfo framework;
        }

        /// <summary>
        /// Settings for an info screen: the item grid, the info panel, two text blocks and two
        /// images.
        /// </summary>
        public struct _Info
        {
            public _AreaItems area_item;
            public _AreaInfo area_info;
            public _TextInfo name;
            public _TextInfo info;
            public _ImageInfo image;
            public _ImageInfo framework;
        }
        /// <summary>
        /// Must have Path set before ReadTemplate or UpdateTemplate runs, since both build the file
        /// path from it.
        /// </summary>
        public static Template TemplateEnCours;
        /// <summary>
        /// Used by UpdateTemplate only as the suffix of the configuration key that stores the save
        /// time.
        /// </summary>
        public static String QuelTemplateEdit = "";

        public static Boolean AutoSave;
        /// <summary>
        /// Set by UpdateTemplate from the file system's last write time of template.xml after
        /// saving.
        /// </summary>
        public static DateTime DateLastSaveTemplate;

        public static _Main Main;

        /// <summary>
        /// Level-1 and Level-2 menus are read from separate elements, for example album and
        /// album_Level2.
        /// </summary>
        public static _Menu Menu_Album;
        public static _Menu Menu_Compilation;
        public static _Menu Menu_Artist;
        public static _Menu Menu_Genres;
        public static _Menu Menu_Album_Level2;
        public static _Menu Menu_Compilation_Level2;
        public static _Menu Menu_Artist_Level2;
        public static _Menu Menu_Genres_Level2;
        public static _Info ArtistInfo;
        public static _Info AlbumInfo;
        public static _Info CompilationInfo;

        /// <summary>
        /// Returns one entry per subdirectory of Init.FolderTemplates, in the order
        /// Directory.GetDirectories gives them, or null when there are none.
        /// </summary>
        public static Template[] GetAllTemplates()
        {
            int i = 0;
            // Starts null; Array.Resize on a null reference creates a new array, so no initial
            // allocation is needed.
            Template[] Templates = null;

            String[] Dir = Directory.GetDirectories(Init.FolderTemplates);

            foreach (String folder in Dir)
            {
                i++;
                DirectoryInfo di = new DirectoryInfo(folder);

                // The array grows by one element per folder, so for n folders it is resized n
                // times, ending with length n.
                Array.Resize(ref Templates, i);

                // Only the folder name and full path are known here; the other Template fields
                // stay null until ReadTemplate parses that folder's XML.
                Templates[i - 1].Name = di.Name;
                Templates[i - 1].Path = di.FullName;

                // Pumps pending window messages between folders so the UI stays responsive while
                // directories are listed.
                Application.DoEvents();
            }
            return Templates;
        }


        /// <summary>
        /// Parses TemplateEnCours.Path\template.xml into the static fields; any exception (missing
        /// file, missing required attribute, number that fails to parse) ends in the catch block
        /// below, which closes the application.
        /// </summary>
        public static void ReadTemplate()
        {
            try
            {
                // With no resolver, the load does not fetch external DTDs or entities referenced
                // by the file.
                LeXmlDocument.XmlResolver = null;
                LeXmlDocument.Load(TemplateEnCours.Path + "\\template.xml");

                // The template element must exist and carry name, author and version attributes; a
                // missing one gives a null attribute and the InnerText access throws.
                XmlNode node = LeXmlDocument.SelectSingleNode("//template");

                XmlAttribute attribute = node.Attributes["name"];
                XmlAttribute attributeAuthor = node.Attributes["author"];
                XmlAttribute attributeVersion = node.Attributes["version"];

                TemplateEnCours.version = attributeVersion.InnerText;
                TemplateEnCours.InternalName = attribute.InnerText;
                TemplateEnCours.author = attributeAuthor.InnerText;


                //Main 
                node = LeXmlDocument.SelectSingleNode("//template/menu/main/background");
                // Backgrounds and icons are optional: when the element is absent the static field
                // is left untouched, so it keeps the value from any template read earlier in the
                // same process.
                if (node != null) Main.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/main/area");
                // An absent area element is not an error here; ReadNodeAreaItems returns a zeroed
                // struct, which replaces the previous value.
                Main.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/main/logo");
                // When the logo element exists, both x and y are required and must be integers.
                if (node != null)
                {
                    attribute = node.Attributes["x"];
                    Main.logo_x = int.Parse(attribute.InnerText);

                    attribute = node.Attributes["y"];
                    Main.logo_y = int.Parse(attribute.InnerText);
                }
                else
                {
                    // Default logo position used when the template has no logo element.
                    Main.logo_x = 50;
                    Main.logo_y = 35;
                }

                node = LeXmlDocument.SelectSingleNode("//template/menu/main/textlogo");
                // An absent text element yields a zeroed _TextInfo, so the color is fully
                // transparent and size is zero.
                Main.TexteLogo = ReadNodeTextInfo(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/main/textinfo");
                Main.TexteInfo = ReadNodeTextInfo(node);

                //Album Menu Level 1
                node = LeXmlDocument.SelectSingleNode("//template/menu/album/background");
                // Each menu block follows the same four steps: optional background, area grid,
                // optional icon, framework image; a missing framework element gives a zeroed
                // _ImageInfo.
                if (node != null) Menu_Album.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/album/area");
                Menu_Album.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/album/icon");
                if (node != null) Menu_Album.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/album/framework");
                Menu_Album.framework = ReadNodeImages(node);

                //Album Menu Level 2
                node = LeXmlDocument.SelectSingleNode("//template/menu/album_Level2/background");
                if (node != null) Menu_Album_Level2.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/album_Level2/area");
                Menu_Album_Level2.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/album_Level2/icon");
                if (node != null) Menu_Album_Level2.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/album_Level2/framework");
                Menu_Album_Level2.framework = ReadNodeImages(node);

                //Compilation Menu Level 1
                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation/background");
                if (node != null) Menu_Compilation.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation/area");
                Menu_Compilation.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation/icon");
                if (node != null) Menu_Compilation.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation/framework");
                Menu_Compilation.framework = ReadNodeImages(node);

                //Compilation Menu Level 2
                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation_Level2/background");
                if (node != null) Menu_Compilation_Level2.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation_Level2/area");
                Menu_Compilation_Level2.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation_Level2/icon");
                if (node != null) Menu_Compilation_Level2.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/compilation_Level2/framework");
                Menu_Compilation_Level2.framework = ReadNodeImages(node);

                //Artist Menu Level 1
                node = LeXmlDocument.SelectSingleNode("//template/menu/artist/background");
                if (node != null) Menu_Artist.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/artist/area");
                Menu_Artist.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/artist/icon");
                if (node != null) Menu_Artist.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/artist/framework");
                Menu_Artist.framework = ReadNodeImages(node);

                //Artist Menu Level 2
                node = LeXmlDocument.SelectSingleNode("//template/menu/artist_Level2/background");
                if (node != null) Menu_Artist_Level2.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/artist_Level2/area");
                Menu_Artist_Level2.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/artist_Level2/icon");
                if (node != null) Menu_Artist_Level2.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/artist_Level2/framework");
                Menu_Artist_Level2.framework = ReadNodeImages(node);

                //Genres Menu Level 1
                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres/background");
                if (node != null) Menu_Genres.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres/area");
                Menu_Genres.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres/icon");
                if (node != null) Menu_Genres.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres/framework");
                Menu_Genres.framework = ReadNodeImages(node);

                //Genres Menu Level 2
                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres_Level2/background");
                if (node != null) Menu_Genres_Level2.background = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres_Level2/area");
                Menu_Genres_Level2.area = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres_Level2/icon");
                if (node != null) Menu_Genres_Level2.Icon = node.InnerText;

                node = LeXmlDocument.SelectSingleNode("//template/menu/Genres_Level2/framework");
                Menu_Genres_Level2.framework = ReadNodeImages(node);


                //Information Artist
                node = LeXmlDocument.SelectSingleNode("//template/infos/artist/area");
                // Info screens read the item grid from the area element directly under the info
                // type, and the panel, images and texts from its info child.
                ArtistInfo.area_item = ReadNodeAreaItems(node);

                // A missing image element gives width, height and taillemax of zero rather than
                // -1, because the -1 defaults are set only inside ReadNodeImages' non-null branch.
                node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/image");
                ArtistInfo.image = ReadNodeImages(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/framework");
                ArtistInfo.framework = ReadNodeImages(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/area");
                ArtistInfo.area_info = ReadNodeAreaInfos(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/textname");
                ArtistInfo.name = ReadNodeTextInfo(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/textinfo");
                ArtistInfo.info = ReadNodeTextInfo(node);

                //Information Album
                node = LeXmlDocument.SelectSingleNode("//template/infos/album/area");
                AlbumInfo.area_item = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/image");
                AlbumInfo.image = ReadNodeImages(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/framework");
                AlbumInfo.framework = ReadNodeImages(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/area");
                AlbumInfo.area_info = ReadNodeAreaInfos(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/textname");
                AlbumInfo.name = ReadNodeTextInfo(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/textinfo");
                AlbumInfo.info = ReadNodeTextInfo(node);

                //Information Compilation
                node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/area");
                CompilationInfo.area_item = ReadNodeAreaItems(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/image");
                CompilationInfo.image = ReadNodeImages(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/framework");
                CompilationInfo.framework = ReadNodeImages(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/area");
                CompilationInfo.area_info = ReadNodeAreaInfos(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/textname");
                CompilationInfo.name = ReadNodeTextInfo(node);

                node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/textinfo");
                CompilationInfo.info = ReadNodeTextInfo(node);
            }
            catch (Exception ex)
            {
                // Names the template folder (TemplateEnCours.Name) in the first box; the second
                // box shows the exception text.
                MessageBox.Show("Error in your template:\r\n" + TemplateEnCours.Name + "\r\n\r\nMyDuneHD Music will stop", "Error in your template", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBox.Show(ex.Message);
                // Application.Exit asks the message loops to close and then returns, so the return
                // below hands control back to the caller while shutdown proceeds.
                Application.Exit();
                return;
            }
        }

        /// <summary>
        /// Writes the static fields into the document loaded by the last ReadTemplate call and
        /// saves it; there is no error handling, so any element or attribute missing from the
        /// loaded file throws NullReferenceException before the save.
        /// </summary>
        public static void UpdateTemplate()
        {
            // The root attributes are overwritten rather than created, so they must already exist
            // in the loaded file.
            XmlNode node = LeXmlDocument.SelectSingleNode("//template");

            node.Attributes["name"].InnerText = TemplateEnCours.InternalName;
            node.Attributes["author"].InnerText = TemplateEnCours.author;
            node.Attributes["version"].InnerText = TemplateEnCours.version;


            //MAIN
            node = LeXmlDocument.SelectSingleNode("//template/menu/main/background");
            // Unlike ReadTemplate, every background, icon and logo element is required here:
            // SelectSingleNode returns null for a missing one and the assignment throws.
            node.InnerText = Main.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/main/area");
            SetNodeAreaItems(node, Main.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/main/logo");
            // Both logo attributes must exist; the values are written with the current culture's
            // integer formatting.
            XmlAttribute a = node.Attributes["x"];
            a.InnerText = Main.logo_x.ToString();
            a = node.Attributes["y"];
            a.InnerText = Main.logo_y.ToString();

            node = LeXmlDocument.SelectSingleNode("//template/menu/main/textlogo");
            // SetNodeTextInfo and the other Set* helpers do nothing when given a null node, so a
            // missing text or area element is silently skipped rather than failing.
            SetNodeTextInfo(node, Main.TexteLogo);

            node = LeXmlDocument.SelectSingleNode("//template/menu/main/textinfo");
            SetNodeTextInfo(node, Main.TexteInfo);


            //Album
            node = LeXmlDocument.SelectSingleNode("//template/menu/album/background");
            // The menu framework elements are not written by this method, so their content in the
            // file stays as loaded.
            node.InnerText = Menu_Album.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/album/area");
            SetNodeAreaItems(node, Menu_Album.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/album/icon");
            node.InnerText = Menu_Album.Icon;

            node = LeXmlDocument.SelectSingleNode("//template/menu/album_Level2/background");
            node.InnerText = Menu_Album_Level2.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/album_Level2/area");
            SetNodeAreaItems(node, Menu_Album_Level2.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/album_Level2/icon");
            node.InnerText = Menu_Album_Level2.Icon;

            //Compilation
            node = LeXmlDocument.SelectSingleNode("//template/menu/compilation/background");
            node.InnerText = Menu_Compilation.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/compilation/area");
            SetNodeAreaItems(node, Menu_Compilation.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/compilation/icon");
            node.InnerText = Menu_Compilation.Icon;

            node = LeXmlDocument.SelectSingleNode("//template/menu/compilation_Level2/background");
            node.InnerText = Menu_Compilation_Level2.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/compilation_Level2/area");
            SetNodeAreaItems(node, Menu_Compilation_Level2.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/compilation_Level2/icon");
            node.InnerText = Menu_Compilation_Level2.Icon;

            //Artist
            node = LeXmlDocument.SelectSingleNode("//template/menu/artist/background");
            node.InnerText = Menu_Artist.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/artist/area");
            SetNodeAreaItems(node, Menu_Artist.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/artist/icon");
            node.InnerText = Menu_Artist.Icon;

            node = LeXmlDocument.SelectSingleNode("//template/menu/artist_Level2/background");
            node.InnerText = Menu_Artist_Level2.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/artist_Level2/area");
            SetNodeAreaItems(node, Menu_Artist_Level2.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/artist_Level2/icon");
            node.InnerText = Menu_Artist_Level2.Icon;

            //Genres
            node = LeXmlDocument.SelectSingleNode("//template/menu/Genres/background");
            node.InnerText = Menu_Genres.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/Genres/area");
            SetNodeAreaItems(node, Menu_Genres.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/Genres/icon");
            node.InnerText = Menu_Genres.Icon;

            node = LeXmlDocument.SelectSingleNode("//template/menu/Genres_Level2/background");
            node.InnerText = Menu_Genres_Level2.background;

            node = LeXmlDocument.SelectSingleNode("//template/menu/Genres_Level2/area");
            SetNodeAreaItems(node, Menu_Genres_Level2.area);

            node = LeXmlDocument.SelectSingleNode("//template/menu/Genres_Level2/icon");
            node.InnerText = Menu_Genres_Level2.Icon;

            //Artist
            node = LeXmlDocument.SelectSingleNode("//template/infos/artist/area");
            // For info screens, the item grid, image, panel and texts are written back; the
            // framework image is not written here.
            SetNodeAreaItems(node, ArtistInfo.area_item);

            node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/image");
            // SetNodeImages skips width, height and sizemax when they hold -1, preserving their
            // absence in the file.
            SetNodeImages(node, ArtistInfo.image);

            node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/area");
            SetNodeAreaInfos(node, ArtistInfo.area_info);

            node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/textname");
            SetNodeTextInfo(node, ArtistInfo.name);

            node = LeXmlDocument.SelectSingleNode("//template/infos/artist/info/textinfo");
            SetNodeTextInfo(node, ArtistInfo.info);

            //Information Album
            node = LeXmlDocument.SelectSingleNode("//template/infos/album/area");
            SetNodeAreaItems(node, AlbumInfo.area_item);

            node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/image");
            SetNodeImages(node, AlbumInfo.image);

            node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/area");
            SetNodeAreaInfos(node, AlbumInfo.area_info);

            node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/textname");
            SetNodeTextInfo(node, AlbumInfo.name);

            node = LeXmlDocument.SelectSingleNode("//template/infos/album/info/textinfo");
            SetNodeTextInfo(node, AlbumInfo.info);

            //Information Compilation
            node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/area");
            SetNodeAreaItems(node, CompilationInfo.area_item);

            node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/image");
            SetNodeImages(node, CompilationInfo.image);

            node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/area");
            SetNodeAreaInfos(node, CompilationInfo.area_info);

            node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/textname");
            SetNodeTextInfo(node, CompilationInfo.name);

            node = LeXmlDocument.SelectSingleNode("//template/infos/compilation/info/textinfo");
            SetNodeTextInfo(node, CompilationInfo.info);


            // Overwrites the template file with the whole in-memory document, including elements
            // this class does not map.
            LeXmlDocument.Save(TemplateEnCours.Path + "\\template.xml");
            // Reads the write time back from disk after the save, so the stored value matches the
            // file system's timestamp.
            DateLastSaveTemplate = File.GetLastWriteTime(TemplateEnCours.Path + "\\template.xml");

            Configs.LeNode LeNode = new Configs.LeNode();
            // The configuration key is the fixed prefix followed by QuelTemplateEdit; with an
            // empty QuelTemplateEdit the key is the prefix alone.
            LeNode.Name = "DateTimeLastWallPaperFor" + QuelTemplateEdit;
            // DateTime.ToString() uses the current culture's date format.
            LeNode.Value = DateLastSaveTemplate.ToString();
            Configs.UpDateNode(LeNode);
            
        }

        /// <summary>
        /// Maps an area element's attributes onto _AreaItems; with a null node the result is all
        /// zeros with null strings, and otherwise all fourteen attributes are required.
        /// </summary>
        public static _AreaItems ReadNodeAreaItems(XmlNode LeNode)
        {
            _AreaItems _Area_Items = new _AreaItems();
            // Inside this branch a missing attribute makes node null and the InnerText access
            // throws, and a non-integer value makes int.Parse throw FormatException;
            // ReadTemplate's catch handles both.
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["rows"];
                _Area_Items.num_rows = int.Parse(node.InnerText);

                node = LeNode.Attributes["cols"];
                _Area_Items.num_cols = int.Parse(node.InnerText);

                node = LeNode.Attributes["x"];
                _Area_Items.x = int.Parse(node.InnerText);

                node = LeNode.Attributes["y"];
                _Area_Items.y = int.Parse(node.InnerText);

                node = LeNode.Attributes["height"];
                _Area_Items.height = int.Parse(node.InnerText);

                node = LeNode.Attributes["width"];
                _Area_Items.width = int.Parse(node.InnerText);

                node = LeNode.Attributes["padding_left"];
                _Area_Items.Padding.left = int.Parse(node.InnerText);

                node = LeNode.Attributes["padding_right"];
                _Area_Items.Padding.right = int.Parse(node.InnerText);

                node = LeNode.Attributes["padding_top"];
                _Area_Items.Padding.top = int.Parse(node.InnerText);

                node = LeNode.Attributes["padding_bottom"];
                _Area_Items.Padding.bottom = int.Parse(node.InnerText);


                node = LeNode.Attributes["selection_box"];
                // The two paint attributes are copied as raw strings without any parsing.
                _Area_Items.paint_icon_selection_box = node.InnerText;

                node = LeNode.Attributes["box_background"];
                _Area_Items.paint_content_box_background = node.InnerText;

                // Replacing commas with dots and then parsing with en-US rules accepts either
                // separator: "1,25" and "1.25" both become 1.25.
                NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
                node = LeNode.Attributes["icon_scale_factor"];
                _Area_Items.icon_scale_factor = double.Parse(node.InnerText.Replace(",", "."), nfi);

                node = LeNode.Attributes["icon_sel_scale_factor"];
                _Area_Items.icon_sel_scale_factor = double.Parse(node.InnerText.Replace(",", "."), nfi);
            }

            return _Area_Items;
        }

        /// <summary>
        /// Maps x, y, height, width and mask; with a null node every number is zero and ImageMask
        /// is null, and otherwise all five attributes are required.
        /// </summary>
        public static _AreaInfo ReadNodeAreaInfos(XmlNode LeNode)
        {
            _AreaInfo _Area_Infos = new _AreaInfo();
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["x"];
                _Area_Infos.x = int.Parse(node.InnerText);

                node = LeNode.Attributes["y"];
                _Area_Infos.y = int.Parse(node.InnerText);

                node = LeNode.Attributes["height"];
                _Area_Infos.height = int.Parse(node.InnerText);

                node = LeNode.Attributes["width"];
                _Area_Infos.width = int.Parse(node.InnerText);

                node = LeNode.Attributes["mask"];
                // The mask attribute is required here, unlike in ReadNodeImages.
                _Area_Infos.ImageMask = node.InnerText;
            }

            return _Area_Infos;
        }

        /// <summary>
        /// Only x, y and default are required; width, height and sizemax become -1 when absent and
        /// mask stays null.
        /// </summary>
        public static _ImageInfo ReadNodeImages(XmlNode LeNode)
        {
            _ImageInfo _Image_Info = new _ImageInfo();
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["x"];
                _Image_Info.x = int.Parse(node.InnerText);

                node = LeNode.Attributes["y"];
                _Image_Info.y = int.Parse(node.InnerText);

                node = LeNode.Attributes["width"];
                // -1 marks an attribute that was absent, so SetNodeImages can skip writing it.
                if (node == null) _Image_Info.width = -1;
                else _Image_Info.width = int.Parse(node.InnerText);

                node = LeNode.Attributes["height"];
                if (node == null) _Image_Info.height = -1;
                else _Image_Info.height = int.Parse(node.InnerText);

                node = LeNode.Attributes["sizemax"];
                if (node != null) _Image_Info.taillemax = int.Parse(node.InnerText);
                else _Image_Info.taillemax = -1;

                node = LeNode.Attributes["default"];
                // The default attribute is required when the element exists.
                _Image_Info.Default = node.InnerText;

                node = LeNode.Attributes["mask"];
                // Mask is read but SetNodeImages never writes it back.
                if (node != null) _Image_Info.Mask = node.InnerText;
            }

            return _Image_Info;
        }

        /// <summary>
        /// Every attribute is required when the node exists; a null node yields a zeroed struct
        /// with a transparent color.
        /// </summary>
        private static _TextInfo ReadNodeTextInfo(XmlNode LeNode)
        {
            _TextInfo _Text_Info = new _TextInfo();
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["x"];
                _Text_Info.x = int.Parse(node.InnerText);

                node = LeNode.Attributes["y"];
                _Text_Info.y = int.Parse(node.InnerText);

                node = LeNode.Attributes["width"];
                _Text_Info.width = int.Parse(node.InnerText);

                node = LeNode.Attributes["height"];
                _Text_Info.height = int.Parse(node.InnerText);

                node = LeNode.Attributes["font"];
                _Text_Info.font = node.InnerText;

                node = LeNode.Attributes["size"];
                _Text_Info.size = int.Parse(node.InnerText);

                node = LeNode.Attributes["style"];
                // Matching is case-insensitive through ToUpper; an unrecognized value matches no
                // case and leaves style at its zero value, FontStyle.Regular.
                switch (node.InnerText.ToUpper())
                {
                    case "REGULAR": _Text_Info.style = FontStyle.Regular; break;
                    case "BOLD": _Text_Info.style = FontStyle.Bold; break;
                    case "ITALIC": _Text_Info.style = FontStyle.Italic; break;
                    case "STRIKEOUT": _Text_Info.style = FontStyle.Strikeout; break;
                    case "UNDERLINE": _Text_Info.style = FontStyle.Underline; break;
                }

                node = LeNode.Attributes["color"];
                // The hex digits after removing "#" are read as a 32-bit ARGB value: "#FF336699"
                // parses to 0xFF336699 (a negative int), which Color.FromArgb splits into A=255,
                // R=0x33, G=0x66, B=0x99; "#336699" gives A=0, a fully transparent color.
                int colorint = int.Parse(node.InnerText.Replace("#", ""), System.Globalization.NumberStyles.AllowHexSpecifier);
                _Text_Info.color = Color.FromArgb(colorint);

                node = LeNode.Attributes["shadow_color"];
                colorint = int.Parse(node.InnerText.Replace("#", ""), System.Globalization.NumberStyles.AllowHexSpecifier);
                _Text_Info.colorShadow = Color.FromArgb(colorint);

                node = LeNode.Attributes["shadow"];
                // Shadow is stored as a plain integer; its meaning is left to the code that draws
                // the text.
                _Text_Info.Shadow = int.Parse(node.InnerText);
            }

            return _Text_Info;
        }

        /// <summary>
        /// Writes every _AreaItems field into existing attributes of the node; a null node is
        /// ignored, but a missing attribute throws NullReferenceException.
        /// </summary>
        public static void SetNodeAreaItems(XmlNode LeNode, _AreaItems Area_Items)
        {
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["rows"];
                node.InnerText = Area_Items.num_rows.ToString();

                node = LeNode.Attributes["cols"];
                node.InnerText = Area_Items.num_cols.ToString();

                node = LeNode.Attributes["x"];
                node.InnerText = Area_Items.x.ToString();

                node = LeNode.Attributes["y"];
                node.InnerText = Area_Items.y.ToString();

                node = LeNode.Attributes["height"];
                node.InnerText = Area_Items.height.ToString();

                node = LeNode.Attributes["width"];
                node.InnerText = Area_Items.width.ToString();

                node = LeNode.Attributes["padding_left"];
                node.InnerText = Area_Items.Padding.left.ToString();

                node = LeNode.Attributes["padding_right"];
                node.InnerText = Area_Items.Padding.right.ToString();

                node = LeNode.Attributes["padding_top"];
                node.InnerText = Area_Items.Padding.top.ToString();

                node = LeNode.Attributes["padding_bottom"];
                node.InnerText = Area_Items.Padding.bottom.ToString();


                node = LeNode.Attributes["selection_box"];
                node.InnerText = Area_Items.paint_icon_selection_box;

                node = LeNode.Attributes["box_background"];
                node.InnerText = Area_Items.paint_content_box_background;

                node = LeNode.Attributes["icon_scale_factor"];
                // double.ToString uses the current culture, so a comma separator is turned into a
                // dot: 1.25 written under a comma culture becomes "1,25", then "1.25", which
                // ReadNodeAreaItems parses back to the same value.
                node.InnerText = Area_Items.icon_scale_factor.ToString().Replace(",", ".");

                node = LeNode.Attributes["icon_sel_scale_factor"];
                node.InnerText = Area_Items.icon_sel_scale_factor.ToString().Replace(",", ".");
            }
        }

        /// <summary>
        /// Writes all five _AreaInfo fields, including the mask; the attributes must already exist
        /// on the node.
        /// </summary>
        public static void SetNodeAreaInfos(XmlNode LeNode, _AreaInfo Area_Info)
        {
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["x"];
                node.InnerText = Area_Info.x.ToString();

                node = LeNode.Attributes["y"];
                node.InnerText = Area_Info.y.ToString();

                node = LeNode.Attributes["height"];
                node.InnerText = Area_Info.height.ToString();

                node = LeNode.Attributes["width"];
                node.InnerText = Area_Info.width.ToString();

                node = LeNode.Attributes["mask"];
                node.InnerText = Area_Info.ImageMask;
            }
        }

        /// <summary>
        /// Writes x, y and default always, and width, height and sizemax only when they are not -1,
        /// so attributes absent at read time are never looked up; Mask is not written.
        /// </summary>
        public static void SetNodeImages(XmlNode LeNode, _ImageInfo Info_Image)
        {
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["x"];
                node.InnerText = Info_Image.x.ToString();

                node = LeNode.Attributes["y"];
                node.InnerText = Info_Image.y.ToString();

                // A width read as -1 because the attribute was absent is skipped here, since
                // looking up that missing attribute would give null.
                if (Info_Image.width != -1)
                {
                    node = LeNode.Attributes["width"];
                    node.InnerText = Info_Image.width.ToString();
                }

                if (Info_Image.height != -1)
                {
                    node = LeNode.Attributes["height"];
                    node.InnerText = Info_Image.height.ToString();
                }

                if (Info_Image.taillemax != -1)
                {
                    node = LeNode.Attributes["sizemax"];
                    node.InnerText = Info_Image.taillemax.ToString();
                }

                // Default is written back unconditionally, matching ReadNodeImages' requirement
                // that it exists.
                node = LeNode.Attributes["default"];
                node.InnerText = Info_Image.Default;
            }
        }


        /// <summary>
        /// Writes a _TextInfo back into the node's existing attributes in the same formats that
        /// ReadNodeTextInfo parses.
        /// </summary>
        private static void SetNodeTextInfo(XmlNode LeNode, _TextInfo Text_Info)
        {
            if (LeNode != null)
            {
                XmlAttribute node = LeNode.Attributes["x"];
                node.InnerText = Text_Info.x.ToString();

                node = LeNode.Attributes["y"];
                node.InnerText = Text_Info.y.ToString();

                node = LeNode.Attributes["width"];
                node.InnerText = Text_Info.width.ToString();

                node = LeNode.Attributes["height"];
                node.InnerText = Text_Info.height.ToString();

                node = LeNode.Attributes["font"];
                node.InnerText = Text_Info.font;

                node = LeNode.Attributes["size"];
                node.InnerText = Text_Info.size.ToString();

                node = LeNode.Attributes["style"];
                // Only single style flags match a case; a combination such as Bold | Italic falls
                // to the default branch and is saved as REGULAR.
                switch (Text_Info.style)
                {
                    case FontStyle.Regular: node.InnerText = "REGULAR"; break;
                    case FontStyle.Bold: node.InnerText = "BOLD"; break;
                    case FontStyle.Italic: node.InnerText = "ITALIC"; break;
                    case FontStyle.Strikeout: node.InnerText = "STRIKEOUT"; break;
                    case FontStyle.Underline: node.InnerText = "UNDERLINE"; break;
                    default: node.InnerText = "REGULAR"; break;
                }

                node = LeNode.Attributes["color"];
                // Writes eight hex digits, alpha first: A=255, R=0x33, G=0x66, B=0x99 gives
                // "#FF336699", which ReadNodeTextInfo turns back into the same color.
                node.InnerText = "#" + Text_Info.color.A.ToString("X2") + Text_Info.color.R.ToString("X2") + Text_Info.color.G.ToString("X2") + Text_Info.color.B.ToString("X2");

                node = LeNode.Attributes["shadow_color"];
                node.InnerText = "#" + Text_Info.colorShadow.A.ToString("X2") + Text_Info.colorShadow.R.ToString("X2") + Text_Info.colorShadow.G.ToString("X2") + Text_Info.colorShadow.B.ToString("X2");

                node = LeNode.Attributes["shadow"];
                node.InnerText = Text_Info.Shadow.ToString();
            }
        }
    }
}
