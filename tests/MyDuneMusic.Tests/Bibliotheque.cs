using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MyDuneMusic;
using Xunit;
using Xunit.Sdk;

// The program keeps its database and settings in static classes: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: MyDuneMusic.Tests.BibliothequeVide]

namespace MyDuneMusic.Tests
{
    // Each test starts on an empty library (the test classes run in any order)
    class BibliothequeVideAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            Bibliotheque.Vide();
        }
    }

    /// <summary>
    /// The tests' data folder and the library they build through BaseDeDonnees' own calls.
    /// </summary>
    static class Bibliotheque
    {
        public static readonly string Dossier = Path.Combine(Path.GetTempPath(), "MyDuneMusicTests-" + Guid.NewGuid().ToString("N"));

        // Init reads the application-data folder once, when it is first used.
        static Bibliotheque()
        {
            Directory.CreateDirectory(Dossier);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Dossier);
        }

        /// <summary>
        /// Adds an artist, its album, one track and its file (in folder, by default the data folder),
        /// as the scan does, which stores paths with backslashes.
        /// </summary>
        public static Info.Track AddSong(string artistName, string albumTitle, string title, string genre, bool compilation = false, string folder = null)
        {
            bool isNew = false;
            Info.Artist artist = new Info.Artist { Name = artistName, mbid = "mbid-" + artistName };
            artist.num = BaseDeDonnees.AddArtist(artist, ref isNew);
            Info.Album album = new Info.Album { Title = albumTitle, mbid = "mbid-" + albumTitle, Compilation = compilation, artist = artist, Track = new Info.Track[0] };
            album.num = BaseDeDonnees.AddAlbum(album, ref isNew);
            Info.Track track = new Info.Track { Title = title, mbid = "mbid-" + title, Track_Position = 1, artist = new[] { artist }, album = album };
            track.num = BaseDeDonnees.AddAlbum_OneTrack(track, album.num, ref isNew);
            Info.File file = new Info.File
            {
                FullPath = Path.Combine(folder ?? Dossier, title + ".mp3").Replace('/', '\\'), Format = "MPEG Audio", Duration = 180, Album = albumTitle, Track = title,
                Track_Position = 1, DateModif = DateTime.Now, Num_Track = track.num, Performers = new[] { artistName }, Genres = new[] { genre }
            };
            BaseDeDonnees.AddFile(file, ref isNew);
            BaseDeDonnees.Sauve_DB_Music();
            return track;
        }

        /// <summary>
        /// Empties the library, so that each test starts from its own songs whatever ran before.
        /// </summary>
        public static void Vide()
        {
            foreach (Info.File file in BaseDeDonnees.FindFiles("num > 0") ?? new Info.File[0]) BaseDeDonnees.DeleteFile(file.FullPath);
            foreach (Info.Album album in BaseDeDonnees.FindAllAlbums("num > 0") ?? new Info.Album[0]) BaseDeDonnees.DeleteAlbum(album);
            foreach (Info.Artist artist in BaseDeDonnees.FindAllArtists("num > 0") ?? new Info.Artist[0]) BaseDeDonnees.DeleteArtist(artist);
            BaseDeDonnees.Sauve_DB_Music();
        }

        public static T Control<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
