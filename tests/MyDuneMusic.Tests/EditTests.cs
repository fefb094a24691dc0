/*
 * Drives the library editors through the main window and checks that each edit reaches both the
 * database and the tree. A test adds songs with Ajoute, which records their paths in Fichiers, and
 * opens FrmMain with Ouvre. It then calls Edit, which selects a node, arms a timer that fills in
 * and closes the modal editor, and invokes the private Edit menu handler by reflection. After Edit
 * returns, the test reads the result back through BaseDeDonnees and the tree nodes. Dispose
 * removes every recorded file from the database and from disk and then saves the database.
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
    public class EditTests : IDisposable
    {
        /// <summary>
        /// Paths of the files this instance added, for Dispose to remove. xUnit builds a new
        /// instance for each test, so the list only ever holds the running test's files.
        /// </summary>
        readonly List<string> Fichiers = new List<string>();

        [Fact]
        public void AnArtistIsRenamedThenMergedIntoTheArtistOfThatName()
        {
            // A second artist is added so that the later rename to "Ed Other" hits a name that
            // already exists.
            Ajoute("Ed Artist", "Ed Album", "Ed Song", "Pop");
            Ajoute("Ed Other", "Ed Other Album", "Ed Other Song", "Pop");
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                // Tree nodes are named "Kind:mbid", and Find with searchAll true reaches them at
                // any depth. A rename keeps the mbid, which is why the same key still finds the
                // node afterwards.
                Edit(frm, tree.Nodes.Find("Artist:mbid-Ed Artist", true)[0], "textBoxName", d => Bibliotheque.Control<TextBox>(d, "textBoxName").Text = "Ed Renamed");
                Assert.Equal("Ed Renamed", BaseDeDonnees.FindArtist("mbid = 'mbid-Ed Artist'").Name);
                Assert.Equal("Ed Renamed", BaseDeDonnees.FindTrack_Artists("mbid = 'mbid-Ed Artist'").Single().Name);
                Assert.Equal("Ed Renamed", tree.Nodes.Find("Artist:mbid-Ed Artist", true).Single().Text);

                // Renaming to an existing artist's name merges the two. The old mbid leaves the
                // track links, and its node leaves the tree.
                Edit(frm, tree.Nodes.Find("Artist:mbid-Ed Artist", true)[0], "textBoxName", d => Bibliotheque.Control<TextBox>(d, "textBoxName").Text = "Ed Other");
                Assert.Empty(BaseDeDonnees.FindTrack_Artists("mbid = 'mbid-Ed Artist'"));
                // Two links now sit under mbid-Ed Other: its own song and the one moved over from
                // Ed Artist.
                Assert.Equal(new[] { "Ed Other", "Ed Other" }, BaseDeDonnees.FindTrack_Artists("mbid = 'mbid-Ed Other'").Select(a => a.Name));
                Assert.Empty(tree.Nodes.Find("Artist:mbid-Ed Artist", true));
                // After the merge the surviving artist is selected. Its children are both artists'
                // albums and songs, mixed in alphabetical order.
                Assert.Equal("Artist:mbid-Ed Other", tree.SelectedNode.Name);
                Assert.Equal(new[] { "Ed Album", "Ed Other Album", "Ed Other Song", "Ed Song" }, tree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void AnAlbumIsRenamedAndBecomesACompilation()
        {
            Ajoute("Alb Artist", "Alb Album", "Alb Song", "Pop");
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                // One dialog both renames the album and ticks Compilation before Ok is clicked.
                Edit(frm, tree.Nodes.Find("Album:mbid-Alb Album", true)[0], "textBoxName", d =>
                {
                    Bibliotheque.Control<TextBox>(d, "textBoxName").Text = "Alb Renamed";
                    Bibliotheque.Control<RadioButton>(d, "radioButtonCompilation").Checked = true;
                });
                Info.Album album = BaseDeDonnees.FindAlbum("mbid = 'mbid-Alb Album'");
                Assert.Equal("Alb Renamed", album.Title);
                Assert.True(album.Compilation);
                Assert.Empty(tree.Nodes.Find("Album:mbid-Alb Album", true));
                // The album is now found under the Compilations node, keyed Compilation: with the
                // same mbid, and it keeps its one song.
                TreeNode compilation = tree.Nodes.Find("Compilations", true)[0].Nodes["Compilation:mbid-Alb Album"];
                Assert.Equal("Alb Renamed", compilation.Text);
                Assert.Equal("Alb Song", compilation.Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void ATrackIsRenamedAndGivenToAnotherArtist()
        {
            Ajoute("Trk Artist", "Trk Album", "Trk Song", "Pop");
            Ajoute("Trk Other", "Trk Other Album", "Trk Other Song", "Pop");
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                // The song editor is waited on through textBoxSong, because Edit only acts once
                // the named box is filled.
                Edit(frm, tree.Nodes.Find("Track:mbid-Trk Song", true)[0], "textBoxSong", d =>
                {
                    Bibliotheque.Control<TextBox>(d, "textBoxSong").Text = "Trk Renamed";
                    Bibliotheque.Control<Button>(d, "buttonAddArtist").PerformClick();
                    ListBox add = Bibliotheque.Control<ListBox>(d, "listBoxAddArtist");
                    // The other artist is picked by its text. The private double-click handler is
                    // then invoked by reflection with null arguments to add that artist, as a
                    // double-click would.
                    add.SelectedItem = add.Items.Cast<Tools.ComboboxItem>().Single(i => i.Text == "Trk Other");
                    d.GetType().GetMethod("listBoxAddArtist_MouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(d, new object[] { null, null });
                    // Index 0 holds the original Trk Artist, so deleting it leaves only Trk Other.
                    Bibliotheque.Control<ListBox>(d, "listBoxArtist").SelectedIndex = 0;
                    Bibliotheque.Control<Button>(d, "buttonDeleteArtist").PerformClick();
                });
                Info.Track track = BaseDeDonnees.FindAlbum_OneTrack("mbid = 'mbid-Trk Song'");
                Assert.Equal("Trk Renamed", track.Title);
                Assert.Equal(new[] { "Trk Other" }, track.artist.Select(a => a.Name));
                // Trk Artist had no other song, so its node is gone. The song now shows under the
                // new artist and under its album, renamed in both places.
                Assert.Empty(tree.Nodes.Find("Artist:mbid-Trk Artist", true));
                Assert.Equal(new[] { "Artist:mbid-Trk Other", "Album:mbid-Trk Album" }, tree.Nodes.Find("Track:mbid-Trk Song", true).Select(n => n.Parent.Name));
                Assert.All(tree.Nodes.Find("Track:mbid-Trk Song", true), n => Assert.Equal("Trk Renamed", n.Text));
            }
        }

        // A compilation edited from one of its nodes: all its nodes stay compilations
        [Fact]
        public void ACompilationIsRenamed()
        {
            // The trailing true gives a compilation. Ajoute has no such argument, so the file is
            // recorded here by hand.
            Info.Track track = Bibliotheque.AddSong("Comp Artist", "Comp Album", "Comp Song", "Pop", true);
            Fichiers.Add(BaseDeDonnees.FindFile("Num_Track = " + track.num).FullPath);
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                Edit(frm, tree.Nodes.Find("Compilation:mbid-Comp Album", true)[0], "textBoxName", d => Bibliotheque.Control<TextBox>(d, "textBoxName").Text = "Comp Renamed");
                TreeNode[] nodes = tree.Nodes.Find("Compilation:mbid-Comp Album", true);
                // The compilation is drawn in two places in the tree, and both nodes must carry
                // the same new Tag.
                Assert.Equal(2, nodes.Length);
                Assert.All(nodes, n => Assert.Equal("2:Comp Renamed", n.Tag));
            }
        }

        // A song whose file has gone since the tree was drawn: its album is still updated, given a
        // genre and looked up, and its tag dialog still opens
        [Fact]
        public void TheEditorsOfASongWithoutFileStillWork()
        {
            StandIn.Start();
            Info.Track track = Bibliotheque.AddSong("Bare Artist", "Bare Album", "Bare Song", "Pop");
            // Only the file record is removed, leaving a track with no file behind it.
            BaseDeDonnees.DeleteFile(BaseDeDonnees.FindFile("Num_Track = " + track.num).FullPath);
            string message = null;
            using (FrmMain frm = Ouvre())
            using (Timer timer = new Timer { Interval = 100 })
            {
                // The album buttons and the tag button open further windows that would wait on a
                // user. The timer notes the title of any "No results" box or FrmTag and closes it.
                timer.Tick += (s, e) =>
                {
                    // ToArray copies the list first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Text == "No results" || f is FrmTag).ToArray())
                    {
                        message = form.Text;
                        form.Close();
                    }
                };
                timer.Start();
                using (FrmEditAlbum album = new FrmEditAlbum(BaseDeDonnees.FindAlbum("mbid = 'mbid-Bare Album'")))
                {
                    album.Show();
                    Application.DoEvents();
                    Bibliotheque.Control<TextBox>(album, "textBoxNewGenre").Text = "Ambient";
                    Bibliotheque.Control<Button>(album, "buttonAddToThisGenre").PerformClick();
                    Bibliotheque.Control<Button>(album, "buttonFindDescription").PerformClick();
                    // The description lookup ran and ended in the "No results" box, even though
                    // the song has no file.
                    Assert.Equal("No results", message);
                    Bibliotheque.Control<TextBox>(album, "textBoxName").Text = "Bare Renamed";
                    Bibliotheque.Control<Button>(album, "buttonOk").PerformClick();
                    Assert.Equal("Bare Renamed", album.TheAlbum.Title);
                }
                using (FrmEditSong song = new FrmEditSong(BaseDeDonnees.FindAlbum_OneTrack("num = " + track.num)))
                {
                    song.Show();
                    Application.DoEvents();
                    Bibliotheque.Control<Button>(song, "buttonTagFiles").PerformClick();
                    // The tag dialog opened, so message now holds its title rather than "No
                    // results".
                    Assert.NotEqual("No results", message);
                }
            }
        }

        [Fact]
        public void CancelChangesNothing()
        {
            Ajoute("Cancel Artist", "Cancel Album", "Cancel Song", "Pop");
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                foreach (string node in new[] { "Artist:mbid-Cancel Artist", "Album:mbid-Cancel Album", "Track:mbid-Cancel Song" })
                {
                    // Songs keep their name in textBoxSong, while artists and albums use
                    // textBoxName.
                    string box = node.StartsWith("Track:") ? "textBoxSong" : "textBoxName";
                    Edit(frm, tree.Nodes.Find(node, true)[0], box, d => Bibliotheque.Control<TextBox>(d, box).Text = "Changed", "buttonCancel");
                    // Each node name ends in "mbid-" followed by its original text, so the part
                    // after the first '-' is the label that must survive the cancel. For example,
                    // "Album:mbid-Cancel Album" gives "Cancel Album".
                    Assert.Equal(node.Substring(node.IndexOf('-') + 1), tree.Nodes.Find(node, true)[0].Text);
                }
                Assert.Equal("Cancel Artist", BaseDeDonnees.FindArtist("mbid = 'mbid-Cancel Artist'").Name);
                Assert.Equal("Cancel Album", BaseDeDonnees.FindAlbum("mbid = 'mbid-Cancel Album'").Title);
                Assert.Equal("Cancel Song", BaseDeDonnees.FindAlbum_OneTrack("mbid = 'mbid-Cancel Song'").Title);
            }
        }

        // As FrmEditSong opens it: the ticked fields reach the file, the genres trimmed
        [Fact]
        public void TheTagDialogWritesTheTickedFields()
        {
            string file = Path.Combine(Bibliotheque.Dossier, "Tag Song.mp3");
            Fichiers.Add(file);
            // Twenty copies of one 417-byte block are written, giving TagLib an mp3 file to open
            // and tag.
            byte[] frame = new byte[417];
            frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90;
            File.WriteAllBytes(file, Enumerable.Repeat(frame, 20).SelectMany(b => b).ToArray());
            // Marked as a compilation both ways the scan reads
            using (TagLib.File marked = TagLib.File.Create(file))
            {
                marked.Tag.AlbumArtists = new[] { "Various Artists" };
                ((TagLib.Id3v2.Tag)marked.GetTag(TagLib.TagTypes.Id3v2, true)).IsCompilation = true;
                marked.Save();
            }
            // genres is a semicolon list with blanks and an empty last entry. The file must end up
            // with just Rock and Pop.
            InfoMedia.Tag tag = new InfoMedia.Tag { album = "Tag Album", title = "Tag Title", artists = new[] { new Info.Artist { Name = "Tag Artist" } }, genres = "Rock ; Pop ; " };
            using (FrmTag frm = new FrmTag(tag, new[] { file }))
            {
                frm.Show();
                // With the album box unticked, no album is written, so Tag.Album reads back null.
                Bibliotheque.Control<CheckBox>(frm, "checkBoxAlbum").Checked = false;
                Bibliotheque.Control<Button>(frm, "buttonOk").PerformClick();
            }
            using (TagLib.File written = TagLib.File.Create(file))
            {
                Assert.Null(written.Tag.Album);
                Assert.Equal("Tag Title", written.Tag.Title);
                Assert.Equal(new[] { "Tag Artist" }, written.Tag.Performers);
                Assert.Equal(new[] { "Rock", "Pop" }, written.Tag.Genres);
            }
            // Saving the dialog also leaves the file no longer read as a compilation, despite both
            // marks set above.
            Assert.False(InfoMedia.GetInfoFichierTagLib(file).Compilation);
        }

        // Play sends the file to the player whole, whatever its name holds
        [Fact]
        public void PlaySendsTheWholeFileName()
        {
            StandIn.Start();
            // The title holds & and #, and the folder is a UNC share. Both must reach the player
            // unchanged.
            Bibliotheque.AddSong("Play Artist", "Play Album", "Rock & Roll #1", "Pop", false, @"\\NAS\music");
            using (FrmMain frm = Ouvre())
            {
                TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                Edit(frm, tree.Nodes.Find("Track:mbid-Rock & Roll #1", true)[0], "textBoxSong", d =>
                {
                    // The song's first file is selected before Play is clicked. Cancel then closes
                    // the editor without saving.
                    Bibliotheque.Control<ListBox>(d, "listBoxFile").SelectedIndex = 0;
                    Bibliotheque.Control<Button>(d, "button1PlayOnDune").PerformClick();
                }, "buttonCancel");
            }
            string play = File.ReadAllLines(StandIn.DuneLog).Last(l => l.StartsWith("cmd=start_file_playback&"));
            Assert.Equal("smb://NAS/music/Rock & Roll #1.mp3", Uri.UnescapeDataString(play.Substring(play.IndexOf("media_url=") + 10).Replace("&timeout=5", "")));
        }

        /// <summary>
        /// Adds a song and records its file so that Dispose removes it.
        /// </summary>
        void Ajoute(string artist, string album, string title, string genre)
        {
            Info.Track track = Bibliotheque.AddSong(artist, album, title, genre);
            Fichiers.Add(BaseDeDonnees.FindFile("Num_Track = " + track.num).FullPath);
        }

        // The other tests see the library as it was: the songs without a file are not shown
        public void Dispose()
        {
            foreach (string f in Fichiers)
            {
                BaseDeDonnees.DeleteFile(f);
                File.Delete(f);
            }
            // Saving after the loop writes the library out without this test's files.
            BaseDeDonnees.Sauve_DB_Music();
        }

        /// <summary>
        /// DoEvents lets the shown window finish loading before a test reads its tree.
        /// </summary>
        static FrmMain Ouvre()
        {
            FrmMain frm = new FrmMain();
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// Selects the node and runs the Edit menu. A timer answers the modal editor once it is
        /// loaded (name filled, no wait cursor): edit sets its fields, then the button is clicked.
        /// </summary>
        static void Edit(FrmMain frm, TreeNode node, string box, Action<Form> edit, string button = "buttonOk")
        {
            node.TreeView.SelectedNode = node;
            // DoEvents lets the selection handlers run before the menu acts on the selected node.
            Application.DoEvents();
            // Counts how many times an editor was found ready. It is read after the handler
            // returns.
            int shown = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The editor is the visible modal form. The tick waits until the editor is
                // enabled, shows no wait cursor and has the box filled, so that loading cannot
                // overwrite the test's changes.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || dialog.UseWaitCursor || !dialog.Enabled || Bibliotheque.Control<TextBox>(dialog, box).Text == "") return;
                // An editor opened again is closed
                if (++shown > 1) { dialog.Close(); return; }
                edit(dialog);
                Bibliotheque.Control<Button>(dialog, button).PerformClick();
            };
            timer.Start();
            // The editor is modal, so this call returns only after the timer has clicked its
            // button; the ticks run inside that modal loop.
            typeof(FrmMain).GetMethod("editToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { null, EventArgs.Empty });
            // Disposing stops the timer before a later tick could act on some other dialog.
            timer.Dispose();
            // Exactly one editor must have been filled in. A second opening would have been closed
            // and counted.
            Assert.Equal(1, shown);
            // The main window is usable again
            Assert.True(frm.Enabled);
        }
    }
}
