// Stands in for the MediaInfoLib wrapper of the MediaInfo library: a thin P/Invoke over
// Debian's libmediainfo.so.0 (package libmediainfo0v5), with only the members InfoMedia.cs calls.
using System;
using System.Runtime.InteropServices;

namespace MediaInfoLib
{
    public enum StreamKind
    {
        General,
        Video,
        Audio,
        Text,
        Other,
        Image,
        Menu
    }

    public class MediaInfo
    {
        // The A functions take char*: Mono marshals strings as UTF-8, the CharSet set below.
        [DllImport("libmediainfo.so.0")]
        private static extern IntPtr MediaInfoA_New();
        [DllImport("libmediainfo.so.0")]
        private static extern IntPtr MediaInfoA_Open(IntPtr Handle, string FileName);
        [DllImport("libmediainfo.so.0")]
        private static extern IntPtr MediaInfoA_Get(IntPtr Handle, IntPtr StreamKind, IntPtr StreamNumber, string Parameter, IntPtr KindOfInfo, IntPtr KindOfSearch);
        [DllImport("libmediainfo.so.0")]
        private static extern IntPtr MediaInfoA_Option(IntPtr Handle, string Option, string Value);
        [DllImport("libmediainfo.so.0")]
        private static extern void MediaInfoA_Close(IntPtr Handle);
        [DllImport("libmediainfo.so.0")]
        private static extern void MediaInfoA_Delete(IntPtr Handle);

        private IntPtr Handle;

        static MediaInfo()
        {
            MediaInfoA_Option(IntPtr.Zero, "CharSet", "UTF-8");
        }

        public MediaInfo()
        {
            Handle = MediaInfoA_New();
        }

        // The native handle goes with the object.
        ~MediaInfo()
        {
            MediaInfoA_Delete(Handle);
        }

        /// <summary>
        /// 1 when the file was opened, 0 otherwise.
        /// </summary>
        public int Open(string FileName)
        {
            return (int)MediaInfoA_Open(Handle, FileName);
        }

        /// <summary>
        /// The text value of Parameter (e.g. "Comment") in the given stream; "" when absent.
        /// </summary>
        public string Get(StreamKind StreamKind, int StreamNumber, string Parameter)
        {
            // KindOfInfo 1 = Info_Text, KindOfSearch 0 = Info_Name.
            return Marshal.PtrToStringAnsi(MediaInfoA_Get(Handle, (IntPtr)StreamKind, (IntPtr)StreamNumber, Parameter, (IntPtr)1, (IntPtr)0));
        }

        /// <summary>
        /// Closes the opened file.
        /// </summary>
        public void Close()
        {
            MediaInfoA_Close(Handle);
        }
    }
}
