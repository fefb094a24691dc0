/*
 * Builds folders of tagged and untagged tones with ffmpeg and TagLib and points the MusicFolders
 * setting at them as a UNC path. It then runs FrmMain's private Scan handler by reflection. Scan
 * swaps that setting in for the call and restores it through Reglage, which hands back the former
 * value. The library is then read back through BaseDeDonnees, with Fichiers keeping only the files
 * under the folder. One test rescans after retitling a file, and the other cancels from the
 * progress window with a timer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MyDuneMusic.Tests
{
    /// <summary>
    /// The Scan menu on folders of tones the tests make, named as shares, with the web stand-in.
    /// </summary>
    public class ScanTests
    {
        [Fact]
        public void ScanFillsTheLibraryThenReadsOnlyChangedFiles()
        {
            StandIn.Start();
            string dossier = Path.Combine(Bibliotheque.Dossier, "scan");
            // The fourth argument lists the notes in Hz. The arguments after it become the file's
            // tags.
            Son(dossier, "01 Lamplighter.mp3", "220", "The Copper Lanterns", "Harbour Lights", "Lamplighter", "Folk");
            Son(dossier, "02 Salt.mp3", "330", "The Copper Lanterns", "Harbour Lights", "Salt and Rope", "Folk");
            Son(Path.Combine(dossier, "Mira"), "01.mp3", "550", "Mira Solenne", "Blue Hours", "Before Dawn", "Jazz");
            // Tagged with a wrong title: the listening pass of the setting names it
            Son(Path.Combine(dossier, "Mira"), "02.mp3", "523,262,466,311", "Mira Solenne", "Blue Hours", "Demo 2", "Jazz");
            // Untagged: Northwind Brass's "Milestone", and a tone nothing knows
            Son(dossier, "track05.mp3", "277,415,330,494");
            Son(dossier, "04_Lost_Song.mp3", "1000");

            // The listening pass is switched on for this scan only. Its former value is put back
            // as soon as Scan returns.
            string analyse = Reglage("UseAnalyseForUnknownTrackName", "True");
            using (FrmMain frm = Scan(dossier, null))
            {
                Reglage("UseAnalyseForUnknownTrackName", analyse);
                Info.File[] files = Fichiers(dossier);
                // The unknown tone takes its title from its file name, 04_Lost_Song.mp3 giving
                // "Lost Song".
                Assert.Equal(new[] { "Before Dawn", "Demo 2", "Lamplighter", "Lost Song", "Milestone", "Salt and Rope" }, files.Select(f => f.Track).OrderBy(t => t));
                Info.File dawn = files.Single(f => f.Track == "Before Dawn");
                Assert.Equal(Unc(dossier) + "\\Mira\\01.mp3", dawn.FullPath);
                Assert.Equal("smb://" + Unc(dossier).Substring(2).Replace('\\', '/') + "/Mira/01.mp3", dawn.FullPathDune);
                Assert.Equal(new[] { "Jazz" }, dawn.Genres);
                // The file points to its track, and the track found from the file has that same
                // num.
                Assert.Equal(dawn.Num_Track, BaseDeDonnees.FindTrackByFile(dawn.num).num);
                Info.Track[] blueHours = BaseDeDonnees.FindAllAlbums("Title <> ''").Single(a => a.Title == "Blue Hours").Track;
                Assert.Contains(blueHours, t => t.num == dawn.Num_Track && t.Title == "Before Dawn");
                // The file keeps its tag title "Demo 2", but its track in the album is Streetlight
                // Waltz.
                Assert.Contains(blueHours, t => t.num == files.Single(f => f.Track == "Demo 2").Num_Track && t.Title == "Streetlight Waltz");
                Assert.Equal(new[] { "Northwind Brass" }, files.Single(f => f.Track == "Milestone").Performers);
                Assert.Equal(new[] { "Unknown" }, files.Single(f => f.Track == "Lost Song").Performers);
                // All four names must be among the library's artists, which may hold others.
                Assert.Subset(BaseDeDonnees.FindAllArtists().Select(a => a.Name).ToHashSet(), new[] { "The Copper Lanterns", "Mira Solenne", "Northwind Brass", "Unknown" }.ToHashSet());
                Assert.Contains("Folk", BaseDeDonnees.FindAllGenres().Select(g => g.Genre));
                Assert.Contains("Harbour Lights", Bibliotheque.Control<TreeView>(frm, "treeViewInfo").Nodes.Find("Albums", true)[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Second scan: only the retitled file is read again
                Retitre(Path.Combine(dossier, "01 Lamplighter.mp3"), "Lamplighter (live)");
                // The same window is reused, so nbNewFile counts this second scan.
                Scan(dossier, frm);
                Assert.Equal(1, (int)typeof(FrmMain).GetField("nbNewFile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm));
                Info.File[] apres = Fichiers(dossier);
                Assert.Contains(apres, f => f.Track == "Lamplighter (live)");
                // Every other file keeps its num, in the same order, so those files were not
                // stored again.
                Assert.Equal(files.Where(f => f.Track != "Lamplighter").Select(f => f.num), apres.Where(f => f.Track != "Lamplighter (live)").Select(f => f.num));
            }
        }

        [Fact]
        public void CancelStopsTheScan()
        {
            StandIn.Start();
            string dossier = Path.Combine(Bibliotheque.Dossier, "cancel");
            // Three tagged tones of 300, 400 and 500 Hz are made, so the scan has files left when
            // it is cancelled.
            for (int i = 1; i <= 3; i++) Son(dossier, i + ".mp3", (200 + 100 * i).ToString(), "Gamma", "Third", "Song " + i, "Pop");

            // The user clicks Cancel once the first file is being scanned
            Timer timer = new Timer { Interval = 10 };
            timer.Tick += (s, e) =>
            {
                FrmInfoExport window = Application.OpenForms.OfType<FrmInfoExport>().FirstOrDefault();
                // The click waits for the "Scanning :" label, so at least one file is under way.
                if (window != null && window.label1.Text.StartsWith("Scanning :"))
                {
                    ((Button)window.Controls["buttonCancel"]).PerformClick();
                    timer.Stop();
                }
            };
            timer.Start();
            // The handler returns once the scan has stopped, and the window is not needed after
            // that.
            Scan(dossier, null).Dispose();
            timer.Dispose();

            // Only the file being scanned when Cancel was clicked reached the library.
            Assert.Single(Fichiers(dossier));
            Assert.False(Export.DoJob);
            Assert.Empty(Application.OpenForms.OfType<FrmInfoExport>());
        }

        // The folder as a share: /tmp/x/music is \\tmp\x\music under MONO_IOMAP=all
        static string Unc(string dossier)
        {
            // All leading slashes are trimmed before the two backslashes are added, so the result
            // always starts with exactly two.
            return "\\\\" + dossier.TrimStart('/').Replace('/', '\\');
        }

        // Runs the Scan menu on a shown main window, with the folder as the only music folder
        static FrmMain Scan(string dossier, FrmMain frm)
        {
            // The old value is put back right after the handler returns, so later tests keep their
            // own MusicFolders.
            string ancien = Reglage("MusicFolders", Unc(dossier));
            // A null frm opens a new main window. Passing one in rescans in that same window.
            if (frm == null)
            {
                frm = new FrmMain();
                frm.Show();
            }
            typeof(FrmMain).GetMethod("scanToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { null, EventArgs.Empty });
            Reglage("MusicFolders", ancien);
            return frm;
        }

        // Sets a setting, giving back its former value
        static string Reglage(string nom, string valeur)
        {
            Configs.LeNode node = Configs.ReadNode(nom);
            string ancien = node.Value;
            node.Value = valeur;
            // UpDateNode writes the changed node back. Without this call the new value would not
            // be stored.
            Configs.UpDateNode(node);
            return ancien;
        }

        static Info.File[] Fichiers(string dossier)
        {
            // FindFiles may return null, which is treated as no files. The trailing backslash
            // stops a sibling folder such as "scan2" from matching "scan".
            return (BaseDeDonnees.FindFiles("FullPath <> ''") ?? new Info.File[0]).Where(f => f.FullPath.StartsWith(Unc(dossier) + "\\")).ToArray();
        }

        // A tone of the stand-in's kind (notes in Hz, half a second each), tagged when an artist is given
        internal static void Son(string dossier, string nom, string notes, string artist = null, string album = null, string title = null, string genre = null)
        {
            Directory.CreateDirectory(dossier);
            string chemin = Path.Combine(dossier, nom);
            // ffmpeg is run with the arguments ToneArguments builds, and it must finish before
            // TagLib opens the file.
            using (Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", WebServices.Fingerprint.ToneArguments(notes, 30, chemin)) { UseShellExecute = false }))
            {
                ffmpeg.WaitForExit();
            }
            // Without an artist the file stays untagged, which is how the scan's untagged cases
            // are made.
            if (artist == null) return;
            using (TagLib.File tags = TagLib.File.Create(chemin))
            {
                tags.Tag.Performers = new[] { artist };
                tags.Tag.Album = album;
                tags.Tag.Title = title;
                tags.Tag.Genres = new[] { genre };
                tags.Save();
            }
        }

        static void Retitre(string chemin, string title)
        {
            using (TagLib.File tags = TagLib.File.Create(chemin))
            {
                tags.Tag.Title = title;
                tags.Save();
            }
            // The write time is moved a minute ahead so the next scan sees this file as changed.
            File.SetLastWriteTime(chemin, DateTime.Now.AddMinutes(1));
        }
    }
}
