/*
 * Orders tree nodes for sorting by their Tag strings when both nodes have a Tag, otherwise by
 * their displayed Text.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Resources;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace MyDuneMusic
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        public class NodeSorter : IComparer
        {
            public int Compare(object x, object y)
            {
                TreeNode tx = x as TreeNode;
                TreeNode ty = y as TreeNode;
                // If only one node has a Tag, both are compared by Text.
                if ((tx.Tag != null) & (ty.Tag != null))
                {
                    return string.Compare(tx.Tag.ToString(), ty.Tag.ToString());
                }
                else
                {
                    return string.Compare(tx.Text, ty.Text);
                }
            }
        }

    }
}
