using System;
using System.IO;

namespace MyDuneMusic
{
    /// <summary>
    /// Folders and flags of the program. Every folder lies under Root and is created at start.
    /// Paths have no trailing separator, because callers append "\\name".
    /// </summary>
    static class Init
    {
        public static readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MyDuneMusic");
        // The user's settings (Configs)
        public static readonly string FileConfig = Path.Combine(Root, "Config.xml");
        public static readonly string FolderDatas = Path.Combine(Root, "Datas");
        public static readonly string FolderTemplates = Path.Combine(Root, "Templates");
        public static readonly string FolderCache = Path.Combine(Root, "Cache");
        public static readonly string FolderCacheArtist = Path.Combine(FolderCache, "Artist");
        public static readonly string FolderCacheAlbum = Path.Combine(FolderCache, "Album");
        // No folder name starts with another one: FrmEditAlbum takes every path starting with
        // FolderCacheWallPapper for a downloaded backdrop.
        public static readonly string FolderCacheWallPapper = Path.Combine(FolderCache, "WallPapper");
        public static readonly string FolderCacheWallPapperArtists = Path.Combine(FolderCache, "InfoArtists");
        public static readonly string FolderCacheWallPapperAlbums = Path.Combine(FolderCache, "InfoAlbums");
        public static readonly string FolderCacheWallPapperAlbumsPerso = Path.Combine(FolderCache, "PersoAlbums");
        public static readonly string FolderCacheExport = Path.Combine(FolderCache, "Export");

        public const bool Beta = false;
        // false while an export or a scan runs
        public static bool InfoDuringEdit;

        // Name and IP of the Dune player, "" when not set
        public static string DuneName
        {
            get { return Configs.ReadNode("DuneName").Value ?? ""; }
        }
        public static string DuneIp
        {
            get { return Configs.ReadNode("DuneIp").Value ?? ""; }
        }

        static Init()
        {
            foreach (string Dossier in new string[] { FolderDatas, FolderTemplates, FolderCache, FolderCacheArtist, FolderCacheAlbum, FolderCacheWallPapper, FolderCacheWallPapperArtists, FolderCacheWallPapperAlbums, FolderCacheWallPapperAlbumsPerso, FolderCacheExport })
            {
                Directory.CreateDirectory(Dossier);
            }

            // First start: the shipped default settings
            string Base = AppDomain.CurrentDomain.BaseDirectory;
            if (!File.Exists(FileConfig) && File.Exists(Path.Combine(Base, "Config.xml")))
            {
                File.Copy(Path.Combine(Base, "Config.xml"), FileConfig);
            }

            // Shipped templates not installed yet
            if (Directory.Exists(Path.Combine(Base, "Templates")))
            {
                foreach (string Modele in Directory.GetDirectories(Path.Combine(Base, "Templates")))
                {
                    string Cible = Path.Combine(FolderTemplates, Path.GetFileName(Modele));
                    if (!Directory.Exists(Cible)) CopieDossier(Modele, Cible);
                }
            }
        }

        private static void CopieDossier(string Source, string Cible)
        {
            Directory.CreateDirectory(Cible);
            foreach (string Fichier in Directory.GetFiles(Source))
            {
                File.Copy(Fichier, Path.Combine(Cible, Path.GetFileName(Fichier)));
            }
            foreach (string Dossier in Directory.GetDirectories(Source))
            {
                CopieDossier(Dossier, Path.Combine(Cible, Path.GetFileName(Dossier)));
            }
        }
    }
}
