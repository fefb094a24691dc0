/*
 * Each test starts StandIn and then calls Find, LastFm, Download and htbackdrops directly. It
 * checks the fields they fill and the files they place in the cache folders named by Init. Cached
 * paths are checked with Fichiers.Exists2 and turned into disk paths with Fichiers.CheminLocal.
 * The tests delete the files they leave behind.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace MyDuneMusic.Tests
{
    /// <summary>
    /// Artist and album information through Find, LastFm, Discogs and htbackdrops, answered by the
    /// web stand-in from its catalogue (stubs/WebServices/Catalogue.xml).
    /// </summary>
    public class InformationsTests
    {
        [Fact]
        public void ArtistOfTheCatalogueComesBackWithItsInformation()
        {
            StandIn.Start();
            bool isNew = false;
            // ArtistByName reports through the ref whether the artist is new, and here it comes
            // back true.
            Info.Artist artist = Find.ArtistByName("The Copper Lanterns", ref isNew);

            Assert.True(isNew);
            Assert.Equal("04a1adaf-c49c-403a-a079-a69f29b869c8", artist.mbid);
            Assert.StartsWith("The Copper Lanterns are a four-piece band", artist.bio);
            Assert.Equal(new[] { "indie rock", "folk rock" }, artist.tag);
            // Last.fm's sizes, largest first
            Assert.Equal("http://images.example/300x300/copper-lanterns.jpg", artist.image[0]);
            // Wallpapers are kept as "htbackdrops:" references. LoadWallPaper later turns them
            // into cached files.
            Assert.Equal(new[] { "htbackdrops:5101.jpg", "htbackdrops:5102.jpg" }, artist.wallpaper);
            string picture = Download.DownloadImage(artist, artist.Name);
            // The picture is stored in the artist cache under the artist's mbid with a .jpg
            // extension.
            Assert.Equal(Init.FolderCacheArtist + "\\" + artist.mbid + ".jpg", picture);
            Assert.True(Fichiers.Exists2(picture));
        }

        [Fact]
        public void AlbumOfTheCatalogueComesBackWithItsTracksAndCover()
        {
            StandIn.Start();
            bool isNew = false;
            // No picture is passed here. The Lost Tapes test passes one as the last argument.
            Info.Album album = Find.Album("Mira Solenne", "Blue Hours", ref isNew, false, null);

            Assert.Equal("b515b1ff-4202-481a-a89a-9174b93b36c4", album.mbid);
            Assert.Equal("12 Mar 2012, 00:00", album.releasedate);
            Assert.Equal(new[] { "Before Dawn", "Streetlight Waltz" }, album.Track.Select(t => t.Title));
            Assert.Equal(new[] { 1, 2 }, album.Track.Select(t => t.Track_Position));
            Assert.Equal("Mira Solenne", album.Track[0].artist[0].Name);
            string cover = Download.DownloadImage(album, album.Title);
            Assert.Equal(Init.FolderCacheAlbum + "\\" + album.mbid + ".jpg", cover);
            Assert.True(Fichiers.Exists2(cover));
        }

        [Fact]
        public void UnknownArtistKeepsItsNameWithALocalId()
        {
            StandIn.Start();
            bool isNew = false;
            Info.Artist artist = Find.ArtistByName("Nobody Known", ref isNew);

            Assert.Equal("Nobody Known", artist.Name);
            // An artist that nothing knows still gets an id, built from the "MyDuneMusic-" prefix.
            Assert.StartsWith("MyDuneMusic-", artist.mbid);
            Assert.Null(artist.bio);
            Assert.Null(artist.image);
            Assert.Null(artist.wallpaper);
            // No name at all: nothing is found or stored
            Assert.Null(Find.ArtistByName(null, ref isNew).mbid);
        }

        // Names holding &, + reach Last.fm whole
        [Fact]
        public void NamesAreSentWhole()
        {
            StandIn.Start();
            // Both names contain & or +. The expected mbids come back only if the names arrive
            // whole.
            Assert.Equal("7b2e9c41-5d3a-4f68-b0e2-91c4a8d6f305", LastFm.getInfoArtist("Hart & Vine").mbid);
            Assert.Equal("e81d4b27-9c6f-4a03-8e5b-3f7a2c9d1b64", LastFm.getInfoAlbum("Hart & Vine", "Rope + Anchor").mbid);
        }

        // An album only MusicBrainz knows gets its own cover: Discogs's for its title, or the file's picture
        [Fact]
        public void AlbumLastFmDoesNotKnowGetsItsOwnCover()
        {
            StandIn.Start();
            bool isNew = false;
            Info.Album album = Find.Album("Mira Solenne", "Lost Tapes", ref isNew, false, null);
            Assert.Equal("5f0c3a9e-8d1b-4c2e-9a47-2b6e1d0f7c35", album.mbid);
            Assert.Equal(new[] { "http://images.example/600x600/lost-tapes.jpg" }, album.image);

            // The library is emptied before the second lookup, which passes a bitmap. The cover
            // then becomes a file in the album cache in place of the web address.
            Bibliotheque.Vide();
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(8, 8))
            {
                album = Find.Album("Mira Solenne", "Lost Tapes", ref isNew, false, picture);
            }
            Assert.Equal(new[] { Init.FolderCacheAlbum + "\\" + album.mbid + ".jpg" }, album.image);
            Assert.True(Fichiers.Exists2(album.image[0]));
            File.Delete(Fichiers.CheminLocal(album.image[0]));
        }

        [Fact]
        public void WallpaperIsDownloadedOnceIntoTheCache()
        {
            StandIn.Start();
            string path = htbackdrops.LoadWallPaper("htbackdrops:5201.jpg", "Mira Solenne");
            // The cached name is the part after "htbackdrops:", passed through ValideFileName.
            Assert.Equal(Init.FolderCacheWallPapper + "\\" + Tools.ValideFileName("5201.jpg"), path);
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(Fichiers.CheminLocal(path)))
            {
                Assert.Equal(new System.Drawing.Size(1920, 1080), image.Size);
            }

            // Cached: not downloaded again
            File.WriteAllText(path, "cached");
            // The cached copy was overwritten with text. It comes back unchanged, so nothing was
            // downloaded again.
            Assert.Equal(path, htbackdrops.LoadWallPaper("htbackdrops:5201.jpg", "Mira Solenne"));
            Assert.Equal("cached", File.ReadAllText(path));

            // A local path is passed through when the file exists
            Assert.Equal(path, htbackdrops.LoadWallPaper(path, "Mira Solenne"));
            Assert.Null(htbackdrops.LoadWallPaper(path + ".missing", "Mira Solenne"));

            // A backdrop the service does not have: null, and nothing left in the cache
            Assert.Null(htbackdrops.LoadWallPaper("htbackdrops:9999.jpg", "Mira Solenne"));
            // The failed download leaves no file under the requested name.
            Assert.False(File.Exists(Init.FolderCacheWallPapper + "\\9999.jpg"));
            File.Delete(path);
        }
    }
}
