/*
 * Writes a timestamped debug log to a file, but only while Init.Beta is true. The constructor
 * starts the file afresh with a separator and an open line, AddLigne appends entries, and Close
 * writes a closing line and a separator.
 */
using System;
using System.IO;

namespace MyDuneMusic
{
    public class LogDebug
    {
        private TextWriter tw;
        private string _path="";
        public LogDebug(string pathLog, string Name)
        {
            if (Init.Beta)
            {
                _path = pathLog;
                // Passing false truncates any earlier log, so each instance starts a new file. The
                // writer is closed after every write, so no file handle is held between calls.
                tw = new StreamWriter(_path, false);
                tw.Write(DateTime.Now.ToString() + "-----------------------\r\n");
                tw.Write(DateTime.Now.ToString() + ": Open " + Name + "\r\n");
                tw.Close();
            }
        }
        public void AddLigne(string Description)
        {
            if (Init.Beta)
            {
                // Passing true appends to the file, which keeps the earlier lines.
                tw = new StreamWriter(_path, true);
                tw.Write( DateTime.Now.ToString() + ":" + Description + "\r\n");
                tw.Close();
            }
        }
        public void Close(string Name)
        {
            if (Init.Beta)
            {
                tw = new StreamWriter(_path, true);
                tw.Write(DateTime.Now.ToString() + ": Close " + Name + "\r\n");
                tw.Write(DateTime.Now.ToString() + "-----------------------\r\n");
                tw.Close();
            }
        }

    }
}
