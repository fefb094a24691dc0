// Web stand-in: the fingerprint matching behind its AcoustID answers. At start-up each catalogue
// track's tone is made with ffmpeg and fingerprinted with fpcalc -raw; a lookup's fingerprint
// (chromaprint's compressed form, base64url, as fpcalc prints it) is decoded and compared with
// them bit by bit, so the same tone matches whatever file it came from (wav, mp3, ...).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace WebServices
{
    public static class Fingerprint
    {
        // Share of equal bits from which a track is a match. Different tones of the catalogue share
        // at most about 0.75; the same tone through mp3 about 1.
        const double Threshold = 0.9;
        static readonly Dictionary<XElement, uint[]> References = new Dictionary<XElement, uint[]>();

        public static void Load(XElement catalogue)
        {
            string wav = Path.Combine(Path.GetTempPath(), "WebServices-" + Process.GetCurrentProcess().Id + ".wav");
            foreach (XElement track in catalogue.Descendants("track"))
            {
                Run("ffmpeg", ToneArguments((string)track.Attribute("tone"), (int)track.Attribute("seconds"), wav));
                string raw = Run("fpcalc", "-raw \"" + wav + "\"").Split('\n').First(l => l.StartsWith("FINGERPRINT="));
                References[track] = raw.Substring(12).Trim().Split(',').Select(v => (uint)long.Parse(v)).ToArray();
            }
            File.Delete(wav);
        }

        /// <summary>
        /// ffmpeg's arguments writing a tone to a file: the notes (Hz, comma-separated), each held
        /// half a second in turn, for the given seconds.
        /// </summary>
        public static string ToneArguments(string notes, int seconds, string file)
        {
            string[] n = notes.Split(',');
            string frequency = string.Join("+", n.Select((f, i) => f + "*eq(floor(mod(2*t\\," + n.Length + "))\\," + i + ")"));
            return "-loglevel error -y -f lavfi -i \"aevalsrc=0.5*sin(2*PI*t*(" + frequency + ")):s=44100:d=" + seconds + "\" \"" + file + "\"";
        }

        /// <summary>
        /// The catalogue tracks matching a compressed fingerprint, with their share of equal bits.
        /// </summary>
        public static IEnumerable<KeyValuePair<XElement, double>> Match(string print)
        {
            uint[] fp = Decode(print);
            foreach (KeyValuePair<XElement, uint[]> reference in References)
            {
                int n = Math.Min(fp.Length, reference.Value.Length), different = 0;
                for (int i = 0; i < n; i++)
                {
                    for (uint x = fp[i] ^ reference.Value[i]; x != 0; x &= x - 1) different++;
                }
                double score = n == 0 ? 0 : 1 - different / (32.0 * n);
                if (score >= Threshold) yield return new KeyValuePair<XElement, double>(reference.Key, score);
            }
        }

        /// <summary>
        /// Chromaprint's compressed fingerprint: byte 0 the algorithm, bytes 1-3 the item count
        /// (big-endian), then 3-bit codes packed from the least significant bit, then 5-bit codes
        /// from the next whole byte. Each item is XORed with the previous one; its set bits are
        /// written as distances from the previous set bit (1-6, or 7 plus the next 5-bit code),
        /// and a 0 ends the item.
        /// </summary>
        static uint[] Decode(string print)
        {
            string base64 = print.Replace('-', '+').Replace('_', '/');
            byte[] data = Convert.FromBase64String(base64.PadRight((base64.Length + 3) / 4 * 4, '='));
            uint[] fp = new uint[(data[1] << 16) | (data[2] << 8) | data[3]];
            List<int> codes = new List<int>();
            int pos = 32;
            for (int ends = 0; ends < fp.Length; pos += 3)
            {
                codes.Add(Bits(data, pos, 3));
                if (codes[codes.Count - 1] == 0) ends++;
            }
            pos = (pos + 7) / 8 * 8;
            int item = 0, bit = 0;
            uint value = 0;
            foreach (int code in codes)
            {
                if (code == 0)
                {
                    fp[item] = (item > 0 ? fp[item - 1] : 0) ^ value;
                    item++;
                    value = 0;
                    bit = 0;
                    continue;
                }
                bit += code;
                if (code == 7)
                {
                    bit += Bits(data, pos, 5);
                    pos += 5;
                }
                value |= 1u << (bit - 1);
            }
            return fp;
        }

        static int Bits(byte[] data, int pos, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++, pos++)
            {
                value |= ((data[pos >> 3] >> (pos & 7)) & 1) << i;
            }
            return value;
        }

        static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
