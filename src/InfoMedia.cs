/*
 * Reads and writes the tags of audio files through TagLib, with MediaInfo used only to read a
 * comment. GetInfoFichierTagLib turns one file's tags into an Info.File, splitting performer
 * strings into separate names and trimming genres. Each Set method opens the file, changes one
 * field, saves and disposes, and swallows any exception. UpdateTag applies an InfoMedia.Tag to a
 * list of paths by calling those setters one after another. AlbumArtInFolder looks for a cover
 * image among fixed file names in a folder.
 */
using MediaInfoLib;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TagLib;
using TagLib.Id3v2;

namespace MyDuneMusic
{
    /// <summary>
    /// Has only static members, so nothing here keeps state between calls, and no file stays open
    /// after a method returns unless an exception cuts a setter short.
    /// </summary>
    public class InfoMedia
    {
        /// <summary>
        /// Holds the values UpdateTag writes to every file; a null album, title, artists, genres or
        /// image is skipped, while iscompil is applied every time.
        /// </summary>
        public struct Tag
        {
            public string album;
            public bool iscompil;
            public string title;
            public Info.Artist[] artists;
            public string genres;
            public Image image;
        }

        /// <summary>
        /// Checks six fixed names in order and returns the first that Fichiers.Exists2 reports,
        /// else null; with "C:\Music\X", "C:\Music\X\AlbumArt.jpg" wins even when Cover.jpg also
        /// exists, since a backslash is always appended to path.
        /// </summary>
        public static string AlbumArtInFolder(string path)
        {
            if (Fichiers.Exists2(path + "\\AlbumArt.jpg"))
                return (path + "\\AlbumArt.jpg");
            if (Fichiers.Exists2(path + "\\Cover.jpg"))
                return (path + "\\Cover.jpg");
            if (Fichiers.Exists2(path + "\\Folder.jpg"))
                return (path + "\\Folder.jpg");
            if (Fichiers.Exists2(path + "\\Icon.jpg"))
                return (path + "\\Icon.jpg");
            if (Fichiers.Exists2(path + "\\poster.jpg"))
                return (path + "\\poster.jpg");
            if (Fichiers.Exists2(path + "\\front.jpg"))
                return (path + "\\front.jpg");

            return null;
        }

        /// <summary>
        /// Fills only summary, from the General stream's Comment field; every other Info.File
        /// member keeps its default.
        /// </summary>
        public static Info.File GetInfoFichierInfoMedia(string FullPath)
        {
            Info.File aFile = new Info.File();

            MediaInfo MI = new MediaInfo();
            // The Get calls must come between Open and Close, because Close releases the file
            // MediaInfo is reading.
            MI.Open(FullPath);
            string sum = MI.Get(StreamKind.General, 0, "Comment");
            string contentType = MI.Get(StreamKind.General, 0, "ContentType");
            MI.Close();

            aFile.summary = sum.ToString();

            return aFile;
        }

        /// <summary>
        /// A file TagLib cannot open, or whose media type is not exactly Audio, comes back with
        /// Format "!NoAudio!"; if a step throws part-way, the fields filled before it are kept and
        /// Format is overwritten.
        /// </summary>
        public static Info.File GetInfoFichierTagLib(string FullPath)
        {
            Info.File aFile = new Info.File();
            TagLib.File tags = null;
            try
            {
                tags = TagLib.File.Create(FullPath);
                // MediaTypes is a flags value, so its text is "Audio" only when audio is the sole
                // flag; a file reporting "Audio, Video" takes the non-audio branch.
                if (tags.Properties.MediaTypes.ToString() == "Audio") {
                    aFile.Format = tags.Properties.Description;

                    TimeSpan ts = tags.Properties.Duration;
                    // The cast drops the fraction, so 245.9 seconds is stored as 245.
                    aFile.Duration = (int)(ts.TotalSeconds);

                    aFile.Album = tags.Tag.Album;
                    aFile.MusicBrainzArtistId = tags.Tag.MusicBrainzArtistId;
                    aFile.MusicBrainzReleaseId = tags.Tag.MusicBrainzReleaseId;
                    aFile.MusicBrainzTrackId = tags.Tag.MusicBrainzTrackId;

                    var id3Tag = new TagLib.Id3v2.Tag();

                    aFile.AlbumArtists = tags.Tag.AlbumArtists;

                    if (aFile.AlbumArtists != null)
                    {
                        for (int i = 0; i < aFile.AlbumArtists.Length; i++)
                        {
                            // Upper-casing makes the match case-insensitive, so "various artists"
                            // also marks the file as a compilation.
                            if (aFile.AlbumArtists[i].ToUpper() == "VARIOUS ARTISTS")
                                aFile.Compilation = true;
                        }
                    }
                    try
                    {
                        // The ID3v2 compilation flag is read only when the album artists did not
                        // already decide it; if that read throws, the value from the album artists
                        // is kept.
                        if (((tags.TagTypes & TagTypes.Id3v2) == TagTypes.Id3v2) && (!aFile.Compilation))
                        {
                            var Id3v2tag = new TagLib.Id3v2.Tag(tags, 0, ReadStyle.Average);
                            aFile.Compilation = Id3v2tag.IsCompilation;
                        }
                    }
                    catch { }

                    aFile.Track = tags.Tag.Title;
                    aFile.Track_Position = (int)(tags.Tag.Track);
                    aFile.Performers = tags.Tag.Performers;
                    if (aFile.Performers != null)
                    {
                        // Collects the names from all performers in order, growing by one slot per
                        // name; duplicates are not removed.
                        string[] arts = new string[0];
                        for (int i = 0; i < aFile.Performers.Length; i++)
                        {
                            // Split checks these separators in array order at each position, so
                            // "feat." is taken with its dot before "feat"; "A feat. B & C" splits
                            // into "A ", " B " and " C", stored trimmed as A, B and C.
                            string[] separator = new string[]{
                                "/", "+",
                                "FEAT.","Feat.","feat.","FEAT","Feat","feat",
                                "VS","vs","Vs","VS.","vs.","Vs.",
                                "&","FT.","Ft.","ft.",
                                " With "," with "," WITH "," - "," Featuring "," featuring "};
                            // Compared upper-case so the "/" separator cannot break this name in
                            // two; it is kept exactly as read, untrimmed.
                            if (aFile.Performers[i].ToUpper() == "AC/DC")
                            {
                                Array.Resize<string>(ref arts, arts.Length + 1);
                                arts[arts.Length - 1] = (aFile.Performers[i]);
                            }
                            else
                            {
                                bool isSpitted = false;
                                string[] split = new string[]{ };
                                split = aFile.Performers[i].Split(separator, StringSplitOptions.None);
                                if (split.Length > 1)
                                {
                                    for (int j = 0; j < split.Length; j++)
                                    {
                                        // Pieces that are blank after trimming are dropped, so "A
                                        // / / B" gives only A and B.
                                        if (split[j].Trim() != "")
                                        {
                                            Array.Resize<string>(ref arts, arts.Length + 1);
                                            arts[arts.Length - 1] = (split[j].Trim());
                                            isSpitted = true;
                                        }
                                    }
                                }
                                // Reached when no separator matched, or when every piece was
                                // blank, e.g. a performer "&"; the whole trimmed string is then
                                // kept as one name.
                                if (!isSpitted)
                                {
                                    Array.Resize<string>(ref arts, arts.Length + 1);
                                    arts[arts.Length - 1] = (aFile.Performers[i].Trim());
                                }
                            }
                        }
                        aFile.Performers = arts;
                    }

                    aFile.Genres = tags.Tag.Genres;

                    for (int i = 0; i < aFile.Genres.Length; i++)
                    {
                        aFile.Genres[i] = aFile.Genres[i].Trim();
                    }

                    // An unset year, which TagLib reports as 0, is stored as the text "0".
                    aFile.Recorded_Date = tags.Tag.Year.ToString();

                    aFile.summary = tags.Tag.Comment;

                    aFile.FullPath = FullPath;


                    // Only the first embedded picture is decoded, whatever its picture type.
                    if (tags.Tag.Pictures.Length > 0)
                    {
                        try
                        {
                            MemoryStream aStream = new MemoryStream(tags.Tag.Pictures[0].Data.Data);
                            var image = Image.FromStream(aStream); //create an image from the buffer
                            aFile.ImageInside = image;
                        }
                        // A picture that can't be decoded is left out; the tags stay.
                        catch { }
                    }
                }
                else
                    aFile.Format = "!NoAudio!";


            }
            catch
            {
                aFile.Format = "!NoAudio!";
            }
            finally
            {
                // Closes the file, which the ID3v2 read above leaves open.
                if (tags != null) tags.Dispose();
            }

            return aFile;
        }

        /// <summary>
        /// Same pattern as every setter below: open, change one field, Save, Dispose. Any exception
        /// is swallowed, so the caller cannot tell a failed write from a successful one.
        /// </summary>
        public static void SetTagAlbum(string FullPath, string NameAlbum)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                aMusicFile.Tag.Album = NameAlbum;
                aMusicFile.Save();

                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// True replaces every album artist with the single name "Various Artists", which
        /// GetInfoFichierTagLib reads back as a compilation.
        /// </summary>
        private static void SetTagCompilation(string FullPath, bool IsCompilation)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                if (IsCompilation)
                    aMusicFile.Tag.AlbumArtists = new string[1] { "Various Artists" };
                else
                {
                    // Both marks that GetInfoFichierTagLib reads are cleared.
                    aMusicFile.Tag.AlbumArtists = Array.FindAll(aMusicFile.Tag.AlbumArtists, a => a.ToUpper() != "VARIOUS ARTISTS");
                    // The type pattern fails on null, so a file with no ID3v2 tag skips this step
                    // and keeps only the album-artist change.
                    if (aMusicFile.GetTag(TagTypes.Id3v2) is TagLib.Id3v2.Tag Id3v2tag) Id3v2tag.IsCompilation = false;
                }
                aMusicFile.Save();

                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetTagComment(string FullPath, string Comment)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                aMusicFile.Tag.Comment = Comment;
                aMusicFile.Save();

                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetTagPerformers(string FullPath, string[] Performers)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                aMusicFile.Tag.Performers = Performers;
                aMusicFile.Save();

                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetTagGenres(string FullPath, string[] Genres)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                aMusicFile.Tag.Genres = Genres;
                aMusicFile.Save();

                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the image as the file's only picture, a JPEG front cover; images up to 256 pixels
        /// on both sides are stored as a plain copy.
        /// </summary>
        public static void SetTagImage(string FullPath, Image Limage)
        {
            // Get an image.
            try
            {
                Image img = new Bitmap(Limage);
                // A 500x200 image takes this branch because one side is over 256, and the copy is
                // replaced by what Dessin.RetailleImage returns for 256.
                if ((Limage.Height > 256) | (Limage.Width > 256))
                {
                    img.Dispose();
                    img = Dessin.RetailleImage(Limage, 256);
                }

                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                IPicture[] newPicture = new IPicture[1];

                MemoryStream aStream = new MemoryStream();
                // Convert it to a byte[].
                img.Save(aStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                byte[] imageData = aStream.ToArray();

                ByteVector dataZone = new ByteVector(imageData, imageData.Length);

                // Built from the JPEG bytes, so the stored data always matches the image/jpeg MIME
                // type set below.
                Picture aBitMap = new Picture(dataZone); // Pic is the byte[] of data
                AttachedPictureFrame apfPicture = new AttachedPictureFrame(aBitMap);
                apfPicture.MimeType = "image/jpeg";
                apfPicture.Type = PictureType.FrontCover;
                newPicture[0] = apfPicture;
                // Assigning a one-item array replaces every picture the file already had.
                aMusicFile.Tag.Pictures = newPicture;

                // The JPEG bytes are already copied into imageData, so the bitmap can be released
                // before Save.
                img.Dispose();
                img = null;
                aMusicFile.Save();

                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetMusicBrainzArtistId(string FullPath, string MusicBrainzId)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                // DoEvents processes pending Windows Forms messages before and after the write, so
                // event handlers may run while this file is open.
                Application.DoEvents();
                aMusicFile.Tag.MusicBrainzArtistId = MusicBrainzId;
                aMusicFile.Save();

                Application.DoEvents();
                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetMusicBrainzReleaseId(string FullPath, string MusicBrainzId)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                Application.DoEvents();
                aMusicFile.Tag.MusicBrainzReleaseId = MusicBrainzId;
                aMusicFile.Save();

                Application.DoEvents();
                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetMusicBrainzTrackId(string FullPath, string MusicBrainzId)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                Application.DoEvents();
                aMusicFile.Tag.MusicBrainzTrackId = MusicBrainzId;
                aMusicFile.Save();

                Application.DoEvents();
                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetTrackPosition(string FullPath, int TrackPosition)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                Application.DoEvents();
                aMusicFile.Tag.Track = (uint)TrackPosition;
                aMusicFile.Save();

                Application.DoEvents();
                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        public static void SetTrack(string FullPath, string Title)
        {
            try
            {
                TagLib.File aMusicFile = TagLib.File.Create(FullPath);
                Application.DoEvents();
                aMusicFile.Tag.Title = Title;
                aMusicFile.Save();

                Application.DoEvents();
                aMusicFile.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Paths that do not exist are skipped without notice. Each setter opens and saves the file
        /// separately, so one file can be rewritten up to six times, in the order below; a later
        /// setter works on what the earlier ones saved.
        /// </summary>
        public static void UpdateTag(string[] PathsFiles, InfoMedia.Tag lesTags)
        {
            int I;
            for (I = 0; I < PathsFiles.Length; I++)
            {
                if (System.IO.File.Exists(PathsFiles[I]))
                {
                    if (lesTags.album != null)
                        InfoMedia.SetTagAlbum(PathsFiles[I], lesTags.album);
                    InfoMedia.SetTagCompilation(PathsFiles[I], lesTags.iscompil);
                    if (lesTags.title != null)
                        InfoMedia.SetTrack(PathsFiles[I], lesTags.title);
                    if (lesTags.artists != null)
                    {
                        // Only each artist's Name is written; any other Info.Artist data is not
                        // stored in the file.
                        string[] Artists = new string[lesTags.artists.Length];
                        for (int i = 0; i < lesTags.artists.Length; i++)
                        {
                            Artists[i] = lesTags.artists[i].Name;
                        }


                        InfoMedia.SetTagPerformers(PathsFiles[I], Artists);
                    }
                    if (lesTags.genres != null)
                    {
                        // " Rock; Pop ;" becomes "Rock; Pop" and then "Rock" and " Pop"; the inner
                        // pieces keep their spaces, which GetInfoFichierTagLib trims on reading,
                        // and an empty string gives one empty genre.
                        string[] genres = lesTags.genres.Trim().Trim(';').Trim().Split(';');
                        InfoMedia.SetTagGenres(PathsFiles[I], genres);
                    }
                    if (lesTags.image != null)
                    {
                        InfoMedia.SetTagImage(PathsFiles[I], lesTags.image);
                    }
                }
            }
        }
    }
}
