/*
 * Keeps the music library in four in-memory DataSets (files, genres, artists, and albums with
 * their tracks), each stored on disk as an XML data file plus an XML schema file under
 * Init.FolderDatas. Charge_DB_Music runs lazily the first time a guarded method such as FindFile,
 * FindGenre, FindArtist or Sauve_DB_Music needs the data: it reads the existing files, or builds
 * empty tables and writes them out. Every parent row gets an auto-incremented "num", and child
 * tables point back to it through Num_Files, Num_Artists, Num_Albums or Num_Tracks; add, update
 * and delete methods keep those children in step by deleting and re-adding them. Many changes
 * reset GestionDate timestamps by key, file changes clear BaseDeDonneesExploitation's cache, and
 * nothing reaches disk until Sauve_DB_Music.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Linq;

namespace MyDuneMusic
{
    /// <summary>
    /// Every member is static, so the four DataSets, their file paths and the loaded flag are
    /// shared by all callers in the process.
    /// </summary>
    class BaseDeDonnees
    {

        /// <summary>
        /// Each of the four blocks below works the same way: if the ".xml" data file exists, it
        /// reads the schema and then the data; otherwise it creates the tables and writes both
        /// files. Only the data file's existence is tested, so the matching "_Shema.xml" file is
        /// expected to be next to it. The flag is set before any reading, so if a read throws, the
        /// flag stays true and later guarded calls do not try to load again.
        /// </summary>
        private static void Charge_DB_Music()
        {
            //Déjà Chargé
            BDDChargee = true;

            //Recherche si les DataSet existent déjà sur disque
            if (File.Exists(FichierData_Files + ".xml"))
            {
                //Charge BDD Fichiers
                BDD_Files.ReadXmlSchema(FichierData_Files + "_Shema.xml");
                // The schema is read before the data so the columns come back with their declared
                // types (Int32, bool, DateTime) and their AutoIncrement and Unique settings,
                // instead of being inferred from the XML.
                BDD_Files.ReadXml(FichierData_Files + ".xml");
            }
            else
            {

                //Crée BDD Fichiers
                DataTable Table = BDD_Files.Tables.Add("Files"); //Fichier
                // Every table has this same key: seed 1 and step 1 give 1, 2, 3… to rows in the
                // order they are added. Because no row gets num 0 from the seed, other methods
                // treat a num of 0 as "not found".
                DataColumn IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                Table.Columns.Add(IDaac);
                Table.Columns.Add("Format", typeof(string));
                Table.Columns.Add("Duration", typeof(int));
                Table.Columns.Add("Compilation", typeof(bool));
                Table.Columns.Add("Album", typeof(string));
                Table.Columns.Add("Track", typeof(string));
                Table.Columns.Add("Track_Position", typeof(int));
                Table.Columns.Add("Recorded_Date", typeof(string));
                DataColumn IDFullPath = new DataColumn("FullPath", typeof(string));
                // A unique FullPath makes Rows.Add or an assignment throw a ConstraintException
                // for a path that is already stored; AddFile looks the path up first so that it
                // does not reach this.
                IDFullPath.Unique = true;
                Table.Columns.Add(IDFullPath);
                Table.Columns.Add("FullPathDune", typeof(string));
                // The column is declared as "DateModif", but other methods use "datemodif";
                // DataRow lookup by name falls back to a case-insensitive match, so both spellings
                // reach this column.
                Table.Columns.Add("DateModif", typeof(DateTime));
                Table.Columns.Add("Num_Track", typeof(int));

                // One row for each album artist of a file, linked through Num_Files to Files.num.
                // No uniqueness is declared here, so the same name can be linked to the same file
                // more than once.
                DataTable TableAlbumsArtists = BDD_Files.Tables.Add("Files_AlbumsArtists"); //Fichier-AlbumsArtist
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableAlbumsArtists.Columns.Add(IDaac);
                TableAlbumsArtists.Columns.Add("Num_Files", typeof(int));
                TableAlbumsArtists.Columns.Add("Name", typeof(string));

                // Performer links per file, built the same way as the album-artist links:
                // Num_Files plus a free-text Name.
                DataTable TablePerformers = BDD_Files.Tables.Add("Files_Performers"); //Fichier-Performers
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TablePerformers.Columns.Add(IDaac);
                TablePerformers.Columns.Add("Num_Files", typeof(int));
                TablePerformers.Columns.Add("Name", typeof(string));

                // Genre links per file. FindFilesOfGenre, FindAllGenres and ExistFileScan all read
                // this table.
                DataTable TableGenres = BDD_Files.Tables.Add("Files_Genres"); //Fichier-Genre
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableGenres.Columns.Add(IDaac);
                TableGenres.Columns.Add("Num_Files", typeof(int));
                TableGenres.Columns.Add("Genre", typeof(string));

                //Sauvegarde les BDD
                BDD_Files.WriteXmlSchema(FichierData_Files + "_Shema.xml");
                BDD_Files.WriteXml(FichierData_Files + ".xml");

            }

            //Recherche si les DataSet existent déjà sur disque
            if (File.Exists(FichierData_Genres + ".xml"))
            {
                //Charge BDD Genres
                BDD_Genres.ReadXmlSchema(FichierData_Genres + "_Shema.xml");
                BDD_Genres.ReadXml(FichierData_Genres + ".xml");
            }
            else
            {
                //Crée BDD Genres
                DataTable TableGenres = BDD_Genres.Tables.Add("Genres"); //Genre
                DataColumn IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableGenres.Columns.Add(IDaac);
                DataColumn IDGenre = new DataColumn("Genre", typeof(string));
                // Unique Genre makes a second Rows.Add of the same text throw; AddGenre catches
                // that exception.
                IDGenre.Unique = true;
                TableGenres.Columns.Add(IDGenre);

                //Sauvegarde les BDD
                BDD_Genres.WriteXmlSchema(FichierData_Genres + "_Shema.xml");
                BDD_Genres.WriteXml(FichierData_Genres + ".xml");
            }

            //Recherche si les DataSet existent déjà sur disque
            if (File.Exists(FichierData_Artists + ".xml"))
            {
                //Charge BDD Artists
                BDD_Artists.ReadXmlSchema(FichierData_Artists + "_Shema.xml");
                BDD_Artists.ReadXml(FichierData_Artists + ".xml");
            }
            else
            {
                //Crée BDD Artists
                DataTable TableArtists = BDD_Artists.Tables.Add("Artists"); //Artist
                DataColumn IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableArtists.Columns.Add(IDaac);
                DataColumn IDName = new DataColumn("Name", typeof(string));
                // Name is the unique key that AddArtist uses to find an existing artist; mbid
                // below is not unique.
                IDName.Unique = true;
                TableArtists.Columns.Add(IDName);
                // UpdateArtist, DeleteArtist and updateNomArtistInTracks find rows by this mbid
                // and act on the first match or on every match.
                TableArtists.Columns.Add("mbid", typeof(string));
                TableArtists.Columns.Add("id", typeof(string));
                TableArtists.Columns.Add("bio", typeof(string));
                TableArtists.Columns.Add("regenre", typeof(int));
                TableArtists.Columns.Add("status", typeof(int));

                DataTable TableArtistsTags = BDD_Artists.Tables.Add("Artists_Tags"); //Artist-Tags
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableArtistsTags.Columns.Add(IDaac);
                TableArtistsTags.Columns.Add("Num_Artists", typeof(int));
                TableArtistsTags.Columns.Add("tag", typeof(string));

                DataTable TableArtistsImages = BDD_Artists.Tables.Add("Artists_Images"); //Artist-Images
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableArtistsImages.Columns.Add(IDaac);
                TableArtistsImages.Columns.Add("Num_Artists", typeof(int));
                TableArtistsImages.Columns.Add("image", typeof(string));

                DataTable TableArtistsWallpapers = BDD_Artists.Tables.Add("Artists_Wallpaper"); //Artist-Wallpapers
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableArtistsWallpapers.Columns.Add(IDaac);
                TableArtistsWallpapers.Columns.Add("Num_Artists", typeof(int));
                TableArtistsWallpapers.Columns.Add("wallpaper", typeof(string));

                //Sauvegarde les BDD
                BDD_Artists.WriteXmlSchema(FichierData_Artists + "_Shema.xml");
                BDD_Artists.WriteXml(FichierData_Artists + ".xml");
            }

            //Recherche si les DataSet existent déjà sur disque
            if (File.Exists(FichierData_Albums_Tracks + ".xml"))
            {
                //Charge BDD Albums-Tracks
                BDD_Albums_Tracks.ReadXmlSchema(FichierData_Albums_Tracks + "_Shema.xml");
                BDD_Albums_Tracks.ReadXml(FichierData_Albums_Tracks + ".xml");
            }
            else
            {
                //Crée BDD Albums
                DataTable TableAlbums = BDD_Albums_Tracks.Tables.Add("Albums"); //Album
                DataColumn IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableAlbums.Columns.Add(IDaac);
                // The album Title is not unique; AddAlbum identifies albums by mbid instead.
                DataColumn IDTitle = new DataColumn("Title", typeof(string));
                TableAlbums.Columns.Add(IDTitle);
                TableAlbums.Columns.Add("mbid", typeof(string));
                TableAlbums.Columns.Add("id", typeof(string));
                TableAlbums.Columns.Add("summary", typeof(string));
                TableAlbums.Columns.Add("releasedate", typeof(string));
                TableAlbums.Columns.Add("regenre", typeof(int));
                TableAlbums.Columns.Add("status", typeof(int));
                TableAlbums.Columns.Add("Compilation", typeof(bool));

                DataTable TableAlbumsTags = BDD_Albums_Tracks.Tables.Add("Albums_Tags"); //Album-Tags
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableAlbumsTags.Columns.Add(IDaac);
                TableAlbumsTags.Columns.Add("Num_Albums", typeof(int));
                TableAlbumsTags.Columns.Add("tag", typeof(string));

                DataTable TableAlbumsImages = BDD_Albums_Tracks.Tables.Add("Albums_Images"); //Album-Images
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableAlbumsImages.Columns.Add(IDaac);
                TableAlbumsImages.Columns.Add("Num_Albums", typeof(int));
                TableAlbumsImages.Columns.Add("image", typeof(string));

                DataTable TableAlbumsWallpapers = BDD_Albums_Tracks.Tables.Add("Albums_Wallpaper"); //Album-Wallpapers
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableAlbumsWallpapers.Columns.Add(IDaac);
                TableAlbumsWallpapers.Columns.Add("Num_Albums", typeof(int));
                TableAlbumsWallpapers.Columns.Add("wallpaper", typeof(string));

                // Tracks belong to an album through Num_Albums; UpdateAlbum_OneTrack can change
                // that value to move a track.
                DataTable TableTracks = BDD_Albums_Tracks.Tables.Add("Tracks"); //Track
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableTracks.Columns.Add(IDaac);
                TableTracks.Columns.Add("Num_Albums", typeof(int));
                IDTitle = new DataColumn("Title", typeof(string));
                TableTracks.Columns.Add(IDTitle);
                TableTracks.Columns.Add("mbid", typeof(string));
                TableTracks.Columns.Add("id", typeof(string));
                TableTracks.Columns.Add("Track_Position", typeof(int));
                TableTracks.Columns.Add("status", typeof(int));

                // Each track-artist link stores its own copy of the Name and mbid instead of a
                // reference to Artists.num, which is why updateNomArtistInTracks has to rewrite
                // those copies.
                DataTable TableTracksArtists = BDD_Albums_Tracks.Tables.Add("Tracks_Artists"); //Track-Artists
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableTracksArtists.Columns.Add(IDaac);
                TableTracksArtists.Columns.Add("Num_Tracks", typeof(int));
                TableTracksArtists.Columns.Add("Name", typeof(string));
                TableTracksArtists.Columns.Add("mbid", typeof(string));
                TableTracksArtists.Columns.Add("status", typeof(int));

                DataTable TableTracksTags = BDD_Albums_Tracks.Tables.Add("Tracks_Tags"); //Track-Tags
                IDaac = new DataColumn("num", typeof(System.Int32));
                IDaac.AutoIncrement = true;
                IDaac.AutoIncrementSeed = IDaac.AutoIncrementStep = 1;
                TableTracksTags.Columns.Add(IDaac);
                TableTracksTags.Columns.Add("Num_Tracks", typeof(int));
                TableTracksTags.Columns.Add("tag", typeof(string));

                //Sauvegarde les BDD
                BDD_Albums_Tracks.WriteXmlSchema(FichierData_Albums_Tracks + "_Shema.xml");
                BDD_Albums_Tracks.WriteXml(FichierData_Albums_Tracks + ".xml");
            }
        }

        /// <summary>
        /// The load comes first: if nothing has been loaded, the DataSets are empty and writing
        /// them would replace the disk files with empty data. After loading, the current rows are
        /// written back. Only the data files are rewritten; the schema files stay as they were when
        /// the tables were created.
        /// </summary>
        public static void Sauve_DB_Music()
        {
            //Sauvegarde les BDD dans le FS
            if (!BDDChargee) Charge_DB_Music();

            // WriteXml without a DiffGram writes only current rows, so rows marked with Delete()
            // disappear from the file here.
            BDD_Files.WriteXml(FichierData_Files + ".xml");
            BDD_Genres.WriteXml(FichierData_Genres + ".xml");
            BDD_Artists.WriteXml(FichierData_Artists + ".xml");
            BDD_Albums_Tracks.WriteXml(FichierData_Albums_Tracks + ".xml");
        }

        #region BDD_Files

        //Retourne num de l'enregistrement
        public static int AddFile(Info.File File, ref bool New)
        {
            // The cache is cleared before the lookup, so it is cleared even when the path is
            // already stored and nothing changes.
            BaseDeDonneesExploitation.ResetCache();
            // Apostrophes are doubled for the filter literal: a path such as C:\Rock'n'Roll.mp3
            // becomes FullPath = 'C:\Rock''n''Roll.mp3'. FindFile also loads the data if needed.
            Info.File NewFile = FindFile("FullPath = '" + File.FullPath.Replace("'", "''") + "'"); //Cherche si le fichier existe déjà
            // FindFile returns a default value with FullPath null when no row matches, so a null
            // FullPath here means the path is not stored yet.
            if (NewFile.FullPath == null) //Ajoute nouvelle entrée
            {
                //Remplir l'enregistrement
                DataRow newRow = BDD_Files.Tables["Files"].NewRow();
                newRow["Format"] = File.Format;
                newRow["Duration"] = File.Duration;
                newRow["Album"] = File.Album;
                newRow["Compilation"] = File.Compilation;
                newRow["Album"] = File.Album;
                newRow["Track"] = File.Track;
                newRow["Track_Position"] = File.Track_Position;
                newRow["Recorded_Date"] = File.Recorded_Date;
                newRow["FullPath"] = File.FullPath;
                newRow["FullPathDune"] = File.FullPathDune;
                newRow["datemodif"] = File.DateModif;
                newRow["Num_Track"] = File.Num_Track;


                //Ajoute enregistrement
                BDD_Files.Tables["Files"].Rows.Add(newRow);

                //Récupère le dernier enregistrement
                int NumFile = (int)BDD_Files.Tables["Files"].Rows[BDD_Files.Tables["Files"].Rows.Count - 1]["num"];

                //Ajoute enregistrements des autres tables
                AddFile_AlbumsArtists(File.AlbumArtists, NumFile);
                // NumFile was read from the last row of Files, which is the row just added; it is
                // the value each link table stores in Num_Files for this file.
                AddFile_Performers(File.Performers, NumFile);
                AddFile_Genres(File.Genres, NumFile);

                // New is set only on this path. When the file already exists, New keeps whatever
                // value the caller passed in.
                New = true; //C'est un nouveau fichier
                return NumFile;
            }
            else return NewFile.num;
        }

        //Mise à jour du fichier
        //Retourne numero du fichier
        public static int UpdateFile(Info.File File)
        {
            // The row is found by File.num, not by path, so the caller has to pass the num of an
            // existing row; otherwise the method returns -1 and changes nothing.
            BaseDeDonneesExploitation.ResetCache();
            // num is an integer, so it is added to the filter without quotes, for example "num =
            // 42".
            DataRow[] sdrMatch = BDD_Files.Tables["Files"].Select("num = " + File.num);
            if (sdrMatch.Length > 0)
            {
                sdrMatch[0]["Format"] = File.Format;
                sdrMatch[0]["Duration"] = File.Duration;
                sdrMatch[0]["Album"] = File.Album;
                sdrMatch[0]["Compilation"] = File.Compilation;
                // The Compilation flag picks which timestamp to reset: LastModifCompil for
                // compilations and LastModifAlbums for other albums.
                if (File.Compilation)
                {
                    GestionDate.ResetToNow("LastModifCompil");
                }
                else
                {
                    GestionDate.ResetToNow("LastModifAlbums");
                }
                sdrMatch[0]["Album"] = File.Album;
                sdrMatch[0]["Track"] = File.Track;
                sdrMatch[0]["Track_Position"] = File.Track_Position;
                sdrMatch[0]["Recorded_Date"] = File.Recorded_Date;
                // FullPath is unique. Giving this row a path that another row already holds throws
                // a ConstraintException, and nothing in this method catches it.
                sdrMatch[0]["FullPath"] = File.FullPath;
                sdrMatch[0]["FullPathDune"] = File.FullPathDune;
                sdrMatch[0]["datemodif"] = File.DateModif;
                sdrMatch[0]["Num_Track"] = File.Num_Track;

                // The links are deleted before they are added again. In the reverse order, the
                // delete would also remove the links that were just added, because both use the
                // same Num_Files.
                DeleteFile_AlbumsArtists(File.num);
                DeleteFile_Performers(File.num);
                // DeleteFile_Genres resets LastModifGenres once for each removed link, and
                // AddFile_Genres resets it again for each added one.
                DeleteFile_Genres(File.num);
                AddFile_AlbumsArtists(File.AlbumArtists, File.num);
                AddFile_Performers(File.Performers, File.num);
                AddFile_Genres(File.Genres, File.num);

                return (int)sdrMatch[0]["num"];
            }
            else return -1;
        }

        /// <summary>
        /// Select is a raw DataTable filter expression; callers build it and escape any quotes.
        /// Only the first matching row is used. With no match, the result is a default Info.File
        /// whose FullPath is null, which AddFile relies on.
        /// </summary>
        public static Info.File FindFile(string Select)
        {
            if (!BDDChargee) Charge_DB_Music();

            Info.File newInfo = new Info.File();
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files"].Select(Select);
            if (sdrMatch.Length > 0)
            {
                // A DBNull column gives "" from ToString(), so each test skips nulls before the
                // cast, which would otherwise throw InvalidCastException. A stored empty string is
                // skipped the same way and leaves the field at its default.
                if (sdrMatch[0]["Format"].ToString() != "") newInfo.Format = (string)sdrMatch[0]["Format"];
                if (sdrMatch[0]["Duration"].ToString() != "") newInfo.Duration = (int)sdrMatch[0]["Duration"];
                if (sdrMatch[0]["Album"].ToString() != "") newInfo.Album = (string)sdrMatch[0]["Album"];
                if (sdrMatch[0]["Compilation"].ToString() != "") newInfo.Compilation = (bool)sdrMatch[0]["Compilation"];
                // Album alone is set to "" when the column is empty; the other skipped fields keep
                // their defaults.
                if (sdrMatch[0]["Album"].ToString() != "")
                {
                    newInfo.Album = (string)sdrMatch[0]["Album"];
                }
                else
                {
                    newInfo.Album = "";
                }
                if (sdrMatch[0]["Track"].ToString() != "") newInfo.Track = (string)sdrMatch[0]["Track"];
                if (sdrMatch[0]["Track_Position"].ToString() != "") newInfo.Track_Position = (int)sdrMatch[0]["Track_Position"];
                if (sdrMatch[0]["Recorded_Date"].ToString() != "") newInfo.Recorded_Date = (string)sdrMatch[0]["Recorded_Date"];
                newInfo.FullPath = (string)sdrMatch[0]["FullPath"];
                if (sdrMatch[0]["FullPathDune"].ToString() != "") newInfo.FullPathDune = (string)sdrMatch[0]["FullPathDune"];
                if (sdrMatch[0]["datemodif"].ToString() != "") newInfo.DateModif = (DateTime)sdrMatch[0]["datemodif"];
                if (sdrMatch[0]["Num_Track"].ToString() != "") newInfo.Num_Track = (int)sdrMatch[0]["Num_Track"];

                // The child lists are looked up with the num just read, so they hold the album
                // artists, performers and genres linked to this row.
                newInfo.num = (int)sdrMatch[0]["num"];
                newInfo.AlbumArtists = FindFile_AlbumsArtists(newInfo.num);
                newInfo.Performers = FindFile_Performers(newInfo.num);
                newInfo.Genres = FindFile_Genres(newInfo.num);
            }
            return newInfo;
        }

        /// <summary>
        /// Same mapping as FindFile, repeated for every match. Elements of sInfos are written
        /// without being created, so Info.File is a value type here. The method returns null
        /// instead of an empty array when nothing matches.
        /// </summary>
        public static Info.File[] FindFiles(string Select)
        {
            if (!BDDChargee) Charge_DB_Music();

            Info.File[] sInfos = new Info.File[0];
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files"].Select(Select);
            if (sdrMatch.Length > 0)
            {
                sInfos = new Info.File[sdrMatch.Length];
                for (int i = 0; i < sdrMatch.Length; i++)
                {
                    if (sdrMatch[i]["Format"].ToString() != "") sInfos[i].Format = (string)sdrMatch[i]["Format"];
                    if (sdrMatch[i]["Duration"].ToString() != "") sInfos[i].Duration = (int)sdrMatch[i]["Duration"];
                    if (sdrMatch[i]["Album"].ToString() != "") sInfos[i].Album = (string)sdrMatch[i]["Album"];
                    if (sdrMatch[i]["Compilation"].ToString() != "") sInfos[i].Compilation = (bool)sdrMatch[i]["Compilation"];
                    if (sdrMatch[i]["Album"].ToString() != "")
                    {
                        sInfos[i].Album = (string)sdrMatch[i]["Album"];
                    }
                    else
                    {
                        sInfos[i].Album = "";
                    }
                    if (sdrMatch[i]["Track"].ToString() != "") sInfos[i].Track = (string)sdrMatch[i]["Track"];
                    if (sdrMatch[i]["Track_Position"].ToString() != "") sInfos[i].Track_Position = (int)sdrMatch[i]["Track_Position"];
                    if (sdrMatch[i]["Recorded_Date"].ToString() != "") sInfos[i].Recorded_Date = (string)sdrMatch[i]["Recorded_Date"];
                    sInfos[i].FullPath = (string)sdrMatch[i]["FullPath"];
                    if (sdrMatch[i]["FullPathDune"].ToString() != "") sInfos[i].FullPathDune = (string)sdrMatch[i]["FullPathDune"];
                    if (sdrMatch[i]["datemodif"].ToString() != "") sInfos[i].DateModif = (DateTime)sdrMatch[i]["datemodif"];
                    if (sdrMatch[i]["Num_Track"].ToString() != "") sInfos[i].Num_Track = (int)sdrMatch[i]["Num_Track"];

                    sInfos[i].num = (int)sdrMatch[i]["num"];
                    sInfos[i].AlbumArtists = FindFile_AlbumsArtists(sInfos[i].num);
                    sInfos[i].Performers = FindFile_Performers(sInfos[i].num);
                    sInfos[i].Genres = FindFile_Genres(sInfos[i].num);
                }
            }
            // Callers test the result for null; an empty array is never returned.
            if (sInfos.Length == 0) sInfos = null;
            return sInfos;
        }

        /// <summary>
        /// This method reads BDD_Files without the load guard, so an earlier guarded call has to
        /// have loaded the data. The match is on the exact genre text as stored in the link rows;
        /// the comparison follows the table's case setting, which is case-insensitive by default.
        /// </summary>
        public static Info.File[] FindFilesOfGenre(string LeGenre)
        {
            Info.File[] sInfos = new Info.File[0];

            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files_Genres"].Select("Genre = '" + LeGenre.Replace("'", "''") + "'");
            if (sdrMatch.Length > 0)
            {
                for (int i = 0; i < sdrMatch.Length; i++)
                {
                    // Each link leads to one FindFile call. A file linked twice to the same genre
                    // appears twice in the result.
                    Info.File newInfo = FindFile("num = " + ((int)sdrMatch[i]["Num_Files"]).ToString().Replace("'", "''"));
                    // The array grows by one for each match, so N matches cause N copies of the
                    // array.
                    Array.Resize(ref sInfos, sInfos.Length + 1);
                    sInfos[sInfos.Length - 1] = newInfo;
                }
            }
            // An empty result becomes null, as in FindFiles.
            if (sInfos.Length == 0) sInfos = null;
            return sInfos;
        }

        /// <summary>
        /// A null path is turned into "", which matches only a row whose path is an empty string.
        /// </summary>
        public static void DeleteFile(string FullPath)
        {
            BaseDeDonneesExploitation.ResetCache();
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files"].Select("FullPath= '" + (FullPath ?? "").Replace("'", "''") + "'");
            if (sdrMatch.Length > 0)
            {
                // num is read before Delete(). A row marked as deleted throws
                // DeletedRowInaccessibleException when its values are read, so the links are
                // removed using this saved value.
                int NumFile = (int)sdrMatch[0]["num"];
                sdrMatch[0].Delete();
                DeleteFile_AlbumsArtists(NumFile);
                DeleteFile_Performers(NumFile);
                DeleteFile_Genres(NumFile);
            }
        }

        /// <summary>
        /// Adds one link row for each name. A null array adds nothing. Each row is added inside its
        /// own try, so a failure on one name leaves the others in place.
        /// </summary>
        private static void AddFile_AlbumsArtists(string[] AlbumsArtists, int PosTable)
        {
            if (AlbumsArtists != null)
            {
                for (int i = 0; i < AlbumsArtists.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Files.Tables["Files_AlbumsArtists"].NewRow();
                        newRow["Name"] = AlbumsArtists[i];
                        newRow["Num_Files"] = PosTable;
                        BDD_Files.Tables["Files_AlbumsArtists"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
            }
        }

        /// <summary>
        /// Rows are sorted by num, so the names come back in the order they were added. No links
        /// gives an empty array, not null.
        /// </summary>
        private static string[] FindFile_AlbumsArtists(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files_AlbumsArtists"].Select("Num_Files = " + PosTable.ToString(), "num ASC");
            string[] sAlbumsArtists = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                sAlbumsArtists[i] = (string)sdrMatch[i]["Name"];
            }
            return sAlbumsArtists;
        }

        /// <summary>
        /// Only marks the rows as deleted; they leave the XML at the next Sauve_DB_Music.
        /// </summary>
        private static void DeleteFile_AlbumsArtists(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Files.Tables["Files_AlbumsArtists"].Select("Num_Files = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Works like AddFile_AlbumsArtists, but writes to Files_Performers.
        /// </summary>
        private static void AddFile_Performers(string[] LesPerformers, int PosTable)
        {
            if (LesPerformers != null)
            {
                for (int i = 0; i < LesPerformers.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Files.Tables["Files_Performers"].NewRow();
                        newRow["Name"] = LesPerformers[i];
                        newRow["Num_Files"] = PosTable;
                        BDD_Files.Tables["Files_Performers"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
            }
        }

        /// <summary>
        /// Performer names come back in insertion order; no links gives an empty array.
        /// </summary>
        private static string[] FindFile_Performers(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files_Performers"].Select("Num_Files = " + PosTable.ToString(), "num ASC");
            string[] sPerformers = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                sPerformers[i] = (string)sdrMatch[i]["Name"];
            }
            return sPerformers;
        }

        /// <summary>
        /// Removes every performer link for the file number; a number with no links does nothing.
        /// </summary>
        private static void DeleteFile_Performers(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Files.Tables["Files_Performers"].Select("Num_Files = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Besides the link row, each genre is also registered in BDD_Genres through AddGenre. The
        /// R&amp;B to RnB rewrite happens only inside AddGenre, so "R&amp;B" is stored as "R&amp;B"
        /// in Files_Genres but as "RnB" in Genres.
        /// </summary>
        private static void AddFile_Genres(string[] LesGenres, int PosTable)
        {
            if (LesGenres != null)
            {
                for (int i = 0; i < LesGenres.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Files.Tables["Files_Genres"].NewRow();

                        // The Info.Genres value only carries the text from the array to the row
                        // and to AddGenre.
                        Info.Genres Genre = new Info.Genres();
                        Genre.Genre = LesGenres[i];

                        newRow["Genre"] = Genre.Genre;
                        newRow["Num_Files"] = PosTable;
                        BDD_Files.Tables["Files_Genres"].Rows.Add(newRow);
                        GestionDate.ResetToNow("LastModifGenres");
                        bool New = false;
                        // The genre is registered only after the link row is in place; if AddGenre
                        // throws, the catch keeps the link. LastModifGenres is reset for every new
                        // link, so the export rebuilds the menu of a genre the file joins.
                        AddGenre(Genre.Genre, ref New, true);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
            }
        }

        /// <summary>
        /// Genre texts come back in link order; no links gives an empty array.
        /// </summary>
        private static string[] FindFile_Genres(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files_Genres"].Select("Num_Files = " + PosTable.ToString(), "num ASC");
            string[] sGenres = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                sGenres[i] = (string)sdrMatch[i]["Genre"];
            }
            return sGenres;
        }

        /// <summary>
        /// The answer comes from the genre link table: "num &gt; -1" matches every row, so the
        /// result is true as soon as any file has at least one genre link. The method reads
        /// BDD_Files without the load guard.
        /// </summary>
        public static bool ExistFileScan()
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Files.Tables["Files_Genres"].Select("num > -1");
            if (sdrMatch.Length > 0) return true;
            return false;
        }

        /// <summary>
        /// LastModifGenres is reset once for each deleted link and not at all when the file has no
        /// genre links.
        /// </summary>
        private static void DeleteFile_Genres(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Files.Tables["Files_Genres"].Select("Num_Files = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
                GestionDate.ResetToNow("LastModifGenres");
            }
        }

        #endregion

        #region BDD_Genres

        /// <summary>
        /// R&amp;B is rewritten before both the lookup and the insert, so "R&amp;B" and "RnB" end
        /// up in one row. An existing genre returns its num and leaves New unchanged. If Rows.Add
        /// throws, for example on the Unique Genre column, the catch falls through to NewGenre.num,
        /// which is 0 because the lookup found nothing.
        /// </summary>
        public static int AddGenre(string Genre, ref bool New, bool TrueNew = true)
        {
            //Remplace R&B par RnB
            Genre = Genre.Replace("R&B", "RnB");
            // The filter prefix and the value are passed separately; FindGenre quotes and escapes
            // the value. "genre" reaches the "Genre" column because the lookup is
            // case-insensitive.
            Info.Genres NewGenre = FindGenre("genre = ", Genre);
            if (NewGenre.Genre == null) //Ajoute nouvelle entrée
            {
                try
                {
                    //Remplir l'enregistrement
                    DataRow newRow = BDD_Genres.Tables["Genres"].NewRow();
                    newRow["genre"] = Genre;

                    //Ajoute enregistrement
                    BDD_Genres.Tables["Genres"].Rows.Add(newRow);
                    New = true;
                    // FindAllGenres passes TrueNew false, so rebuilding the list does not mark the
                    // genres as changed.
                    if (TrueNew) GestionDate.ResetToNow("LastModifGenres");

                    //Récupère le dernier enregistrement
                    return (int)BDD_Genres.Tables["Genres"].Rows[BDD_Genres.Tables["Genres"].Rows.Count - 1]["num"];
                }
                catch
                {
                    //Déjà dans la liste
                }
            }
            return NewGenre.num;
        }

        /// <summary>
        /// Ou is the filter prefix, including the column and operator, and Quoi is the literal
        /// value. FindGenre("genre = ", "Rock'n'Roll") builds the filter genre = 'Rock''n''Roll'.
        /// With no match, Genre stays null and num stays 0.
        /// </summary>
        public static Info.Genres FindGenre(string Ou, string Quoi)
        {
            if (!BDDChargee) Charge_DB_Music();

            Info.Genres newInfo = new Info.Genres();
            //Code pour apostrophe
            Quoi = Quoi.Replace("'", "''");

            //Recherche résultat
            DataRow[] sdrMatch = BDD_Genres.Tables["Genres"].Select(Ou + "'" + Quoi + "'");
            if (sdrMatch.Length > 0)
            {
                newInfo.Genre = (string)sdrMatch[0]["genre"];
                newInfo.num = (int)sdrMatch[0]["num"];
            }
            return newInfo;
        }

        /// <summary>
        /// The Genres table is cleared and rebuilt from every file-genre link, so afterwards it
        /// lists only genre texts that some file still uses. Rows are returned sorted by genre,
        /// empty genres are left out, and null is returned when no rows remain.
        /// </summary>
        public static Info.Genres[] FindAllGenres()
        {
            Info.Genres[] sInfos = null;
            if (!BDDChargee) Charge_DB_Music();
            BDD_Genres.Tables["Genres"].Clear();
            bool New = false;
            // "num <> 0" matches every link row, because num starts at 1.
            DataRow[] sdrMatches = BDD_Files.Tables["Files_Genres"].Select("num <> 0");
            foreach (DataRow sdrMatch in sdrMatches)
            {
                AddGenre((string)sdrMatch["Genre"], ref New, false);
            }
            //Recherche résultat
            DataRow[] sdrMatch2 = BDD_Genres.Tables["Genres"].Select("genre <>''", "genre ASC");
            if (sdrMatch2.Length > 0)
            {
                sInfos = new Info.Genres[sdrMatch2.Length];
                for (int i = 0; i < sdrMatch2.Length; i++)
                {
                    sInfos[i].Genre = (string)sdrMatch2[i]["genre"];
                    sInfos[i].num = (int)sdrMatch2[i]["num"];
                }
            }
            return sInfos;
        }

        #endregion

        #region BDD_Artists

        //Retourne num de l'enregistrement
        public static int AddArtist(Info.Artist Artist, ref bool New)
        {
            // Names are normalised before the lookup: "/" becomes "-" and a curly apostrophe
            // becomes a straight one, so "AC/DC" is stored and looked up as "AC-DC".
            // AddTrack_Artists applies the same two replacements, so link names match these rows.
            if (Artist.Name != null)
            {
                Artist.Name = Artist.Name.Replace("/", "-");
                Artist.Name = Artist.Name.Replace("’", "'");
            }
            // The existence test uses the unique Name column, with apostrophes doubled for the
            // filter literal.
            Info.Artist NewArtist = FindArtist("Name = '" + Artist.Name.Replace("'", "''") + "'"); //Cherche si l'artiste existe déjà
            // FindArtist leaves Name null when no row matches.
            if (NewArtist.Name == null) //Ajoute nouvelle entrée
            {
                //Remplir l'enregistrement
                DataRow newRow = BDD_Artists.Tables["Artists"].NewRow();
                newRow["Name"] = Artist.Name;
                newRow["mbid"] = Artist.mbid;
                newRow["id"] = Artist.id;
                newRow["bio"] = Artist.bio;
                newRow["regenre"] = Artist.regenre;
                newRow["status"] = Artist.status;


                //Ajoute enregistrement
                BDD_Artists.Tables["Artists"].Rows.Add(newRow);

                //Récupère le dernier enregistrement
                Artist.num = (int)BDD_Artists.Tables["Artists"].Rows[BDD_Artists.Tables["Artists"].Rows.Count - 1]["num"];

                //Ajoute enregistrements des autres tables
                AddArtist_Images(Artist.image, Artist.num);
                // Artist is a value parameter, so the num set above changes only this local copy;
                // callers get the number through the return value.
                AddArtist_Wallpapers(Artist.wallpaper, Artist.num);
                // LastModifArtists is reset only when an artist is added. For an existing artist,
                // New is set to false and that artist's num is returned.
                GestionDate.ResetToNow("LastModifArtists");
                New = true; //C'est un nouvel artiste
                return Artist.num;
            }
            else
            {
                New = false;
                return NewArtist.num;
            }
        }

        /// <summary>
        /// Reads the first matching artist and its image and wallpaper lists. The tag field is not
        /// filled here. Empty child lists become null, so callers test for null only.
        /// </summary>
        public static Info.Artist FindArtist(string Select)
        {
            if (!BDDChargee) Charge_DB_Music();

            Info.Artist newInfo = new Info.Artist();
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists"].Select(Select);
            if (sdrMatch.Length > 0)
            {
                if (sdrMatch[0]["Name"].ToString() != "") newInfo.Name = (string)sdrMatch[0]["Name"];
                if (sdrMatch[0]["mbid"].ToString() != "") newInfo.mbid = (string)sdrMatch[0]["mbid"];
                if (sdrMatch[0]["id"].ToString() != "") newInfo.id = (string)sdrMatch[0]["id"];
                if (sdrMatch[0]["bio"].ToString() != "") newInfo.bio = (string)sdrMatch[0]["bio"];
                if (sdrMatch[0]["regenre"].ToString() != "") newInfo.regenre = (int)sdrMatch[0]["regenre"];
                if (sdrMatch[0]["status"].ToString() != "") newInfo.status = (int)sdrMatch[0]["status"];
                newInfo.num = (int)sdrMatch[0]["num"];
                newInfo.image = FindArtist_Images(newInfo.num);
                newInfo.wallpaper = FindArtist_Wallpapers(newInfo.num);
            }
            if (newInfo.tag != null && newInfo.tag.Length == 0) newInfo.tag = null;
            if (newInfo.image != null && newInfo.image.Length == 0) newInfo.image = null;
            if (newInfo.wallpaper != null && newInfo.wallpaper.Length == 0) newInfo.wallpaper = null;
            return newInfo;
        }

        /// <summary>
        /// The default filter skips artists with an empty name, and results are sorted by Name.
        /// With WithAlbumAndSong, an artist is kept only if GetAlbumsUnArtist finds at least one
        /// album with files, which costs several lookups for each artist. The method reads the
        /// table without the load guard.
        /// </summary>
        public static Info.Artist[] FindAllArtists(string Select = "Name <>''", bool WithAlbumAndSong = false)
        {
            Info.Artist[] sInfos = new Info.Artist[0];
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists"].Select(Select, "Name ASC");
            if (sdrMatch.Length > 0)
            {
                for (int i = 0; i < sdrMatch.Length; i++)
                {
                    // Application.DoEvents processes pending window messages for each row, so
                    // other UI event handlers can run in the middle of this loop.
                    Application.DoEvents();
                    bool ToSave = true;

                    // An artist whose name is empty skips the album check and is always kept.
                    if (WithAlbumAndSong && sdrMatch[i]["Name"].ToString() != "")
                    {
                        // A DBNull mbid gives "", which makes GetAlbumsUnArtist match by name
                        // instead of by mbid.
                        if (GetAlbumsUnArtist(sdrMatch[i]["Name"].ToString(), sdrMatch[i]["mbid"].ToString()) == null) ToSave = false;
                    }
                    if (ToSave)
                    {
                        // The array grows by one for each kept artist, and the new last element is
                        // then filled in.
                        Array.Resize(ref sInfos, sInfos.Length + 1);

                        if (sdrMatch[i]["Name"].ToString() != "") sInfos[sInfos.Length - 1].Name = (string)sdrMatch[i]["Name"];
                        if (sdrMatch[i]["mbid"].ToString() != "") sInfos[sInfos.Length - 1].mbid = (string)sdrMatch[i]["mbid"];
                        if (sdrMatch[i]["id"].ToString() != "") sInfos[sInfos.Length - 1].id = (string)sdrMatch[i]["id"];
                        if (sdrMatch[i]["bio"].ToString() != "") sInfos[sInfos.Length - 1].bio = (string)sdrMatch[i]["bio"];
                        if (sdrMatch[i]["regenre"].ToString() != "") sInfos[sInfos.Length - 1].regenre = (int)sdrMatch[i]["regenre"];
                        if (sdrMatch[i]["status"].ToString() != "") sInfos[sInfos.Length - 1].status = (int)sdrMatch[i]["status"];

                        sInfos[sInfos.Length - 1].num = (int)sdrMatch[i]["num"];

                        sInfos[sInfos.Length - 1].image = FindArtist_Images(sInfos[sInfos.Length - 1].num);
                        sInfos[sInfos.Length - 1].wallpaper = FindArtist_Wallpapers(sInfos[sInfos.Length - 1].num);

                        if (sInfos[sInfos.Length - 1].tag != null && sInfos[sInfos.Length - 1].tag.Length == 0) sInfos[sInfos.Length - 1].tag = null;
                        if (sInfos[sInfos.Length - 1].image != null && sInfos[sInfos.Length - 1].image.Length == 0) sInfos[sInfos.Length - 1].image = null;
                        if (sInfos[sInfos.Length - 1].wallpaper != null && sInfos[sInfos.Length - 1].wallpaper.Length == 0) sInfos[sInfos.Length - 1].wallpaper = null;
                    }
                }
            }
            // An empty result becomes null.
            if (sInfos.Length == 0) sInfos = null;
            return sInfos;
        }

        //Mise à jour de l'artiste
        //Retourne numero de l'artiste
        public static int UpdateArtist(Info.Artist Artist)
        {
            // The row is found by mbid, not by num. A row whose mbid is DBNull never equals a
            // quoted value in a filter, so such artists are not matched here, and the method
            // returns -1.
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists"].Select("mbid = '" + Artist.mbid + "'");
            if (sdrMatch.Length > 0)
            {
                sdrMatch[0]["Name"] = Artist.Name;
                sdrMatch[0]["mbid"] = Artist.mbid;
                sdrMatch[0]["id"] = Artist.id;
                sdrMatch[0]["bio"] = Artist.bio;
                sdrMatch[0]["regenre"] = Artist.regenre;
                sdrMatch[0]["status"] = Artist.status;

                // The child rows use Artist.num, while the row itself was found by mbid, so the
                // caller's num and mbid have to belong to the same artist.
                DeleteArtist_Images(Artist.num);
                DeleteArtist_Wallpapers(Artist.num);

                AddArtist_Images(Artist.image, Artist.num);
                AddArtist_Wallpapers(Artist.wallpaper, Artist.num);
                // Adding or deleting images and wallpapers also resets this key; this call covers
                // the row fields.
                GestionDate.ResetToNow("LastModifArtists");

                return (int)sdrMatch[0]["num"];
            }
            else return -1;
        }

        /// <summary>
        /// Finds the artist by mbid, saves its num before Delete(), and then removes its images and
        /// wallpapers under that number.
        /// </summary>
        public static void DeleteArtist(Info.Artist TheArtist)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists"].Select("mbid = '" + TheArtist.mbid + "'");
            if (sdrMatch.Length > 0)
            {
                int NumArtist = (int)sdrMatch[0]["num"];
                sdrMatch[0].Delete();
                DeleteArtist_Images(NumArtist);
                DeleteArtist_Wallpapers(NumArtist);
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        /// <summary>
        /// Adds tag rows through the same per-item try as the other child lists. LastModifArtists
        /// is reset once after the loop whenever the array is not null, even if it is empty.
        /// </summary>
        private static void AddArtist_Tags(string[] tags, int PosTable)
        {
            if (tags != null)
            {
                for (int i = 0; i < tags.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Artists.Tables["Artists_Tags"].NewRow();
                        newRow["tag"] = tags[i];
                        newRow["Num_Artists"] = PosTable;
                        BDD_Artists.Tables["Artists_Tags"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        /// <summary>
        /// Tags come back in insertion order; no tags gives an empty array.
        /// </summary>
        private static string[] FindArtist_Tags(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists_Tags"].Select("Num_Artists = " + PosTable.ToString(), "num ASC");
            string[] stags = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                stags[i] = (string)sdrMatch[i]["tag"];
            }
            return stags;
        }

        /// <summary>
        /// LastModifArtists is reset even when the artist has no tags to delete.
        /// </summary>
        public static void DeleteArtist_Tags(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists_Tags"].Select("Num_Artists = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
            GestionDate.ResetToNow("LastModifArtists");
        }

        /// <summary>
        /// One image row for each entry. The timestamp is reset once for the whole list, whenever
        /// the list is not null.
        /// </summary>
        private static void AddArtist_Images(string[] Images, int PosTable)
        {
            if (Images != null)
            {
                for (int i = 0; i < Images.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Artists.Tables["Artists_Images"].NewRow();
                        newRow["image"] = Images[i];
                        newRow["Num_Artists"] = PosTable;
                        BDD_Artists.Tables["Artists_Images"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        /// <summary>
        /// Returns an empty array when there are none; FindArtist and FindAllArtists turn that into
        /// null.
        /// </summary>
        private static string[] FindArtist_Images(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists_Images"].Select("Num_Artists = " + PosTable.ToString(), "num ASC");
            string[] simages = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                simages[i] = (string)sdrMatch[i]["image"];
            }
            return simages;
        }

        /// <summary>
        /// The timestamp is reset even when nothing was deleted.
        /// </summary>
        private static void DeleteArtist_Images(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists_Images"].Select("Num_Artists = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
            GestionDate.ResetToNow("LastModifArtists");
        }

        /// <summary>
        /// Works like AddArtist_Images, but writes to the Artists_Wallpaper table.
        /// </summary>
        private static void AddArtist_Wallpapers(string[] Wallpapers, int PosTable)
        {
            if (Wallpapers != null)
            {
                for (int i = 0; i < Wallpapers.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Artists.Tables["Artists_Wallpaper"].NewRow();
                        newRow["wallpaper"] = Wallpapers[i];
                        newRow["Num_Artists"] = PosTable;
                        BDD_Artists.Tables["Artists_Wallpaper"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        /// <summary>
        /// Returns an empty array when there are none.
        /// </summary>
        private static string[] FindArtist_Wallpapers(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists_Wallpaper"].Select("Num_Artists = " + PosTable.ToString(), "num ASC");
            string[] swallpaper = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                swallpaper[i] = (string)sdrMatch[i]["wallpaper"];
            }
            return swallpaper;
        }

        /// <summary>
        /// Like DeleteArtist_Images, this resets LastModifArtists even when there is nothing to
        /// remove.
        /// </summary>
        private static void DeleteArtist_Wallpapers(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Artists.Tables["Artists_Wallpaper"].Select("Num_Artists = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
            GestionDate.ResetToNow("LastModifArtists");
        }

        #endregion

        #region BDD_Albums_Tracks

        #region Albums

        //Retourne num de l'enregistrement
        public static int AddAlbum(Info.Album Album, ref bool New)
        {
            // Albums are identified by mbid. An album whose mbid is null builds the filter mbid =
            // '', finds nothing, fails the second test, and gets 0 from NewAlbum.num without any
            // row being added.
            Info.Album NewAlbum = FindAlbum("mbid = '" + Album.mbid + "'"); //Cherche si l'album existe déjà
            // A row is added only when no album has this mbid and the incoming mbid is not null.
            if (NewAlbum.mbid == null & Album.mbid != null) //Ajoute nouvelle entrée
            {
                //Remplir l'enregistrement
                DataRow newRow = BDD_Albums_Tracks.Tables["Albums"].NewRow();
                newRow["Title"] = Album.Title;
                newRow["mbid"] = Album.mbid;
                newRow["id"] = Album.id;
                newRow["summary"] = Album.summary;
                newRow["releasedate"] = Album.releasedate;
                newRow["Compilation"] = Album.Compilation;
                // The timestamp is reset before the row is added, using the same Compilation rule
                // as UpdateFile.
                if (Album.Compilation)
                {
                    GestionDate.ResetToNow("LastModifCompil");
                }
                else
                {
                    GestionDate.ResetToNow("LastModifAlbums");
                }
                newRow["regenre"] = Album.regenre;
                newRow["status"] = Album.status;


                //Ajoute enregistrement
                BDD_Albums_Tracks.Tables["Albums"].Rows.Add(newRow);

                //Récupère le dernier enregistrement
                int NumAlbum = (int)BDD_Albums_Tracks.Tables["Albums"].Rows[BDD_Albums_Tracks.Tables["Albums"].Rows.Count - 1]["num"];

                //Ajoute enregistrements des autres tables
                AddAlbum_Images(Album.image, NumAlbum);
                AddAlbum_Wallpapers(Album.wallpaper, NumAlbum);
                // Each track goes through AddAlbum_OneTrack, which looks for a track with the same
                // title in this album before adding it; the NewTrack result is not used.
                bool NewTrack = false;
                AddAlbum_Tracks(Album.Track, NumAlbum, ref NewTrack);

                // New changes only here; when the album already exists, the caller's value is left
                // as it was.
                New = true; //C'est un nouvel album
                return NumAlbum;
            }
            else return NewAlbum.num;
        }

        /// <summary>
        /// Maps the first matching album, including its images, wallpapers and full track list. The
        /// method reads the table without the load guard. With no match, num stays 0 and mbid stays
        /// null, which is what AddAlbum tests.
        /// </summary>
        public static Info.Album FindAlbum(string Select)
        {
            Info.Album newInfo = new Info.Album();
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums"].Select(Select);
            if (sdrMatch.Length > 0)
            {
                if (sdrMatch[0]["Title"].ToString() != "") newInfo.Title = (string)sdrMatch[0]["Title"];
                if (sdrMatch[0]["mbid"].ToString() != "") newInfo.mbid = (string)sdrMatch[0]["mbid"];
                if (sdrMatch[0]["id"].ToString() != "") newInfo.id = (string)sdrMatch[0]["id"];
                if (sdrMatch[0]["summary"].ToString() != "") newInfo.summary = (string)sdrMatch[0]["summary"];
                if (sdrMatch[0]["releasedate"].ToString() != "") newInfo.releasedate = (string)sdrMatch[0]["releasedate"];
                if (sdrMatch[0]["Compilation"].ToString() != "") newInfo.Compilation = (bool)sdrMatch[0]["Compilation"];
                if (sdrMatch[0]["regenre"].ToString() != "") newInfo.regenre = (int)sdrMatch[0]["regenre"];
                if (sdrMatch[0]["status"].ToString() != "") newInfo.status = (int)sdrMatch[0]["status"];
                newInfo.num = (int)sdrMatch[0]["num"];
                newInfo.image = FindAlbum_Images(newInfo.num);
                newInfo.wallpaper = FindAlbum_Wallpapers(newInfo.num);
                newInfo.Track = FindAlbum_Tracks(newInfo.num);
            }
            if (newInfo.image != null && newInfo.image.Length == 0) newInfo.image = null;
            if (newInfo.wallpaper != null && newInfo.wallpaper.Length == 0) newInfo.wallpaper = null;
            return newInfo;
        }

        /// <summary>
        /// Albums come back sorted by Title, each with its images, wallpapers and tracks. The
        /// result is null when nothing matches.
        /// </summary>
        public static Info.Album[] FindAllAlbums(string Select)
        {
            Info.Album[] sInfos = new Info.Album[0];
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums"].Select(Select, "Title ASC");
            if (sdrMatch.Length > 0)
            {
                sInfos = new Info.Album[sdrMatch.Length];
                for (int i = 0; i < sdrMatch.Length; i++)
                {
                    if (sdrMatch[i]["Title"].ToString() != "") sInfos[i].Title = (string)sdrMatch[i]["Title"];
                    if (sdrMatch[i]["mbid"].ToString() != "") sInfos[i].mbid = (string)sdrMatch[i]["mbid"];
                    if (sdrMatch[i]["id"].ToString() != "") sInfos[i].id = (string)sdrMatch[i]["id"];
                    if (sdrMatch[i]["summary"].ToString() != "") sInfos[i].summary = (string)sdrMatch[i]["summary"];
                    if (sdrMatch[i]["releasedate"].ToString() != "") sInfos[i].releasedate = (string)sdrMatch[i]["releasedate"];
                    if (sdrMatch[i]["Compilation"].ToString() != "") sInfos[i].Compilation = (bool)sdrMatch[i]["Compilation"];
                    if (sdrMatch[i]["regenre"].ToString() != "") sInfos[i].regenre = (int)sdrMatch[i]["regenre"];
                    if (sdrMatch[i]["status"].ToString() != "") sInfos[i].status = (int)sdrMatch[i]["status"];
                    sInfos[i].num = (int)sdrMatch[i]["num"];

                    sInfos[i].image = FindAlbum_Images(sInfos[i].num);
                    sInfos[i].wallpaper = FindAlbum_Wallpapers(sInfos[i].num);
                    sInfos[i].Track = FindAlbum_Tracks(sInfos[i].num);
                }
            }
            if (sInfos.Length == 0) sInfos = null;
            return sInfos;
        }

        //Mise à jour de l'album
        //Retourne -1
        public static int UpdateAlbum(Info.Album Album)
        {
            // The row is found by mbid, while its child rows use Album.num, so both have to belong
            // to the same album. Albums_Tags rows are removed, and none are written back here.
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums"].Select("mbid = '" + Album.mbid + "'");
            if (sdrMatch.Length > 0)
            {
                sdrMatch[0]["Title"] = Album.Title;
                sdrMatch[0]["mbid"] = Album.mbid;
                sdrMatch[0]["id"] = Album.id;
                sdrMatch[0]["summary"] = Album.summary;
                sdrMatch[0]["releasedate"] = Album.releasedate;
                sdrMatch[0]["Compilation"] = Album.Compilation;
                if (Album.Compilation)
                {
                    GestionDate.ResetToNow("LastModifCompil");
                }
                else
                {
                    GestionDate.ResetToNow("LastModifAlbums");
                }
                sdrMatch[0]["regenre"] = Album.regenre;
                sdrMatch[0]["status"] = Album.status;

                DeleteAlbum_Tags(Album.num);
                DeleteAlbum_Images(Album.num);
                DeleteAlbum_Wallpapers(Album.num);

                AddAlbum_Images(Album.image, Album.num);
                AddAlbum_Wallpapers(Album.wallpaper, Album.num);
                // Tracks are updated in place by each track's own num; a stored track missing from
                // Album.Track is neither removed nor changed.
                UpdateAlbum_Tracks(Album.Track);
            }
            return -1;
        }

        /// <summary>
        /// The row is found by num; its tags, images, wallpapers and tracks are removed first, and
        /// the album row last. The timestamp is chosen from the Compilation flag of the value
        /// passed in, not from the stored row.
        /// </summary>
        public static void DeleteAlbum(Info.Album Album)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums"].Select("num = " + Album.num);
            if (sdrMatch.Length > 0)
            {
                if (Album.Compilation)
                {
                    GestionDate.ResetToNow("LastModifCompil");
                }
                else
                {
                    GestionDate.ResetToNow("LastModifAlbums");
                }
                DeleteAlbum_Tags(Album.num);
                DeleteAlbum_Images(Album.num);
                DeleteAlbum_Wallpapers(Album.num);
                DeleteAlbum_Tracks(Album.num);
                sdrMatch[0].Delete();
            }
        }

        /// <summary>
        /// Unlike the artist helpers, this one returns null instead of an empty array when the
        /// album has no tags.
        /// </summary>
        private static string[] FindAlbum_Tags(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums_Tags"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            string[] stags = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                stags[i] = (string)sdrMatch[i]["tag"];
            }
            if (stags.Length == 0) stags = null;
            return stags;
        }

        /// <summary>
        /// Removes every tag link for the album number; a number with no links does nothing.
        /// </summary>
        public static void DeleteAlbum_Tags(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums_Tags"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Album images are added the same way as artist images. The timestamp reset after the loop
        /// uses the LastModifArtists key.
        /// </summary>
        private static void AddAlbum_Images(string[] Images, int PosTable)
        {
            if (Images != null)
            {
                for (int i = 0; i < Images.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Albums_Tracks.Tables["Albums_Images"].NewRow();
                        newRow["image"] = Images[i];
                        newRow["Num_Albums"] = PosTable;
                        BDD_Albums_Tracks.Tables["Albums_Images"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        /// <summary>
        /// Returns null when there are no images, so FindAlbum's own empty check does not change
        /// anything.
        /// </summary>
        private static string[] FindAlbum_Images(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums_Images"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            string[] simages = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                simages[i] = (string)sdrMatch[i]["image"];
            }
            if (simages.Length == 0) simages = null;
            return simages;
        }

        /// <summary>
        /// Marks every image row of the album as deleted; no timestamp is reset here.
        /// </summary>
        private static void DeleteAlbum_Images(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums_Images"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Wallpaper rows are added one by one. As with album images, the key reset after the loop
        /// is LastModifArtists.
        /// </summary>
        private static void AddAlbum_Wallpapers(string[] Wallpapers, int PosTable)
        {
            if (Wallpapers != null)
            {
                for (int i = 0; i < Wallpapers.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Albums_Tracks.Tables["Albums_Wallpaper"].NewRow();
                        newRow["wallpaper"] = Wallpapers[i];
                        newRow["Num_Albums"] = PosTable;
                        BDD_Albums_Tracks.Tables["Albums_Wallpaper"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
                GestionDate.ResetToNow("LastModifArtists");
            }
        }

        /// <summary>
        /// Returns null when the album has no wallpapers.
        /// </summary>
        private static string[] FindAlbum_Wallpapers(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums_Wallpaper"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            string[] swallpaper = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                swallpaper[i] = (string)sdrMatch[i]["wallpaper"];
            }
            if (swallpaper.Length == 0) swallpaper = null;
            return swallpaper;
        }

        /// <summary>
        /// Removes the album's wallpaper rows and then resets LastModifArtists, even when none
        /// existed.
        /// </summary>
        private static void DeleteAlbum_Wallpapers(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Albums_Wallpaper"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
            GestionDate.ResetToNow("LastModifArtists");
        }

        #endregion

        /// <summary>
        /// The New argument is never assigned here; each track's own flag is discarded.
        /// </summary>
        private static void AddAlbum_Tracks(Info.Track[] Tracks, int PosTable, ref bool New)
        {
            if (Tracks != null)
            {
                for (int i = 0; i < Tracks.Length; i++)
                {
                    bool NewTrack = false;
                    AddAlbum_OneTrack(Tracks[i], PosTable, ref NewTrack);
                }
            }
        }

        /// <summary>
        /// Each element has to carry the num of an existing track row; elements with an unknown num
        /// are ignored by UpdateAlbum_OneTrack.
        /// </summary>
        private static void UpdateAlbum_Tracks(Info.Track[] Tracks)
        {
            if (Tracks != null)
            {
                for (int i = 0; i < Tracks.Length; i++)
                {
                    UpdateAlbum_OneTrack(Tracks[i]);
                }
            }
        }

        /// <summary>
        /// Tracks come back in num order, which is the order they were added, not Track_Position
        /// order. Title, Track_Position and status are cast without a DBNull test, so those columns
        /// are expected to hold values. No tracks gives an empty array.
        /// </summary>
        public static Info.Track[] FindAlbum_Tracks(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            Info.Track[] oinfos = new Info.Track[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                oinfos[i].Title = (string)sdrMatch[i]["Title"];
                if (sdrMatch[i]["mbid"].ToString() != "") oinfos[i].mbid = (string)sdrMatch[i]["mbid"];
                if (sdrMatch[i]["id"].ToString() != "") oinfos[i].id = (string)sdrMatch[i]["id"];
                oinfos[i].Track_Position = (int)sdrMatch[i]["Track_Position"];
                oinfos[i].status = (int)sdrMatch[i]["status"];
                oinfos[i].Num_Albums = (int)sdrMatch[i]["Num_Albums"];
                oinfos[i].num = (int)sdrMatch[i]["num"];
                oinfos[i].tag = FindTrack_Tags(oinfos[i].num);
                oinfos[i].artist = FindTrack_Artists(oinfos[i].num);
                // DoEvents runs once per track so the interface keeps responding on large albums.
                Application.DoEvents();
            }
            return oinfos;
        }

        /// <summary>
        /// Only the track rows are marked as deleted; their tag and artist links stay in their
        /// tables.
        /// </summary>
        public static void DeleteAlbum_Tracks(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks"].Select("Num_Albums = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
        }

        public static int AddAlbum_OneTrack(Info.Track Track, int PosTable, ref bool New)
        {
            int NewTrackNum = 0;
            // The title is looked up as it is stored, with straight apostrophes
            Info.Track OldTrack = FindAlbum_OneTrack("Title ='" + Track.Title.Replace("’", "'").Replace("'", "''") + "' AND Num_Albums = " + PosTable.ToString()); //Cherche si la piste existe déjà dans l'album
            // FindAlbum_OneTrack leaves num 0 when nothing matches, which leads to adding a new
            // row; a stored row without mbid is found too.
            if (OldTrack.num == 0) //Ajoute nouvelle entrée
            {
                //Remplir l'enregistrement
                DataRow newRow = BDD_Albums_Tracks.Tables["Tracks"].NewRow();
                newRow["Num_Albums"] = PosTable;
                // The stored title uses the same rewrite as the lookup: "Don’t Stop" is saved as
                // "Don't Stop" and looked up with Title ='Don''t Stop' AND Num_Albums = 3.
                newRow["Title"] = Track.Title.Replace("’", "'");
                newRow["mbid"] = Track.mbid;
                newRow["id"] = Track.id;
                newRow["Track_Position"] = Track.Track_Position;
                newRow["status"] = Track.status;


                //Ajoute enregistrement
                BDD_Albums_Tracks.Tables["Tracks"].Rows.Add(newRow);
                //Récupère le dernier enregistrement
                NewTrackNum = (int)BDD_Albums_Tracks.Tables["Tracks"].Rows[BDD_Albums_Tracks.Tables["Tracks"].Rows.Count - 1]["num"];

                //Ajoute enregistrements des autres tables
                AddTrack_Tags(Track.tag, NewTrackNum);
                // The tags and artists are attached to the num just read from the last row, which
                // is the track that was just added.
                AddTrack_Artists(Track.artist, NewTrackNum);

                // New is set only when a track is added; when a track with the same title already
                // exists, its num is returned and New is unchanged.
                New = true; //C'est une nouvelle piste
                return NewTrackNum;
            }
            else return OldTrack.num;
        }

        /// <summary>
        /// Finds the track by num, copies all fields from Track, and rebuilds its artist links.
        /// Tracks_Tags rows are removed and not written back in this method.
        /// </summary>
        public static void UpdateAlbum_OneTrack(Info.Track Track)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks"].Select("num = " + Track.num);
            if (sdrMatch.Length > 0)
            {
                // The stored album number and the incoming one are compared as text, for example
                // "3" against 3.ToString(). When they differ, both album timestamps are reset,
                // because the code does not check whether the source or target album is a
                // compilation.
                if (sdrMatch[0]["Num_Albums"].ToString() != Track.Num_Albums.ToString()) //Déplacer
                {
                    GestionDate.ResetToNow("LastModifAlbums");
                    GestionDate.ResetToNow("LastModifCompil");
                }
                // The title is stored exactly as given, without the curly-apostrophe rewrite that
                // AddAlbum_OneTrack applies.
                sdrMatch[0]["Num_Albums"] = Track.Num_Albums;
                sdrMatch[0]["Title"] = Track.Title;
                sdrMatch[0]["mbid"] = Track.mbid;
                sdrMatch[0]["id"] = Track.id;
                sdrMatch[0]["Track_Position"] = Track.Track_Position;
                sdrMatch[0]["status"] = Track.status;

                // The artist links are deleted before they are added again, for the same reason as
                // in UpdateFile: in the reverse order, the delete would remove the new links too.
                DeleteTrack_Artists(Track.num);
                DeleteTrack_Tags(Track.num);
                AddTrack_Artists(Track.artist, Track.num);
            }
        }

        /// <summary>
        /// Rows come ordered by Num_Albums. Without WithFile, the first row is returned. With
        /// WithFile, the loop continues until a track has a file; if none does, the last row's data
        /// is returned. A row with a null mbid leaves mbid null.
        /// </summary>
        public static Info.Track FindAlbum_OneTrack(string Select, bool WithFile = false)
        {
            // Any exception, from a bad filter or from a DBNull cast, is swallowed, and the value
            // as filled so far is returned. When the loop moves on to a later row, the mbid and id
            // left from an earlier row stay in place if the later row's values are null.
            Info.Track oinfo = new Info.Track();
            try
            {
                //Recherche résultat
                DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks"].Select(Select, "Num_Albums ASC");
                if (sdrMatch.Length > 0)
                {
                    for (int i = 0; i < sdrMatch.Length; i++)
                    {
                        oinfo.Title = (string)sdrMatch[i]["Title"];
                        if (sdrMatch[i]["mbid"].ToString() != "") oinfo.mbid = (string)sdrMatch[i]["mbid"];
                        if (sdrMatch[i]["id"].ToString() != "") oinfo.id = (string)sdrMatch[i]["id"];
                        oinfo.Track_Position = (int)sdrMatch[i]["Track_Position"];
                        oinfo.status = (int)sdrMatch[i]["status"];
                        oinfo.Num_Albums = (int)sdrMatch[i]["Num_Albums"];
                        oinfo.num = (int)sdrMatch[i]["num"];
                        oinfo.tag = FindTrack_Tags(oinfo.num);
                        oinfo.artist = FindTrack_Artists(oinfo.num);
                        // Without WithFile, only the first row, the one with the lowest
                        // Num_Albums, is read.
                        if (!WithFile) break;
                        //Si met en écoute ne met que les fichiers tops pour les Compilations
                        if (BaseDeDonneesExploitation.ExistFileForTrack(oinfo)) break;
                    }
                }
            }
            catch
            {

            }
            return oinfo;
        }

        /// <summary>
        /// Returns every matching track, sorted by Num_Albums, or null when there are none. An
        /// exception partway through leaves the array at full length, with the remaining elements
        /// still at their default values.
        /// </summary>
        public static Info.Track[] FindAllAlbums_OneTrack(string Select)
        {
            Info.Track[] oinfos = new Info.Track[0];
            try
            {
                //Recherche résultat
                DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks"].Select(Select, "Num_Albums ASC");
                if (sdrMatch.Length > 0)
                {
                    oinfos = new Info.Track[sdrMatch.Length];
                    for (int i = 0; i < sdrMatch.Length; i++)
                    {
                        oinfos[i].Title = (string)sdrMatch[i]["Title"];
                        if (sdrMatch[i]["mbid"].ToString() != "") oinfos[i].mbid = (string)sdrMatch[i]["mbid"];
                        if (sdrMatch[i]["id"].ToString() != "") oinfos[i].id = (string)sdrMatch[i]["id"];
                        oinfos[i].Track_Position = (int)sdrMatch[i]["Track_Position"];
                        oinfos[i].status = (int)sdrMatch[i]["status"];
                        oinfos[i].Num_Albums = (int)sdrMatch[i]["Num_Albums"];
                        oinfos[i].num = (int)sdrMatch[i]["num"];
                        oinfos[i].tag = FindTrack_Tags(oinfos[i].num);
                        oinfos[i].artist = FindTrack_Artists(oinfos[i].num);
                    }
                }
            }
            catch
            {

            }
            if (oinfos.Length == 0) oinfos = null;
            return oinfos;
        }


        /// <summary>
        /// One tag row for each entry; a null array adds nothing, and there is no timestamp reset.
        /// </summary>
        private static void AddTrack_Tags(string[] tags, int PosTable)
        {
            if (tags != null)
            {
                for (int i = 0; i < tags.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Albums_Tracks.Tables["Tracks_Tags"].NewRow();
                        newRow["tag"] = tags[i];
                        newRow["Num_Tracks"] = PosTable;
                        BDD_Albums_Tracks.Tables["Tracks_Tags"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
            }
        }

        /// <summary>
        /// Tags come back in insertion order; no tags gives an empty array.
        /// </summary>
        private static string[] FindTrack_Tags(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks_Tags"].Select("Num_Tracks = " + PosTable.ToString(), "num ASC");
            string[] stags = new string[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                stags[i] = (string)sdrMatch[i]["tag"];
            }
            return stags;
        }

        /// <summary>
        /// Removes every tag link of the track; a track with no tags does nothing.
        /// </summary>
        private static void DeleteTrack_Tags(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks_Tags"].Select("Num_Tracks = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Link names get the same "/" to "-" and curly-apostrophe rewrite as AddArtist, so "AC/DC"
        /// is linked as "AC-DC". An artist whose Name is null throws in the try and is skipped by
        /// the catch.
        /// </summary>
        private static void AddTrack_Artists(Info.Artist[] Artists, int PosTable)
        {
            if (Artists != null)
            {
                for (int i = 0; i < Artists.Length; i++)
                {
                    try
                    {
                        //Lignes vides sinon
                        DataRow newRow = BDD_Albums_Tracks.Tables["Tracks_Artists"].NewRow();
                        newRow["Name"] = Artists[i].Name.Replace("/", "-").Replace("’", "'");
                        newRow["mbid"] = Artists[i].mbid;
                        newRow["status"] = Artists[i].status;
                        newRow["Num_Tracks"] = PosTable;
                        BDD_Albums_Tracks.Tables["Tracks_Artists"].Rows.Add(newRow);
                    }
                    catch
                    {
                        //Déjà présent
                    }
                }
            }
        }

        /// <summary>
        /// Reads the artist links of one track by its num. mbid and status are cast directly, so
        /// those columns are expected to hold values. Num_Tracks is not filled in this version.
        /// </summary>
        private static Info.Artist[] FindTrack_Artists(int PosTable)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks_Artists"].Select("Num_Tracks = " + PosTable.ToString(), "num ASC");
            Info.Artist[] sinfos = new Info.Artist[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                sinfos[i].num = (int)sdrMatch[i]["num"];
                sinfos[i].Name = (string)sdrMatch[i]["Name"];
                sinfos[i].mbid = (string)sdrMatch[i]["mbid"];
                sinfos[i].status = (int)sdrMatch[i]["status"];
            }
            return sinfos;
        }

        /// <summary>
        /// This version takes a full filter and also fills Num_Tracks; GetAlbumsUnArtist uses that
        /// field to reach each linked track.
        /// </summary>
        public static Info.Artist[] FindTrack_Artists(string Select)
        {
            //Recherche résultat
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks_Artists"].Select(Select, "num ASC");
            Info.Artist[] sinfos = new Info.Artist[sdrMatch.Length];
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                sinfos[i].num = (int)sdrMatch[i]["num"];
                sinfos[i].Num_Tracks = (int)sdrMatch[i]["Num_Tracks"];
                sinfos[i].status = (int)sdrMatch[i]["status"];
                sinfos[i].Name = (string)sdrMatch[i]["Name"];
                sinfos[i].mbid = (string)sdrMatch[i]["mbid"];
            }
            return sinfos;
        }

        /// <summary>
        /// Rewrites the name in every track link that carries this mbid; writing the same mbid back
        /// leaves it unchanged.
        /// </summary>
        public static void updateNomArtistInTracks(Info.Artist TheArtist)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks_Artists"].Select("mbid = '" + TheArtist.mbid + "'", "num ASC");
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                sdrMatch[i]["Name"] = TheArtist.Name;
                sdrMatch[i]["mbid"] = TheArtist.mbid;
            }
        }

        /// <summary>
        /// Every link with the old artist's mbid gets the new artist's name and mbid, so those
        /// tracks then belong to the new identity.
        /// </summary>
        public static void updateNomArtistInTracks(Info.Artist TheArtist, Info.Artist TheNewArtist)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks_Artists"].Select("mbid = '" + TheArtist.mbid + "'", "num ASC");
            for (int i = 0; i < sdrMatch.Length; i++)
            {
                sdrMatch[i]["Name"] = TheNewArtist.Name;
                sdrMatch[i]["mbid"] = TheNewArtist.mbid;
            }
        }

        /// <summary>
        /// Removes every artist link of the track; UpdateAlbum_OneTrack calls it before adding the
        /// new list.
        /// </summary>
        private static void DeleteTrack_Artists(int PosTable)
        {
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks_Artists"].Select("Num_Tracks = " + PosTable.ToString(), "num ASC");
            foreach (DataRow row in sdrMatch)
            {
                row.Delete();
            }
        }

        /// <summary>
        /// Follows artist links to tracks and then to albums. An album is kept only when the track
        /// has a file and the album has files. When mbid is "", the match is on Name, and DataTable
        /// string comparisons are case-insensitive by default. Errors while collecting are
        /// swallowed, and whatever was gathered is kept. The result is sorted by mbid with repeats
        /// removed, or null when nothing is found.
        /// </summary>
        public static Info.Album[] GetAlbumsUnArtist(string NameArtist, string mbid = "")
        {
            Info.Album[] Albums = new Info.Album[0];
            Info.Artist[] TracksArtists;
            // FindAllArtists passes "" when the artist's mbid is DBNull, which sends it to the
            // name branch.
            if (mbid != "") //1 MBID 1 Artist
            {
                TracksArtists = FindTrack_Artists("mbid = '" + mbid + "'");
            }
            else //Plusieurs artistes possibles
            {
                TracksArtists = FindTrack_Artists("Name = '" + NameArtist.Replace("'", "''") + "'");
            }
            try
            {
                // num holds the last album added, so consecutive links to the same album are
                // skipped. Links to tracks in albums 5, 5, 7, 5 add album 5, skip the second 5,
                // add 7, and add 5 again; the sort below removes that last repeat.
                int num = 0;
                if (TracksArtists != null)
                {
                    for (int i = 0; i < TracksArtists.Length; i++)
                    {
                        Info.Track TrackTmp = FindAlbum_OneTrack("num = " + TracksArtists[i].Num_Tracks);
                        // Num_Albums 0 means the lookup found no track, so that link is skipped.
                        if (TrackTmp.Num_Albums != 0 & TrackTmp.Num_Albums != num)
                        {
                            Application.DoEvents();
                            if (BaseDeDonneesExploitation.ExistFileForTrack(TrackTmp))
                            {
                                Info.Album AlbumTmp = FindAlbum("num = " + TrackTmp.Num_Albums);
                                if (BaseDeDonneesExploitation.ExistFileForAlbum(AlbumTmp))
                                {
                                    num = TrackTmp.Num_Albums;
                                    Array.Resize(ref Albums, Albums.Length + 1);
                                    Albums[Albums.Length - 1] = AlbumTmp;
                                    Application.DoEvents();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            if (Albums.Length > 0)
            {
                // Starting from "" drops albums whose mbid is "". Sorting puts null mbids first:
                // for mbids B, A, B, null, the order is null, A, B, B, and the result keeps null,
                // A, B.
                string mbidTmp = "";
                Info.Album[] AlbumsTrie = Albums;
                Albums = new Info.Album[0];
                var Query = from item in AlbumsTrie
                            orderby item.mbid ascending
                            select item;
                foreach (var g in Query)
                {
                    if (g.mbid != mbidTmp)
                    {
                        Array.Resize(ref Albums, Albums.Length + 1);
                        Albums[Albums.Length - 1] = g;
                        mbidTmp = g.mbid;
                    }
                }
            }
            if (Albums.Length == 0) Albums = null;
            return Albums;
        }

        /// <summary>
        /// When SesAlbums is null, the albums are computed with GetAlbumsUnArtist. A track is kept
        /// when one of its artists matches and a file exists for it. A track with two matching
        /// artists is added twice, and the title pass below merges those copies.
        /// </summary>
        public static Info.Track[] GetTracksUnArtist(string NameArtist, string mbid = "", Info.Album[] SesAlbums = null)
        {
            Info.Track[] Tracks = new Info.Track[0];
            if (SesAlbums == null) SesAlbums = GetAlbumsUnArtist(NameArtist, mbid);
            if (SesAlbums != null)
            {
                for (int i = 0; i < SesAlbums.Length; i++)
                {
                    if (SesAlbums[i].Track != null)
                    {
                        Application.DoEvents();
                        for (int j = 0; j < SesAlbums[i].Track.Length; j++)
                        {
                            if (SesAlbums[i].Track[j].artist != null)
                            {
                                for (int k = 0; k < SesAlbums[i].Track[j].artist.Length; k++)
                                {
                                    // With an mbid, only an exact mbid match counts. Without one,
                                    // names are compared after ToUpper, so "Muse" matches "MUSE".
                                    if (mbid != "")
                                    {
                                        if (SesAlbums[i].Track[j].artist[k].mbid == mbid && BaseDeDonneesExploitation.ExistFileForTrack(SesAlbums[i].Track[j]))
                                        {
                                            Array.Resize(ref Tracks, Tracks.Length + 1);
                                            Tracks[Tracks.Length - 1] = SesAlbums[i].Track[j];
                                        }
                                    }
                                    else if (SesAlbums[i].Track[j].artist[k].Name.ToUpper() == NameArtist.ToUpper() && BaseDeDonneesExploitation.ExistFileForTrack(SesAlbums[i].Track[j]))
                                    {
                                        Array.Resize(ref Tracks, Tracks.Length + 1);
                                        Tracks[Tracks.Length - 1] = SesAlbums[i].Track[j];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Removes repeats only when there is more than one track. The tracks are sorted by
            // title and the first of each title is kept. OrderBy is
            // stable, so the copy from the earlier album wins. For example, "Intro" (album 1),
            // "Song", "Intro" (album 2) becomes "Intro" (album 1), "Song". Different tracks that
            // share a title also become one.
            if (Tracks.Length > 1)
            {
                string TitleTmp = "";
                Info.Track[] TracksTrie = Tracks;
                Tracks = new Info.Track[0];
                var Query = from item in TracksTrie
                            orderby item.Title ascending
                            select item;
                foreach (var g in Query)
                {
                    if (g.Title != TitleTmp)
                    {
                        Array.Resize(ref Tracks, Tracks.Length + 1);
                        Tracks[Tracks.Length - 1] = g;
                        TitleTmp = g.Title;
                    }
                }
            }
            if (Tracks.Length == 0) Tracks = null;
            return Tracks;
        }

        /// <summary>
        /// Two steps: FindFile, which loads the data if needed, gives the file's Num_Track, and
        /// that number selects the track. An unknown file number gives Num_Track 0, the filter
        /// becomes "num = 0", which matches no track, and a default track comes back. Num_Albums is
        /// not filled in this method.
        /// </summary>
        public static Info.Track FindTrackByFile(int NumFile)
        {
            Info.Track oinfo = new Info.Track();
            //Recherche résultat
            // The file's row names its track
            DataRow[] sdrMatch = BDD_Albums_Tracks.Tables["Tracks"].Select("num = " + FindFile("num = " + NumFile).Num_Track);
            if (sdrMatch.Length > 0)
            {
                oinfo.Title = (string)sdrMatch[0]["Title"];
                if (sdrMatch[0]["mbid"].ToString() != "") oinfo.mbid = (string)sdrMatch[0]["mbid"];
                if (sdrMatch[0]["id"].ToString() != "") oinfo.id = (string)sdrMatch[0]["id"];
                oinfo.Track_Position = (int)sdrMatch[0]["Track_Position"];
                oinfo.status = (int)sdrMatch[0]["status"];
                oinfo.num = (int)sdrMatch[0]["num"];
                oinfo.tag = FindTrack_Tags(oinfo.num);
                oinfo.artist = FindTrack_Artists(oinfo.num);
            }
            return oinfo;
        }

        #endregion

        //Variables
        private static bool BDDChargee = false;
        /// <summary>
        /// The name given to each DataSet becomes the root element of its XML file.
        /// </summary>
        private static DataSet BDD_Files = new DataSet("Files");
        private static DataSet BDD_Genres = new DataSet("Genres");
        private static DataSet BDD_Artists = new DataSet("Artists");
        private static DataSet BDD_Albums_Tracks = new DataSet("Albums");
        /// <summary>
        /// The paths are built once, when the class is initialised, from Init.FolderDatas. The
        /// methods add ".xml" for the data file and "_Shema.xml" for the schema file.
        /// </summary>
        private static string FichierData_Files = Init.FolderDatas + "\\Files";
        private static string FichierData_Genres = Init.FolderDatas + "\\Genres";
        private static string FichierData_Artists = Init.FolderDatas + "\\Artists";
        private static string FichierData_Albums_Tracks = Init.FolderDatas + "\\Albums_Tracks";
    }


}
