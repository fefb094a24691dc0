/*
 * Identifies an audio file by its acoustic fingerprint and returns its tags as an Info.File.
 * AnalyseFichierAudio copies the file into the cache folder, has ffmpeg convert it to 16-bit PCM
 * WAV, runs fpcalc on that WAV and reads its DURATION and FINGERPRINT lines. With a fingerprint in
 * hand it calls Find_acoustid, which queries the AcoustID lookup service and picks the
 * best-scoring result. Within that result it takes the recording whose length is closest to the
 * caller's Duration, and copies artists, title, album and MusicBrainz ids from it. An exception
 * anywhere in AnalyseFichierAudio is swallowed and yields a default Info.File with null fields and
 * a zero score.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Net;
using System.IO; 
using System.Windows.Forms; //Pour utilisé Application.DoEvents(); 



namespace MyDuneMusic

{
    // <summary>
    // Analyse les piste audio
    // </summary> 
    class AnalyseAudio
    {

        // <summary>
        // Reconnaitre un fichier audio
        // </summary> 
        public static Info.File AnalyseFichierAudio(string PathFichierAudio, int Duration, double ScoreMini=0.75)
        {

            // NewFile starts as the default struct, with nulls and zeros. It is replaced only when
            // the lookup returns, so an exception before that point returns this empty value.
            Info.File NewFile = new Info.File();
            NewFile = new Info.File();
            try
            {
                // Deplace le fichier audio  
                // Real paths: the child processes get no MONO_IOMAP mapping
                string Input = System.IO.Path.Combine(Init.FolderCache, "input" + PathFichierAudio.Substring(PathFichierAudio.LastIndexOf(".")));
                string Output = System.IO.Path.Combine(Init.FolderCache, "output.wav");
                // The copy overwrites any earlier input file. Input keeps the source extension, so
                // "C:\Music\song.flac" gives "input.flac". A path without a dot makes
                // Substring(-1) throw, which ends in the outer catch.
                System.IO.File.Copy(PathFichierAudio, Input, true);                

                // Calcul des lignes de commandes
                string ArgsFfmpeg = "-i \"" + Input + "\" -acodec pcm_s16le \"" + Output + "\" -y";
                // Both temporary names are fixed, so each call overwrites the previous call's
                // files. Output is the only link between the two processes: fpcalc reads the WAV
                // that ffmpeg writes.
                string ArgsFpcalc = "\"" + Output + "\"";
                // DoEvents pumps pending window messages so the form can repaint between the
                // blocking steps.
                Application.DoEvents();

                // Calcul du nouveau fichier audio
                System.Diagnostics.Process Ffmpeg = new System.Diagnostics.Process();
                Ffmpeg.EnableRaisingEvents = true;
                // ffmpeg and fpcalc are started by bare name, so they must be findable on the
                // executable search path.
                Ffmpeg.StartInfo.FileName = "ffmpeg";
                Ffmpeg.StartInfo.Arguments = ArgsFfmpeg;
                Ffmpeg.StartInfo.UseShellExecute = false;
                Ffmpeg.StartInfo.CreateNoWindow = true;
                Ffmpeg.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                Ffmpeg.Start();
                // ffmpeg must exit before fpcalc starts; otherwise fpcalc could read a partial or
                // absent output.wav.
                Ffmpeg.WaitForExit();
                Ffmpeg.Dispose();
                Application.DoEvents();

                // récupère le resultat
                string Resultat;
                using (System.Diagnostics.Process Fpcalc = new System.Diagnostics.Process())
                {
                    Fpcalc.StartInfo.FileName = "fpcalc";
                    Fpcalc.StartInfo.Arguments = ArgsFpcalc;
                    Fpcalc.StartInfo.UseShellExecute = false;
                    Fpcalc.StartInfo.CreateNoWindow = true;
                    Fpcalc.StartInfo.RedirectStandardOutput = true;
                    Fpcalc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    Fpcalc.Start();
                    // Standard output is read to the end before WaitForExit, because waiting first
                    // could block forever once fpcalc fills the pipe buffer.
                    Resultat = Fpcalc.StandardOutput.ReadToEnd();
                    Fpcalc.WaitForExit();
                }
                Application.DoEvents();

                // Supprime les fichiers temporaires
                try
                {
                  // Deletion errors are ignored so a locked temporary file does not stop the
                  // analysis; the fingerprint text is already in memory.
                  System.IO.File.Delete(Output);
                  System.IO.File.Delete(Input);
                }
                catch {}

                FingerPrint fp = new FingerPrint();

                // Lines read by their keys: fpcalc may print a FILE= line first, and ends lines
                // with LF or CRLF. Text that is not an integer makes int.Parse throw, which the
                // outer catch turns into an empty result.
                foreach (string Ligne in Resultat.Split('\n'))
                {
                    // Example: "DURATION=215\r" gives "215\r" after Substring(9), then "215" after
                    // TrimEnd, so fp.Duration becomes 215.
                    if (Ligne.StartsWith("DURATION=")) fp.Duration = int.Parse(Ligne.Substring(9).TrimEnd('\r'));
                    if (Ligne.StartsWith("FINGERPRINT=")) fp.Print = Ligne.Substring(12).TrimEnd('\r');
                }

                // The lookup runs when Print differs from "" and Duration is nonzero. The request
                // itself sends the caller's Duration argument, so fp.Duration serves only as this
                // gate.
                if (fp.Print != "" &  !(fp.Duration == 0))
                {
                    // On recherche 
                    NewFile = Find_acoustid(fp,Duration,ScoreMini);
                }

                Application.DoEvents();
            }
            catch {}
            return NewFile;
        }


        // <summary>
        // Recherche un fingerprint via acoustid
        // </summary> 
        static Info.File Find_acoustid(FingerPrint LeFingerPrint, int Duration,double ScoreMini = 0.75)
        {
            Info.File NewFile = new Info.File();

            // Charge le fichier reponse de recheche acoustid 
            XmlDocument DocXML = new XmlDocument();
            string ClientID = "YOUR_ACOUSTID_CLIENT_KEY";
            // The fingerprint and the caller's Duration go into the query string. The meta value
            // asks for recordings and releases in compressed form, which is what supplies the
            // recordings and releases nodes read below.
            string Url = "http://api.acoustid.org/v2/lookup?client=" + ClientID + "&format=xml&meta=recordings+releases+compress&duration=" + Duration.ToString() + "&fingerprint=" + LeFingerPrint.Print + "";
            string XmlString = "";

            try
            {
                using( WebClient wb = new WebClient() )
                {
                    // Detecte le proxy
                    IWebProxy proxy = wb.Proxy;
                    // When the client has a proxy, the logged-in user's default network
                    // credentials are given to both the proxy and the request.
                    if (proxy != null )
                    {
                        proxy.Credentials =  CredentialCache.DefaultNetworkCredentials;
                        wb.Credentials = CredentialCache.DefaultNetworkCredentials;
                    }

                    // On charge la reponse au format xml
                    wb.Proxy = WebRequest.DefaultWebProxy;
                    wb.Encoding =  Encoding.UTF8;
                    // DownloadString decodes the reply as UTF-8. A network error is swallowed
                    // below and leaves XmlString empty.
                    XmlString = wb.DownloadString(Url);
                    wb.Dispose();
                }
            }
            catch {}
            // This call sits outside the try. An empty XmlString makes LoadXml throw, and the
            // exception reaches the catch in AnalyseFichierAudio, which then returns an empty
            // Info.File.
            DocXML.LoadXml(XmlString); 

            // Statut de la réponse
            XmlNode Status;
            Status = DocXML.SelectSingleNode("//response/status");

            // A missing status node, or any status other than "ok", returns NewFile with no field
            // set.
            if( Status != null)
            {
                // Reponse OK
                if (Status.InnerText == "ok")
                {
                    // Recherche du score maxi
                    double MaxScore = 0d;
                    // A value of -1 means no result was chosen yet. MaxScore starts at 0 and the
                    // test is strict, so a result scoring 0 is never chosen, and among equal top
                    // scores the first one wins.
                    int num_MaxScore = -1;

                    // Boucle  sur les resultats
                    XmlNodeList ResultXML = DocXML.SelectNodes("//response/results/result");
                    if( ResultXML != null)
                    {
                        for ( int ResultNum=0; ResultNum < ResultXML.Count;ResultNum++ )
                        {
                            // Cherche le score
                            XmlNode ElementScore = ResultXML[ResultNum].SelectSingleNode("score");
                            if( ElementScore != null )
                            {
                                // The invariant culture parses "0.97" as 0.97 even on a
                                // French-locale machine, where the comma is the decimal separator.
                                double ScoreMusique = double.Parse(ElementScore.InnerText, CultureInfo.InvariantCulture);
                                if ( ScoreMusique > MaxScore )
                                {
                                    MaxScore = ScoreMusique;
                                    num_MaxScore = ResultNum;
                                }
                            }
                        }
                    }

                    // Score max > score mini
                    if (num_MaxScore > -1 & MaxScore > ScoreMini)
                    {
                        // Recherche dans recordings/recording le plus proche de Duration
                        int DureeMini = 999;
                        // Because DureeMini starts at 999, a recording whose length differs from
                        // Duration by 999 or more is never picked.
                        int num_recordings = -1;

                        XmlNodeList ResultRecordingsXML = ResultXML[num_MaxScore].SelectNodes("recordings/recording");
                        for ( int recordingNum=0; recordingNum < ResultRecordingsXML.Count;recordingNum++ )
                        {
                            XmlNode Dureerecording = ResultRecordingsXML[recordingNum].SelectSingleNode("duration");
                            if( Dureerecording != null )
                            {
                                int ThisDuree = int.Parse(Dureerecording.InnerText);
                                // Example: with Duration 215, recordings of 212 and 219 differ by
                                // 3 and 4, so the 212 one is kept. On a tie the earlier recording
                                // stays, because the test is strict.
                                int Diff = Duration-ThisDuree;
                                if (Diff < 0) {Diff = -Diff;}

                                if (Diff < DureeMini)
                                {
                                    // Plus proche.
                                    DureeMini = Diff;
                                    num_recordings = recordingNum;
                                }
                            }
                        }

                        // If no recording had a duration node, num_recordings stays -1 and every
                        // field, the score included, stays unset.
                        if (num_recordings > -1 )
                        {
                            // On déclare un nœud XML depuis la répertoire le plus proche
                            XmlNode xnoeudrecording = ResultRecordingsXML[num_recordings];
                            if ( ! (xnoeudrecording == null))
                            {
                                // On recherche des artistes
                                XmlNodeList LesArtistes = xnoeudrecording.SelectNodes("artists");
                                if ( ! (LesArtistes == null ))
                                {
                                    for (int i = 0; i < LesArtistes.Count; i++)
                                    {
                                        XmlNode ArtistName = LesArtistes[i].SelectSingleNode("artist/name");
                                        if (ArtistName != null)
                                        {
                                            // Performers grows to i+1 for each named artist, so
                                            // when every artists node has a name the array holds
                                            // them in document order.
                                            System.Array.Resize(ref NewFile.Performers,i+1);
                                            NewFile.Performers[NewFile.Performers.Length-1] = ArtistName.InnerText;
                                        }

                                        XmlNode mbid = LesArtistes[i].SelectSingleNode("artist/id");
                                        // MusicBrainzArtistId is filled only when the recording
                                        // lists exactly one artists node.
                                        if ( LesArtistes.Count==1)
                                        {
                                            NewFile.MusicBrainzArtistId = mbid.InnerText;
                                        }
                                    }
                                }

                                // On cherche le titre
                                XmlNode TitleTrack = xnoeudrecording.SelectSingleNode("title");
                                if (TitleTrack != null)
                                {
                                    NewFile.Track = TitleTrack.InnerText;
                                }

                                // On cherche l'id de la musique
                                XmlNode Musicid = xnoeudrecording.SelectSingleNode("id");
                                if (Musicid != null)
                                {
                                    NewFile.MusicBrainzTrackId = Musicid.InnerText;
                                }

                                // Le score du Fingerprint
                                NewFile.ScoreFingerPrint = MaxScore; // ex. 0.974291503429413 ==> 97%

                                // On recherche dans recordings/recording/releases .. titre et albumID
                                XmlNodeList Lesreleases = xnoeudrecording.SelectNodes("releases");
                                if ( ! (Lesreleases == null))
                                {
                                    for (int i = 0; i < Lesreleases.Count; i++)
                                    {
                                        XmlNode AlbumName = Lesreleases[i].SelectSingleNode("release/title");
                                        if (AlbumName != null)
                                        {
                                            // Each release overwrites Album, so the last releases
                                            // node with a title wins.
                                            NewFile.Album = AlbumName.InnerText;
                                        }

                                        XmlNode mbid = Lesreleases[i].SelectSingleNode("release/id");
                                        // MusicBrainzReleaseId is set only when the recording has
                                        // exactly one releases node.
                                        if (Lesreleases.Count == 1)
                                        {
                                            NewFile.MusicBrainzReleaseId = mbid.InnerText;
                                        }
                                    }
                                }
                            }
                        } // Les recording
                    }
                }
            }
            return NewFile;
        }

        /// <summary>
        /// Holds fpcalc's parsed output: Duration from the DURATION line, and Print, the
        /// fingerprint text that is placed unchanged in the lookup URL.
        /// </summary>
        private struct FingerPrint
        {
           public int Duration;
           public string Print;
        }

    }
}
