using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace MyDuneMusic.Tests
{
    /// <summary>
    /// The web stand-in (stubs/WebServices, built beside the tests) started once for the test run,
    /// on a free port, as the test process's web proxy. Dune commands for DuneIp 127.0.0.1 reach it
    /// on port 80 and are logged in DuneLog. It is killed when the tests end.
    /// </summary>
    static class StandIn
    {
        public static readonly string DuneLog = Path.Combine(Bibliotheque.Dossier, "dune-commands.log");
        static Process Serveur;

        public static void Start()
        {
            if (Serveur != null) return;
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int port = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebServices.exe");
            Serveur = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port + " --dune-log \"" + DuneLog + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            EventHandler stop = (s, e) => { try { Serveur.Kill(); } catch { } };
            AppDomain.CurrentDomain.DomainUnload += stop;
            AppDomain.CurrentDomain.ProcessExit += stop;
            // It prints its Listening line once its reference fingerprints are made.
            string ligne;
            while ((ligne = Serveur.StandardOutput.ReadLine()) != null && !ligne.StartsWith("Listening on")) { }
            if (ligne == null) throw new InvalidOperationException("The web stand-in did not start");
            string proxy = "http://127.0.0.1:" + port + "/";
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            // Mono reads http_proxy once, at the first web call, which may have come before.
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
        }
    }
}
