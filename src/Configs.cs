using System;
using System.IO;
using System.Xml;

namespace MyDuneMusic
{
    /// <summary>
    /// Settings of the user, in Init.FileConfig:
    /// &lt;Config&gt;&lt;Key attr0=".." attr1=".."&gt;Value&lt;/Key&gt;&lt;/Config&gt;.
    /// Every change is saved at once.
    /// </summary>
    static class Configs
    {
        public class LeNode
        {
            public string Name;
            // null when the key is absent
            public string Value;
            // attr0, attr1...; at least two entries ("" when absent) when read
            public string[] AttrValue;
        }

        // Loaded on first use, so Init has copied the default file before
        private static XmlDocument Doc;

        private static XmlElement Racine()
        {
            if (Doc == null)
            {
                XmlDocument LeDoc = new XmlDocument();
                if (File.Exists(Init.FileConfig)) LeDoc.Load(Init.FileConfig);
                if (LeDoc.DocumentElement == null) LeDoc.AppendChild(LeDoc.CreateElement("Config"));
                Doc = LeDoc;
            }
            return Doc.DocumentElement;
        }

        public static LeNode ReadNode(string name)
        {
            XmlElement Element = Racine()[name];
            LeNode Node = new LeNode();
            Node.Name = name;
            Node.AttrValue = new string[Math.Max(2, Element == null ? 0 : Element.Attributes.Count)];
            for (int i = 0; i < Node.AttrValue.Length; i++)
            {
                Node.AttrValue[i] = Element == null ? "" : Element.GetAttribute("attr" + i);
            }
            if (Element != null) Node.Value = Element.InnerText;
            return Node;
        }

        // Creates or updates the key; AttrValue null leaves the attributes as they are
        public static void UpDateNode(LeNode node)
        {
            XmlElement Element = Racine()[node.Name];
            if (Element == null) Element = (XmlElement)Doc.DocumentElement.AppendChild(Doc.CreateElement(node.Name));
            Element.InnerText = node.Value ?? "";
            if (node.AttrValue != null)
            {
                for (int i = 0; i < node.AttrValue.Length; i++)
                {
                    // Empty attributes are only written over existing ones
                    if ((node.AttrValue[i] ?? "") != "" || Element.HasAttribute("attr" + i)) Element.SetAttribute("attr" + i, node.AttrValue[i] ?? "");
                }
            }
            Doc.Save(Init.FileConfig);
        }
    }
}
