/*
 * Keeps named timestamps as date strings in the Configs store; reading a node that has no value
 * first stamps it with the current time.
 */
using System;


namespace MyDuneMusic
{
    public class GestionDate
    {
        public static DateTime ResetToNow(string NomNode)
        {
            
            DateTime aDate = System.DateTime.Now;
            MyDuneMusic.Configs.LeNode MonNode = MyDuneMusic.Configs.ReadNode(NomNode);
            MonNode.Name = NomNode;
            // Stored with the default ToString and parsed back below, so the returned time loses
            // fractional seconds; both conversions use the current culture.
            MonNode.Value = aDate.ToString();
            MyDuneMusic.Configs.UpDateNode(MonNode);
            System.Threading.Thread.Sleep(1);
            System.Windows.Forms.Application.DoEvents();
            return System.DateTime.Parse(MonNode.Value);
        }
        public static DateTime LastUpdate(string NomNode)
        {
            MyDuneMusic.Configs.LeNode MonNode = MyDuneMusic.Configs.ReadNode(NomNode);
            if (MonNode.Value == null)
            {
                return(ResetToNow(NomNode));
            }
            return (System.DateTime.Parse(MonNode.Value));
        }
        public static bool OlderThan(string NomNode, DateTime When)
        {
            MyDuneMusic.Configs.LeNode MonNode = MyDuneMusic.Configs.ReadNode(NomNode);
            // A missing stamp counts as older: the node is stamped now, yet true is still
            // returned.
            if (MonNode.Value == null)
            {
                ResetToNow(NomNode);
                return(true);
            }
            // Strictly earlier only, so a stamp equal to When gives false.
            if (System.DateTime.Parse(MonNode.Value) < When)
            {
                return (true);
            }
            return (false);
        }
    }
}
