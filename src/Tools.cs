using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Net;
using System.IO;
using System.Windows.Forms;
using SL.DuneApiCodePack.DuneUtilities;

namespace MyDuneMusic
{
    class Tools
    {
        
        /// <summary>
        /// Native ARP lookup. It takes the destination IPv4 as an int and source 0, fills the
        /// buffer with the hardware address and writes the number of bytes used back into
        /// physicalAddrLen; a return of 0 means success.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int destIp, int srcIP, byte[] macAddr, ref uint physicalAddrLen);


        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders, so a nested path is
        /// built in one call.
        /// </summary>
        public static void CreateDirectories(string Path)
        {
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }
        }

        // Opens an address in the web browser. Mono here opens none itself: the browser is then
        // started by its name.
        public static void OpenUrl(string Url)
        {
            try { System.Diagnostics.Process.Start(Url); }
            catch (System.ComponentModel.Win32Exception) { System.Diagnostics.Process.Start("xdg-open", Url); }
        }

        /// <summary>
        /// Returns null when the ping fails, or when building the Dune object or reading its
        /// adapter address throws; that exception is swallowed.
        /// </summary>
        public static string GetAdressMac(string IP)
        {
            string MAc = null;
            if (Ping(IP) > -1)
            {
                try
                {
                    Dune ADune = new Dune(IP);
                    MAc = ADune.NetworkAdapterInfo.PhysicalAddress.ToString();
                }
                catch { }
            }
            return MAc;
        }


        /// <summary>
        /// Asks Windows for the hardware address via ARP and formats it as uppercase hex with no
        /// separators, e.g. bytes 00 1A 2B 3C 4D 5E give "001A2B3C4D5E". Any failure, including an
        /// unparsable address, yields "".
        /// </summary>
        public static string GetMACAddressByIP(string ip)
        {
            try
            {
                IPAddress ipTest = IPAddress.Parse(ip);

                Byte[] pMacAddr = new Byte[6];
                // Starts at 6, the buffer size; SendARP overwrites it with the real length, which
                // then bounds both formatting loops.
                UInt32 PhyAddrLen = (uint)pMacAddr.Length;

                // Calls API function 
                int IpRetVal = SendARP(BitConverter.ToInt32(ipTest.GetAddressBytes(), 0), 0, pMacAddr, ref PhyAddrLen);

                // If error then throw exception
                if (IpRetVal != 0) { throw new InvalidOperationException("SendARP failed."); }

                // Only the first PhyAddrLen bytes are formatted, two lowercase hex digits each,
                // and the joined string is uppercased at the end.
                string[] str = new string[(int)PhyAddrLen];
                for (int i = 0; i < (int)PhyAddrLen; i++) { str[i] = pMacAddr[i].ToString("x2"); }

                string strmacAddr = "";
                for (int i = 0; i < str.Length; i++) { strmacAddr = strmacAddr + str[i]; }

                return strmacAddr.ToUpper();
            }
            catch { return ""; }
        }
        
       
        /// <summary>
        /// Same pattern as GetAdressMac: ping first, then read SerialNumber from a Dune object;
        /// null on no reply or on any exception.
        /// </summary>
        public static string GetSerialNumber(string IP)
        {
            string Nb = null;
            if (Ping(IP) > -1)
            {
                try
                {
                    Dune ADune = new Dune(IP);
                    Nb = ADune.SerialNumber;
                }
                catch { }
            }
            return Nb;
        }

        /// <summary>
        /// ToString returns Text, so a WinForms ComboBox shows Text for each item while Value
        /// carries the associated object.
        /// </summary>
        public class ComboboxItem
        {
            public string Text { get; set; }
            public object Value { get; set; }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Transform a non valid windows filename in a valide
        /// </summary>
        /// <param name="NameBrut"></param>
        /// <returns></returns>
        public static string ValideFileName(string NameBrut)
        {
            // Each character Windows forbids in filenames gets a fixed substitute, e.g. "AC/DC:
            // Live?" becomes "AC_DC. LiveQ". Single quotes are also doubled, as in SuppGuillemet,
            // so "l'air" becomes "l''air".
            NameBrut = NameBrut.Replace("'", "''");
            NameBrut = NameBrut.Replace("\\", "-");
            NameBrut = NameBrut.Replace("/", "_");            
            NameBrut = NameBrut.Replace(":", ".");
            NameBrut = NameBrut.Replace("*", ".");
            NameBrut = NameBrut.Replace("?", "Q");
            NameBrut = NameBrut.Replace("\"", "G");
            NameBrut = NameBrut.Replace("<", "-");
            NameBrut = NameBrut.Replace(">", "+");
            NameBrut = NameBrut.Replace("|", "o");
            
            return NameBrut;
        }


        /// <summary>
        /// Doubles every single quote, e.g. "rock'n'roll" becomes "rock''n''roll"; a null argument
        /// throws.
        /// </summary>
        public static string SuppGuillemet(string Texte)
        {
            return Texte.Replace("'", "''");
        }


        /// <summary>
        /// Find IP
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string MyIP(string Name = "")
        {
            // Returns the last IPv4 address in the host's list, since each match overwrites the
            // previous one, or "?" if there is none. An empty Name resolves the local machine; any
            // other name is looked up through DNS, and lookup failures propagate to the caller.
            IPHostEntry host;
            string localIP = "?";
            if (Name == "")
            {
                host = Dns.GetHostEntry(Dns.GetHostName());
            }
            else
            {
                host = Dns.GetHostEntry(Name);
            }
            foreach (IPAddress ip in host.AddressList)
            {
                // Comparing the enum's name to "InterNetwork" keeps IPv4 addresses only and skips
                // InterNetworkV6.
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    localIP = ip.ToString();
                }
            }
            return localIP;
        }

        /// <summary>
        /// Ping an address
        /// </summary>
        /// <param name="Adress">IP to ping</param>
        /// <returns>return TTL of answer -1 if fail</returns>
        public static int Ping(string Adress)
        {
            // The empty string is rejected before a Ping is created. Every other failure,
            // including exceptions from Send, also returns -1, so callers test "> -1" for
            // reachability.
            if (Adress == "") return -1;
            try
            {
                System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();

                // Create a buffer of 32 bytes of data to be transmitted.
                PingOptions options = new PingOptions();
                options.DontFragment = true;
                // Thirty-two ASCII 'a' characters give the 32-byte payload; with DontFragment set,
                // the packet must not be split on the way.
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
                // Milliseconds: Send blocks the calling thread for up to 5 seconds on an
                // unreachable host.
                int timeout = 5000;
                PingReply reply = pingSender.Send(Adress, timeout, buffer, options);
                pingSender.Dispose();
                // Lets the WinForms message loop process pending events after the blocking send.
                Application.DoEvents();
                if (reply.Status == IPStatus.Success)
                {
                    // The reply's TTL is the success value; it is never negative, which keeps -1
                    // free as the failure marker.
                    return reply.Options.Ttl;
                }
                else
                {
                    return -1;
                }
            }
            catch { return -1; }
        }

        /// <summary>
        /// Make as possible comparaison between two strings
        /// </summary>
        /// <param name="TheString"></param>
        /// <returns></returns>
        public static string CleanStringToCompare(string TheString)
        {
            if (TheString != null)
            {
                // Example: "Beyoncé - Halo!" becomes "BEYONCÉHALO" after uppercasing and removing
                // spaces, dashes and '!', then "BEYONCEHALO" once diacritics are stripped. Null is
                // passed through unchanged.
                TheString = (TheString.ToUpper().Replace("'", "").Replace(",", "").Replace(".", "").Replace(" ", "").Replace("-", "").Replace("_", "").Replace("`", "").Replace("@", "").Replace("$", "").Replace("(", "").Replace(")", "").Replace("{", "").Replace("}", "").Replace("=", "").Replace("?", "").Replace("!", "").Replace(":", "").Replace("...", ""));
                TheString = RemoveDiacritics(TheString);
                return TheString;
            }
            else
            {
                return TheString;
            }
        }

        /// <summary>
        /// Delete inside the first parenthesis for compilation
        /// </summary>
        /// <param name="TheString"></param>
        /// <returns></returns>
        public static string Filtre_Delete_Inside_Parenthese(string TheString)
        {
            if (TheString != null)
            {
                // Removes everything from the first "(" to the last ")", then hands the result to
                // Filtre_Delete_Inside_Parenthese2 for square brackets. Substring stops at
                // startindex - 1, so the character just before the bracket, usually a space, goes
                // too. Example: "Song (Live) [Remix]" becomes "Song [Remix]", then "Song". A "("
                // at index 0 is not > 0, so that text is kept and only the bracket pass and
                // trimming apply.
                int startindex = TheString.IndexOf("(");
                if (startindex > 0)
                {
                    int endIndex = TheString.LastIndexOf(")");
                    if (endIndex > 0)
                    {
                        TheString = TheString.Substring(0, startindex - 1) + TheString.Substring(endIndex + 1);
                    }
                    else
                    {
                        // With no closing ")", everything from the "(" onward is cut, e.g. "Song
                        // (Live" becomes "Song".
                        TheString = TheString.Substring(0, startindex);
                    }
                    TheString = Filtre_Delete_Inside_Parenthese2(TheString);
                    return TheString.Trim();
                }
                else
                {
                    TheString = Filtre_Delete_Inside_Parenthese2(TheString);
                    return TheString.Trim();
                }
            }
            else
            {
                return TheString;
            }
        }


        /// <summary>
        /// Square-bracket counterpart of the parenthesis pass, with the same rules. Text from the
        /// first "[" to the last "]" is removed together with the character before it. The text is
        /// cut at "[" when no "]" follows, and a "[" at index 0 is left in place.
        /// </summary>
        private static string Filtre_Delete_Inside_Parenthese2(string TheString)
        {
            if (TheString != null)
            {
                int startindex = TheString.IndexOf("[");
                if (startindex > 0)
                {
                    int endIndex = TheString.LastIndexOf("]");
                    if (endIndex > 0)
                    {
                        TheString = TheString.Substring(0, startindex - 1) + TheString.Substring(endIndex + 1);
                    }
                    else
                    {
                        TheString = TheString.Substring(0, startindex);
                    }
                    return TheString.Trim();
                }
                else
                {
                    return TheString.Trim();
                }
            }
            else
            {
                return TheString;
            }
        }




        /// <summary>
        /// Parse les performers d'une chanson
        /// </summary>
        /// <param name="performers"></param>
        /// <returns></returns>
        public static string[] ParsePerformers(string performers)
        {
            string[] p = new string[0];
            // The separators are matched as case-sensitive plain substrings, anywhere in the text.
            // Each piece is trimmed and blank pieces are dropped, e.g. "A feat. B & C" gives ["A",
            // "B", "C"].
            string[] SplitString = { "/", "+", "FEAT.", "Feat.", "feat.", "VS", "vs", "Vs", "&", "FT.", "Ft.", "ft.", " With ", " with ", " WITH ", " - ", " Featuring ", " featuring " };
            // "AC/DC", in any letter case, is returned whole so that "/" does not split it.
            if (performers.ToUpper() == "AC/DC")
            {
                Array.Resize(ref p, p.Length + 1);
                p[p.Length - 1] = performers;
            }
            else
            {
                bool add = false;
                string[] lst = new string[0];
                lst = performers.Split(SplitString, StringSplitOptions.None);
                if (lst.Length > 1)
                {
                    for (int i = 0; i < lst.Length; i++)
                    {
                        if (lst[i].Trim() != "")
                        {
                            Array.Resize(ref p, p.Length + 1);
                            p[p.Length - 1] = lst[i].Trim();
                            add = true;
                        }
                    }
                }
                // If splitting gives one piece or only blank pieces, as with "Solo" or "/", the
                // single result is the trimmed input.
                if (!add)
                {
                    Array.Resize(ref p, p.Length + 1);
                    p[p.Length - 1] = performers.Trim();
                }
            }
            return p;
        }




        /// <summary>
        /// Build a Relatif path from a directory (From)
        /// </summary>
        /// <param name="FullPath"></param>
        /// <param name="From"></param>
        /// <returns></returns>
        public static string RelativePathForDune(string FullPath, string From)
        {
            // The result is relative to From and uses "/" separators. When FullPath is not longer
            // than From, or nothing was built, the result is FullPath itself with "/" separators.
            string RelatifPath = "";

            if (FullPath.Length > From.Length) // Simple case
            {
                // Prefix case: Substring(From.Length + 1) also skips the separator after From. For
                // example, "D:\Music\A\x.mp3" from "D:\Music" gives "A\x.mp3", then "A/x.mp3". A
                // prefix that ends mid-name, like "D:\Mus", also matches here.
                if (FullPath.Substring(0, From.Length) == From)
                {
                    RelatifPath = FullPath.Substring(From.Length + 1);
                }
                else // More complicated
                {
                    // Otherwise both paths are split on either slash. The anchor is the first
                    // FullPath segment that equals any non-empty From segment, and the loops stop
                    // at that first match.
                    string[] SL1 = FullPath.Split('\\', '/');
                    string[] SL2 = From.Split('\\', '/');

                    bool IsFind = false;
                    int IndexSL2 = 0;
                    int IndexSL1 = 0;
                    for (int i = 0; i < SL1.Length; i++)
                    {
                        for (int j = 0; j < SL2.Length; j++)
                        {
                            if (SL1[i] == SL2[j] && (SL1[i] != "" && SL2[j] != ""))
                            {
                                IndexSL2 = j+2;
                                IndexSL1 = i + 1;
                                IsFind = true;
                                break;
                            }
                        }
                        if (IsFind) break;
                    }
                    // Adds one "../" for each From segment from two past the matched one, then the
                    // FullPath segments from two past its match, joined with "/". Example: [E:,
                    // Data, Music, x.mp3] against [F:, Data, Lists, Sub] match "Data" at 1 and 1,
                    // giving "../x.mp3". With no match both indices stay 0, so every From segment
                    // adds "../" and FullPath segments start at index 1.
                    for (int k = IndexSL2; k < SL2.Length; k++)
                    {
                        RelatifPath = RelatifPath + "../";
                    }

                    for (int l = IndexSL1 + 1; l < SL1.Length; l++)
                    {
                        RelatifPath = RelatifPath + SL1[l];
                        if (SL1.Length != l + 1) RelatifPath = RelatifPath + "/";
                    }                    
                }
            }
            if (RelatifPath == "")
            {
                RelatifPath = FullPath;
            }
            return RelatifPath.Replace("\\", "/");
        }



        public static string PathToDunePath(string Path, string BaseDune)
        {
            string NewPath = "";
            if (Path.Substring(0, Init.DuneName.Length + 3) == BaseDune)
            {
                NewPath = "storage_name://" + Path.Replace(BaseDune, "").Replace("\\", "/");
            }
            else
            {
                // If samba build the URL for this                
                string[] PathSplit = Path.Split(new string[] { "\\" }, StringSplitOptions.None);
                // Splitting "\\server\share\f" on "\" gives ["", "", "server", "share", "f"], so
                // index 2 is the server name.
                string ServerName = PathSplit[2];
                string BaseLan = "\\\\" + ServerName + "\\";
                string SMBlogon = "";

                // When the config node's Value is "True", its first two attribute values supply
                // user and password, giving "user:pass@". An empty user gives ":pass@", and when
                // both are empty a bare "@" is still added.
                Configs.LeNode UseSMB = Configs.ReadNode("UseLoginAndPasswordForSMB");
                if (UseSMB.Value == "True")
                {
                    string Username = UseSMB.AttrValue[0];
                    string Pass = UseSMB.AttrValue[1];
                    if (Username != "")
                        SMBlogon = Username;
                    if (Pass != "")
                        SMBlogon = SMBlogon + ":" + Pass;
                    SMBlogon = SMBlogon + "@";
                }
                // Replace strips the "\\server\" prefix, and any later occurrence of it, before
                // backslashes are turned into slashes.
                NewPath = "smb://" + SMBlogon + ServerName + "/" + Path.Replace(BaseLan, "").Replace("\\", "/");
            }
            return NewPath;
        }


        #region Wallpaper

        /// <summary>
        /// Shared by all callers: the name passed on the last call and the index returned for it.
        /// </summary>
        private static string NomPre = "";
        private static int IndexPre = 0;
        /// <summary>
        /// find the nextwallpaper
        /// </summary>
        /// <param name="Wallpaper"></param>
        /// <param name="nom"></param>
        /// <returns></returns>
        public static string WallpaperSuivant(string[] Wallpaper, string nom)
        {
            int Index = 0;
            // A new name picks a random start in [0, Length); a repeated name steps forward one
            // and wraps, e.g. with 3 wallpapers index 2 is followed by 0. An empty array gives
            // index 0, and the array access then throws.
            if (NomPre != nom)
            {
                Random ar = new Random();
                Index = ar.Next(0, Wallpaper.Length);
                NomPre = nom;
                IndexPre = Index;
            }
            else
            {
                Index = IndexPre;
                Index++;
                if (Index >= Wallpaper.Length) Index = 0;
                IndexPre = Index;
            }
            return Wallpaper[Index];
        }

        /// <summary>
        /// Reset 
        /// </summary>
        public static void ResetAllDate()
        {
            // Calls GestionDate.ResetToNow for twelve wallpaper timing keys, then for four
            // last-modified keys covering artists, albums, compilations and genres.
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu");
            GestionDate.ResetToNow("DateTimeLastWallPaperForArtistInfo");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Artist");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Artist_Level2");
            GestionDate.ResetToNow("DateTimeLastWallPaperForAlbumInfo");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Album");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Album_Level2");
            GestionDate.ResetToNow("DateTimeLastWallPaperForCompilationInfo");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Compilation");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Compilation_Level2");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Genres");
            GestionDate.ResetToNow("DateTimeLastWallPaperForMenu_Genres_Level2");


            GestionDate.ResetToNow("LastModifArtists");
            GestionDate.ResetToNow("LastModifAlbums");
            GestionDate.ResetToNow("LastModifCompil");
            GestionDate.ResetToNow("LastModifGenres");
        }
        #endregion

        #region Dune Commande

        public static void TurnOffDuneHD(string IP)
        {
            // Sends an IR code through the player's cgi-bin "do" command as a plain GET; the
            // response is disposed unread. Request.Timeout is 2000 ms, while the query passes
            // timeout=5 to the player. Connection errors are swallowed, so callers get no sign of
            // failure.
            string url = "http://" + IP + "/cgi-bin/do?cmd=ir_code&ir_code=BC43BF00&timeout=5";
            WebRequest request = WebRequest.Create(url);
            request.Timeout = 2000;
            try
            {
                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                {
                }
            }
            catch { }// Pb de connexion            
        }

        public static void TurnOffPC()
        {
            // Windows shutdown flags: -s shuts down, -f forces running applications closed, -t 10
            // waits ten seconds first.
            System.Diagnostics.Process.Start("shutdown.exe", "-s -f -t 10");
        }

        public static void StopPlayBack(string IP)
        {
            // Same request pattern as TurnOffDuneHD, with a different IR code.
            string url = "http://" + IP + "/cgi-bin/do?cmd=ir_code&ir_code=E619BF00&timeout=5";
            WebRequest request = WebRequest.Create(url);
            request.Timeout = 2000;
            try
            {
                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                {
                }
            }
            catch { }// Pb de connexion            
        }
        /// <summary>
        /// Converts a local share or UNC path to a player URL and asks the player to open it
        /// through launch_media_url.
        /// </summary>
        public static void InstallTelnet(string IP, string File)
        {
            // BaseDune is "\\" + DuneName + "\", exactly DuneName.Length + 3 characters, so the
            // prefix test compares strings of equal length. The conversion below repeats
            // PathToDunePath with this fixed base.
            string BaseDune = "\\\\" + Init.DuneName + "\\";
            if (File.Substring(0, Init.DuneName.Length + 3) == BaseDune)
            {
                File = "storage_name://" + File.Replace(BaseDune, "").Replace("\\", "/");
            }
            else
            {
                // If samba build the URL for this                
                string[] PathSplit = File.Split(new string[] { "\\" }, StringSplitOptions.None);
                string ServerName = PathSplit[2];
                string BaseLan = "\\\\" + ServerName + "\\";
                string SMBlogon = "";

                Configs.LeNode UseSMB = Configs.ReadNode("UseLoginAndPasswordForSMB");
                if (UseSMB.Value == "True")
                {
                    string Username = UseSMB.AttrValue[0];
                    string Pass = UseSMB.AttrValue[1];
                    if (Username != "")
                        SMBlogon = Username;
                    if (Pass != "")
                        SMBlogon = SMBlogon + ":" + Pass;
                    SMBlogon = SMBlogon + "@";
                }
                File = "smb://" + SMBlogon + ServerName + "/" + File.Replace(BaseLan, "").Replace("\\", "/");
            }


            // The converted path is encoded into the query.
            string url = "http://" + IP + "/cgi-bin/do?cmd=launch_media_url&media_url=" + Uri.EscapeDataString(File) + "&timeout=5";
            WebRequest request = WebRequest.Create(url);
            request.Timeout = 2000;
            try
            {
                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                {
                }
            }
            catch { }// Pb de connexion            
        }


        /// <summary>
        /// Converts the file path as InstallTelnet does and starts it with start_file_playback.
        /// EscapeDataString encodes the whole URL, including "://" and any "user:pass@", as one
        /// query value.
        /// </summary>
        public static void StartPlayBack(string IP, string File)
        {
            string BaseDune = "\\\\" + Init.DuneName + "\\";
            if (File.Substring(0, Init.DuneName.Length + 3) == BaseDune)
            {
                File = "storage_name://" + File.Replace(BaseDune, "").Replace("\\", "/");
            }
            else
            {
                // If samba build the URL for this                
                string[] PathSplit = File.Split(new string[] { "\\" }, StringSplitOptions.None);
                string ServerName = PathSplit[2];
                string BaseLan = "\\\\" + ServerName + "\\";
                string SMBlogon = "";

                Configs.LeNode UseSMB = Configs.ReadNode("UseLoginAndPasswordForSMB");
                if (UseSMB.Value == "True")
                {
                    string Username = UseSMB.AttrValue[0];
                    string Pass = UseSMB.AttrValue[1];
                    if (Username != "")
                        SMBlogon = Username;
                    if (Pass != "")
                        SMBlogon = SMBlogon + ":" + Pass;
                    SMBlogon = SMBlogon + "@";
                }
                File = "smb://" + SMBlogon + ServerName + "/" + File.Replace(BaseLan, "").Replace("\\", "/");
            }


            string url = "http://" + IP + "/cgi-bin/do?cmd=start_file_playback&media_url=" + Uri.EscapeDataString(File) + "&timeout=5";
            WebRequest request = WebRequest.Create(url);
            request.Timeout = 2000;
            try
            {
                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                {
                }
            }
            catch { }// Pb de connexion            
        }
        #endregion        

        /// <summary>
        /// Remove Diacritics
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string RemoveDiacritics(string inputString)
        {
            // FormD splits an accented letter into its base letter plus combining marks, e.g. "é"
            // into "e" and U+0301. The loop drops the NonSpacingMark characters, leaving "e". The
            // result stays decomposed and is not renormalised; null input throws.
            string normalizedString = inputString.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < normalizedString.Length; i++)
            {
                Char c = normalizedString[i];
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }
            return stringBuilder.ToString();
        }
    }
}
