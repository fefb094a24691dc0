/*
 * Fills the about dialog's labels from the running assembly's metadata once the designer layout
 * exists, then titles the window after the product name.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace MyDuneMusic
{
    /// <summary>
    /// About box: product, version and copyright come from the assembly attributes.
    /// </summary>
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            // Must run first, because the labels it creates are null until then.
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));

            // A missing attribute gives null text here, so the label stays empty.
            labelProductName.Text = product?.Product;
            labelVersion.Text = "Version " + assembly.GetName().Version.ToString();
            labelCopyright.Text = copyright?.Copyright;
            this.Text = "About " + labelProductName.Text;
        }
    }
}
