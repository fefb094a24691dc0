/*
 * Downloads small text files from an update server over HTTP. One holds the version, description
 * and link of the latest release separated by pipes, and the other is compared with "yes". Each
 * method builds its own WebClient using the system proxy and disposes it before returning.
 */
using System;
using System.Net;
using System.Text;

namespace MyDuneMusic
{

    public static class UpdateWeb
    {
        /// <summary>
        /// Filled from the update file's pipe-separated fields, in the order version, description,
        /// link.
        /// </summary>
        public struct InfoMiseAJour
        {
            public string Version;
            public string Description;
            public string Link;
        }
        /// <summary>
        /// Holds the result of the last ReadInfoMiseAJour call; each call overwrites it.
        /// </summary>
        public static InfoMiseAJour _InfoMiseAJour;

        public static InfoMiseAJour ReadInfoMiseAJour()
        {
            byte[] AllHtml = null;
            WebClient HTTPConnexion = new WebClient();
            IWebProxy DefaultProxy = HTTPConnexion.Proxy;
            if (DefaultProxy != null)
            {
                DefaultProxy.Credentials = CredentialCache.DefaultCredentials;
            }
            HTTPConnexion.Proxy = WebRequest.DefaultWebProxy;



            // Any failure, including a network error or a file with fewer than three
            // pipe-separated fields, falls back to the assembly version, an empty description and
            // the forum link. The fields are set whether or not the download works.
            try
            {
                AllHtml = HTTPConnexion.DownloadData("http://updates.example//MyDuneMusic_Install/InfoLastVersion.txt");

                string[] Tags = System.Text.Encoding.Default.GetString(AllHtml).Split('|');

                _InfoMiseAJour.Version = Tags[0];
                _InfoMiseAJour.Description = Tags[1];
                _InfoMiseAJour.Link = Tags[2];
            }
            catch
            {
                string VersionAssembly = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                _InfoMiseAJour.Version = "Version " + VersionAssembly;
                _InfoMiseAJour.Description = "";
                _InfoMiseAJour.Link = "http://forum.example/music-covers-thread.html";
            }

            HTTPConnexion.CancelAsync();
            HTTPConnexion.Dispose();

            return _InfoMiseAJour;
        }    



        /// <summary>
        /// The downloaded text is compared exactly with "yes", so any trailing newline or space
        /// makes it differ. Download and decoding errors are swallowed, and the client is disposed
        /// on each path.
        /// </summary>
        public static bool ItsFree()
        {
            bool ret = true;
            byte[] AllHtml = null;
            WebClient HTTPConnexion = new WebClient();
            IWebProxy DefaultProxy = HTTPConnexion.Proxy;
            if (DefaultProxy != null)
            {
                DefaultProxy.Credentials = CredentialCache.DefaultCredentials;
            }
            HTTPConnexion.Proxy = WebRequest.DefaultWebProxy;


            try
            {
                AllHtml = HTTPConnexion.DownloadData("http://updates.example//MyDuneMusic_Install/IsFree.txt");
                string s3 = System.Text.Encoding.Default.GetString(AllHtml);
                if (s3 == "yes")
                {
                    HTTPConnexion.CancelAsync();
                    HTTPConnexion.Dispose();
                    return true ;
                }
            }
            catch
            {
            }

            HTTPConnexion.CancelAsync();
            HTTPConnexion.Dispose();

            return ret;
            
        }


    }
}
