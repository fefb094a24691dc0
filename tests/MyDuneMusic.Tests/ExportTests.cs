using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MyDuneMusic.Tests
{
    public class ExportTests
    {
        // The player's share \\<DuneName>\ is /<DuneName>/ under MONO_IOMAP=all: a DuneName
        // naming a path of the tests' data folder keeps it there.
        static readonly string Dune = Bibliotheque.Dossier.TrimStart('/').Replace('/', '\\') + @"\DUNE";
        static readonly string Share = @"\\" + Dune + @"\share";
        static readonly string Menus = Bibliotheque.Dossier + "/DUNE/share/MyDuneMusic";

        [Fact]
        public void ExportWritesTheMenusOntoTheShareOnceAndCancelStopsIt()
        {
            Configs.LeNode name = Configs.ReadNode("DuneName"), folder = Configs.ReadNode("ExportFolder"), job = Configs.ReadNode("Job"), music = Configs.ReadNode("MusicFolders");
            Directory.CreateDirectory(Share + @"\Music");
            // An R&B song: its genre is listed as RnB, which finds no file
            Info.Track[] tracks = { Bibliotheque.AddSong("Gamma", "Third Day", "Sunrise", "Rock", false, Share + @"\Music"), Bibliotheque.AddSong("Gamma", "Third Day", "Morning", "Rock", false, Share + @"\Music"), Bibliotheque.AddSong("Delta", "Fourth Way", "Dusk", "Jazz", false, Share + @"\Music"), Bibliotheque.AddSong("Epsilon", "Fifth Tone", "Slow", "R&B", false, Share + @"\Music") };
            foreach (Info.Track track in tracks) File.WriteAllText(Share + @"\Music\" + track.Title + ".mp3", "ID3");
            Configs.UpDateNode(new Configs.LeNode { Name = "DuneName", Value = Dune });
            Configs.UpDateNode(new Configs.LeNode { Name = "ExportFolder", Value = Share + @"\MyDuneMusic" });
            try
            {
                Assert.Null(Export(false));
                foreach (string menu in new[] { "", "/Artists.dir", "/Albums.dir", "/Compilations.dir", "/Genres.dir" })
                {
                    Assert.True(File.Exists(Menus + menu + "/dune_folder.txt"), menu);
                    Assert.True(File.Exists(Menus + menu + (menu == "" ? "/background_main.jpg" : "/background.jpg")), menu);
                }
                // Artist Gamma, album Third Day, genres Rock and Jazz
                Assert.Equal(4, Directory.GetFiles(Menus, "All.pls", SearchOption.AllDirectories).Length);
                Assert.Contains("=storage_name://share/Music/Sunrise.mp3", File.ReadAllText(Menus + "/AllArtists.dir/mbid-Gamma/PlayList.dir/All.pls"));
                Assert.Equal(new[] { "Jazz (1)", "Rock (2)" }, File.ReadAllLines(Menus + "/Genres.dir/dune_folder.txt").Where(l => l.Contains(".caption=")).Select(l => l.Substring(l.IndexOf('=') + 1)));

                // Nothing changed: nothing is copied, and the export says so
                DateTime[] dates = Directory.GetFiles(Menus, "*", SearchOption.AllDirectories).Select(File.GetLastWriteTime).ToArray();
                Assert.Equal("Congratulations", Export(false));
                Assert.Equal(dates, Directory.GetFiles(Menus, "*", SearchOption.AllDirectories).Select(File.GetLastWriteTime).ToArray());

                // An artist edited (the dates have whole seconds), then Cancel: nothing is copied
                // and LastExport stays, so the next export sends it
                System.Threading.Thread.Sleep(1000);
                GestionDate.ResetToNow("LastModifArtists");
                DateTime lastExport = GestionDate.LastUpdate("LastExport");
                MyDuneMusic.Export.DoJob = true;
                Assert.Null(Export(true));
                Assert.Equal(lastExport, GestionDate.LastUpdate("LastExport"));
                Assert.False(MyDuneMusic.Export.DoJob);
                Assert.Equal(dates, Directory.GetFiles(Menus, "*", SearchOption.AllDirectories).Select(File.GetLastWriteTime).ToArray());

                // Scan and Export (a new file of an existing genre) sends it and the genre's menus,
                // switches the player off and gives the menu items back
                StandIn.Start();
                ScanTests.Son(Share.Substring(1).Replace('\\', '/') + "/New", "Noon.mp3", "440", "Gamma", "Third Day", "Noon", "Rock");
                Configs.UpDateNode(new Configs.LeNode { Name = "MusicFolders", Value = Share + @"\New" });
                Configs.UpDateNode(new Configs.LeNode { Name = "Job", AttrValue = new[] { "False", "True" } });
                Assert.Null(Export(false, "scanExportToolStripMenuScanAndExport_Click", frm => Assert.All(new[] { "scanToolStripMenuItem", "exportToolStripMenuItem", "scanExportToolStripMenuScanAndExport" }, item => Assert.True(Bibliotheque.Control<ToolStripMenuItem>(frm, item).Enabled, item))));
                Assert.True(GestionDate.LastUpdate("LastExport") > lastExport);
                Assert.Contains("=storage_name://share/New/Noon.mp3", File.ReadAllText(Menus + "/Genres.dir/Rock.dir/Playlist.dir/All.pls"));
                Assert.Contains("cmd=ir_code&ir_code=BC43BF00&timeout=5", File.ReadAllLines(StandIn.DuneLog));
            }
            finally
            {
                Configs.UpDateNode(name);
                Configs.UpDateNode(folder);
                Configs.UpDateNode(job);
                Configs.UpDateNode(music);
                foreach (Info.Track track in tracks)
                {
                    BaseDeDonnees.DeleteFile(Share + @"\Music\" + track.Title + ".mp3");
                    BaseDeDonnees.DeleteAlbum(track.album);
                    BaseDeDonnees.DeleteArtist(track.artist[0]);
                }
                BaseDeDonnees.Sauve_DB_Music();
                Directory.Delete(Bibliotheque.Dossier + "/DUNE", true);
            }
        }

        // Runs the export menu item (or another), then checks the window. Meanwhile a timer clicks Cancel on the
        // progress window (when cancel) and closes any message box, whose title it returns, but not the
        // tree's loading window.
        static string Export(bool cancel, string handler = "exportToolStripMenuItem_Click", Action<FrmMain> check = null)
        {
            string message = null;
            using (FrmMain frm = new FrmMain())
            using (Timer timer = new Timer { Interval = 50 })
            {
                frm.Show();
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != frm && !(f is FrmInfo)).ToArray())
                    {
                        if (!(form is FrmInfoExport)) { message = form.Text; form.Close(); }
                        else if (cancel) Bibliotheque.Control<Button>(form, "buttonCancel").PerformClick();
                    }
                };
                timer.Start();
                typeof(FrmMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { null, EventArgs.Empty });
                check?.Invoke(frm);
            }
            return message;
        }
    }
}
