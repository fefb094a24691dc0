/*
 * Drives FrmMain through its tree view and genre buttons on songs added to the library, then
 * checks the database, the files' tags and the tree. Each test adds its song with Ajoute, which
 * records the file's path in Fichiers. It opens the form with Ouvre, selects nodes with Choisit
 * and fires private click handlers with Clique. Dispose then removes those files from the database
 * and saves it. The first test also calls StandIn.Start before adding, because selecting artist
 * and album nodes fetches and caches their pictures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MyDuneMusic.Tests
{
    /// <summary>
    /// xUnit creates one instance per test and disposes it afterwards, so Fichiers only ever holds
    /// the current test's files.
    /// </summary>
    public class BrowseTests : IDisposable
    {
        readonly List<string> Fichiers = new List<string>();

        [Fact]
        public void SelectingANodeShowsItsPanelOrPreview()
        {
            StandIn.Start();
            Ajoute("Northwind Brass", "Open Roads", "Milestone", "Brass Band");
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                // Info pages: the picture found on Discogs is kept, downloaded and cached with the page
                Choisit(tree, tree.Nodes.Find("Artist:mbid-Northwind Brass", true)[0]);
                Assert.True(Bibliotheque.Control<GroupBox>(frm, "groupBoxPreview").Visible);
                Assert.NotNull(BaseDeDonnees.FindArtist("mbid = 'mbid-Northwind Brass'").image);
                Assert.True(File.Exists(Path.Combine(Init.FolderCacheArtist, "mbid-Northwind Brass.jpg")));
                Assert.True(File.Exists(Path.Combine(Init.FolderCacheWallPapperArtists, "mbid-Northwind Brass.jpg")));
                Choisit(tree, tree.Nodes.Find("Album:mbid-Open Roads", true)[0]);
                Assert.NotNull(BaseDeDonnees.FindAlbum("mbid = 'mbid-Open Roads'").image);
                Assert.True(File.Exists(Path.Combine(Init.FolderCacheAlbum, "mbid-Open Roads.jpg")));
                Assert.True(File.Exists(Path.Combine(Init.FolderCacheWallPapperAlbums, "mbid-Open Roads.jpg")));

                Choisit(tree, tree.Nodes.Find("Track:mbid-Milestone", true)[0]);
                Assert.True(Bibliotheque.Control<GroupBox>(frm, "groupBoxInfoTrack").Visible);
                Assert.Equal("Album : Open Roads", Bibliotheque.Control<Label>(frm, "labelInfoAlbum").Text);
                Assert.Equal("Artist: Northwind Brass", Bibliotheque.Control<Label>(frm, "labelInfoArtists").Text);
                // The file list must equal Fichiers in order, which here is the single file Ajoute
                // added.
                Assert.Equal(Fichiers, Bibliotheque.Control<ListBox>(frm, "listBoxFile").Items.Cast<string>());

                Choisit(tree, Genre(tree, "Brass Band"));
                ListBox tracks = Bibliotheque.Control<ListBox>(frm, "listBoxTracks");
                Assert.True(Bibliotheque.Control<GroupBox>(frm, "groupBoxInfoGenre").Visible);
                // With one song, the genre's list holds exactly one item, whose text joins the
                // title and artists with three spaces.
                Assert.Equal("Title: Milestone   Artists: Northwind Brass", tracks.Items.Cast<Tools.ComboboxItem>().Single().Text);
                tracks.SelectedIndex = 0;
                Clique(frm, "buttonViewTrack_Click");
                // The view button moves the tree's selection to the chosen track's node, whose
                // name is "Track:" followed by its mbid.
                Assert.Equal("Track:mbid-Milestone", tree.SelectedNode.Name);
            }
        }

        // Each job changes the file's genres in the database and its tag, and the Genres branch
        [Theory]
        [InlineData("buttonAddNewGenreToFile_Click", "Blues", "Soul", "Blues Soul")]
        [InlineData("buttonMoveFilesToGenre_Click", "Funk", "Disco", "Disco")]
        [InlineData("buttonDeleteGenre_Click", "Metal", "", "")]
        public void AGenreJobChangesTheFilesTheirTagsAndTheTree(string job, string genre, string newGenre, string expected)
        {
            Info.Track track = Ajoute("Artist " + genre, "Album " + genre, "Song " + genre, genre);
            // Splitting on spaces with empty entries removed gives ["Blues", "Soul"] for the add
            // case and an empty array for the delete case, where expected is "".
            string[] genres = expected.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                Choisit(tree, Genre(tree, genre));
                Bibliotheque.Control<TextBox>(frm, "textBoxNewGenre").Text = newGenre;
                Clique(frm, job);
                Assert.Equal(genres, BaseDeDonnees.FindFile("Num_Track = " + track.num).Genres);
                Assert.Equal(genres, TagLib.File.Create(Fichiers[0]).Tag.Genres);
                string[] branche = tree.Nodes.Find("Genres", true)[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                // Of the old and new genre, exactly those expected must remain as Genres nodes.
                // Adding Soul to Blues keeps both, moving Funk to Disco keeps only Disco, and
                // deleting Metal keeps neither.
                Assert.Equal(genres, new[] { genre, newGenre }.Where(g => branche.Contains(g)));
            }
        }

        // A genre emptied since the tree was drawn: its node lists no file, so nothing changes
        [Fact]
        public void AGenreJobOnAnEmptyGenreChangesNothing()
        {
            Ajoute("Artist Ska", "Album Ska", "Song Ska", "Ska");
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                Choisit(tree, Genre(tree, "Ska"));
                // Empties the genre directly in the database after the tree was drawn, so the Ska
                // node remains while no file belongs to it any more.
                BaseDeDonneesExploitation.GenresDeleteGenreToFile(BaseDeDonnees.FindFilesOfGenre("Ska"), "Ska");
                Bibliotheque.Control<TextBox>(frm, "textBoxNewGenre").Text = "Reggae";
                Clique(frm, "buttonMoveFilesToGenre_Click");
                Assert.Null(BaseDeDonnees.FindFilesOfGenre("Reggae"));
                // Ajoute writes frames with no tag, so empty genres show the move never wrote the
                // file.
                Assert.Empty(TagLib.File.Create(Fichiers[0]).Tag.Genres);
                Assert.Null(tree.Nodes.Find("Genres", true)[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "Reggae"));
            }
        }

        // The song, with an audio file TagLib can write (a few silent MPEG frames)
        Info.Track Ajoute(string artist, string album, string title, string genre)
        {
            Info.Track track = Bibliotheque.AddSong(artist, album, title, genre);
            // Builds one 417-byte frame with only its first three header bytes set; twenty copies
            // make an 8340-byte file.
            byte[] frame = new byte[417];
            frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90;
            Fichiers.Add(BaseDeDonnees.FindFile("Num_Track = " + track.num).FullPath);
            // Fichiers[0] is the path just added, because each test adds one song.
            File.WriteAllBytes(Fichiers[0], Enumerable.Repeat(frame, 20).SelectMany(b => b).ToArray());
            return track;
        }

        // The other tests see the library as it was
        public void Dispose()
        {
            // Removes the added songs from the database and saves it, so later tests and runs
            // start from the library as it was.
            foreach (string f in Fichiers) BaseDeDonnees.DeleteFile(f);
            BaseDeDonnees.Sauve_DB_Music();
        }

        static FrmMain Ouvre()
        {
            FrmMain frm = new FrmMain();
            frm.Show();
            // Lets the form handle pending window messages after showing, so its load work has run
            // before the test reads its controls.
            Application.DoEvents();
            return frm;
        }

        static void Choisit(TreeView tree, TreeNode node)
        {
            tree.SelectedNode = node;
            // Handles the messages queued by the new selection, so the panel for that node is
            // filled before the test reads it.
            Application.DoEvents();
        }

        static TreeNode Genre(TreeView tree, string genre)
        {
            return tree.Nodes.Find("Genres", true)[0].Nodes.Cast<TreeNode>().Single(n => n.Text == genre);
        }

        static void Clique(FrmMain frm, string handler)
        {
            // Calls the private handler by name with a null sender, so the handlers under test
            // must not use their sender; a wrong name makes GetMethod return null and the call
            // throw.
            typeof(FrmMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { null, EventArgs.Empty });
        }
    }
}
