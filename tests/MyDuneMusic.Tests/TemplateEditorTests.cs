/*
 * Exercises the template editor beside the preview. Editeur adds a song, opens the main window,
 * selects a tree node and runs one test's edits. Beforehand it keeps the text of template.xml, and
 * afterwards it writes that text back and rereads the templates, so edits never carry into other
 * tests. Attribut reads the saved file through XPath, which shows each edit reached disk at once.
 * Preview returns the preview box, whose background image must be a new instance after every edit.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MyDuneMusic.Tests
{
    /// <summary>
    /// The template editor beside the preview, with the default settings (TemplateAutoSave on).
    /// </summary>
    public class TemplateEditorTests
    {
        [Fact]
        public void GridValueIsSavedAndRedrawn()
        {
            Editeur("Artists Menu", frm =>
            {
                NumericUpDown cols = Bibliotheque.Control<NumericUpDown>(frm, "numericUpDownAreaCols");
                Image avant = Preview(frm).BackgroundImage;
                // Seven is the starting column count; one UpButton step makes it the "8" expected
                // in the file.
                Assert.Equal(7, cols.Value);
                cols.UpButton();
                Assert.Equal("8", Attribut("//template/menu/artist/area", "cols"));
                // NotSame checks only for a different Image object, taken as proof that the
                // preview was redrawn.
                Assert.NotSame(avant, Preview(frm).BackgroundImage);
            });
        }

        [Fact]
        public void InfoLayoutIsSavedRedrawnAndFramedInRed()
        {
            Editeur("Artist:mbid-Alpha", frm =>
            {
                TabControl tabs = Bibliotheque.Control<TabControl>(frm, "tabControlTemplate");
                NumericUpDown nameY = Bibliotheque.Control<NumericUpDown>(frm, "NamenumericUpDownY");
                Assert.Equal(5, tabs.TabCount);
                // Index 3 of the five tabs is the one holding the name layout controls.
                tabs.SelectedIndex = 3;
                Assert.Equal("Name", tabs.SelectedTab.Text);
                Image avant = Preview(frm).BackgroundImage;
                nameY.UpButton();
                Assert.Equal("81", Attribut("//template/infos/artist/info/textname", "y"));
                Assert.NotSame(avant, Preview(frm).BackgroundImage);
                // The red frame is drawn on the Image layer, over the background image, at the
                // position of the selected text box.
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Preview(frm).Image).GetPixel(660, 101).ToArgb());
                // A bio whose first line is taller than the info box is still drawn
                Info.Artist alpha = BaseDeDonnees.FindArtist("mbid = 'mbid-Alpha'");
                alpha.bio = "Alpha plays loud songs.";
                BaseDeDonnees.UpdateArtist(alpha);
                // Assigning Value raises the same change event as the arrow buttons, so the height
                // is saved straight away.
                Bibliotheque.Control<NumericUpDown>(frm, "InfonumericUpDownHeight").Value = 1;
                Assert.Equal("1", Attribut("//template/infos/artist/info/textinfo", "height"));
                // No grid without rows: the box stops at 1
                NumericUpDown rows = Bibliotheque.Control<NumericUpDown>(frm, "numericUpDownAreaRows");
                // A decrement from the minimum is clamped, so the row count stays at 1.
                rows.DownButton();
                Assert.Equal(1, rows.Value);
            });
        }

        [Fact]
        public void ColourIsStoredWithItsAlpha()
        {
            Editeur("Artist:mbid-Alpha", frm =>
            {
                // As NamepanelColor_MouseClick stores the dialog's SelectedColor
                FieldInfo champ = typeof(FrmMain).GetField("LesInfosEnCours", BindingFlags.Instance | BindingFlags.NonPublic);
                Templates._Info infos = (Templates._Info)champ.GetValue(frm);
                infos.name.color = Color.FromArgb(128, Color.Red);
                // SetValue writes the changed value back, so the form sees the new colour even if
                // GetValue returned a boxed copy.
                champ.SetValue(frm, infos);
                typeof(FrmMain).GetMethod("SauveNewTemplateNameInfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, null);
                // FromArgb(128, Red) gives alpha 128 = 0x80 and red 255 = 0xFF, so the colour is
                // stored as #AARRGGBB: "#80FF0000".
                Assert.Equal("#80FF0000", Attribut("//template/infos/artist/info/textname", "color"));
                Templates.ReadTemplate();
                // Rereading the file must restore the alpha as well as the red, or ToArgb would
                // differ.
                Assert.Equal(Color.FromArgb(128, Color.Red).ToArgb(), Templates.ArtistInfo.name.color.ToArgb());
            });
        }

        /// <summary>
        /// Runs the job on a shown main window with the node selected, then puts the template back.
        /// </summary>
        static void Editeur(string node, Action<FrmMain> job)
        {
            // The library of StartTests, which it leaves unchanged
            Bibliotheque.AddSong("Alpha", "First Light", "Dawn", "Rock");
            using (FrmMain frm = new FrmMain())
            {
                // The text is kept before the form is shown, so the finally block can restore the
                // file exactly as it was.
                string fichier = Path.Combine(Templates.TemplateEnCours.Path, "template.xml");
                string texte = File.ReadAllText(fichier);
                try
                {
                    frm.Show();
                    Application.DoEvents();
                    TreeView tree = Bibliotheque.Control<TreeView>(frm, "treeViewInfo");
                    // Selecting the node loads its template into the editor; the next DoEvents
                    // lets that finish before the job runs.
                    tree.SelectedNode = tree.Nodes.Find(node, true)[0];
                    Application.DoEvents();
                    job(frm);
                }
                finally
                {
                    File.WriteAllText(fichier, texte);
                    Templates.ReadTemplate();
                }
            }
        }

        static PictureBox Preview(FrmMain frm)
        {
            return Bibliotheque.Control<PictureBox>(frm, "pictureBoxPreview");
        }

        static string Attribut(string xpath, string nom)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Templates.TemplateEnCours.Path, "template.xml"));
            // A missing node or attribute yields null here and fails the test with a
            // NullReferenceException.
            return doc.SelectSingleNode(xpath).Attributes[nom].Value;
        }
    }
}
