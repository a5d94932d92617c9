using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DipolCalculator
{
    public static class CCommon
    {

        /// <summary>
        /// Win32 volume query. Only the serial number output is used; the label and file-system
        /// buffers are filled but then ignored.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
        private static extern long GetVolumeInformation(
                                   string PathName,
                                   StringBuilder VolumeNameBuffer,
                                   UInt32 VolumeNameSize,
                                   ref UInt32 VolumeSerialNumber,
                                   ref UInt32 MaximumComponentLength,
                                   ref UInt32 FileSystemFlags,
                                   StringBuilder FileSystemNameBuffer,
                                   UInt32 FileSystemNameSize);

        /// <summary>
        /// Returns the volume serial as an unsigned decimal string. Expects a bare drive letter,
        /// such as "E"; ":\" is appended to it. The call's return value is not checked, so on
        /// failure the result is "0".
        /// </summary>
        public static string GetVolumeSerial(string strDriveLetter)
        {
            /// <summary>
            /// liest die Seriennummer des Laufwerkes (Stick, HD ...)
            /// </summary>
            /// <param name="strDriveLetter">Laufwerksbuschstabe des zu prüfenden Laufwerkes bsp."E" </param>
            /// <returns> Seriennummer 
            
            uint serNum = 0;
            uint maxCompLen = 0;
            StringBuilder VolLabel = new StringBuilder(256); // Label
            UInt32 VolFlags = new UInt32();
            StringBuilder FileSystemName = new StringBuilder(256); // File System Name
            string driveLetter = strDriveLetter + ":\\";
            long ret = GetVolumeInformation(driveLetter, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FileSystemName,(UInt32)FileSystemName.Capacity);
            return Convert.ToString(serNum);
        }


        private static string s0 = "A5X901BC263F847";
        /// <summary>
        /// Both the encoded key and the decoded key may contain only characters from s0. Their
        /// positions are counted modulo this length.
        /// </summary>
        private static int nmax = s0.Length;
        
        /// <summary>
        /// Moves each character n places along s0, wrapping around. For example, with length 15 and
        /// n = -7, the character at position 2 becomes the one at 2-7+15 = 10. A single wrap is
        /// applied, so n must lie between -nmax and nmax. Stops at the first character not in s0
        /// and returns what has been built so far.
        /// </summary>
        private static string kodieren(string s, int n)
        {
            /// <summary>
            /// kodiert den Schlüssel (Seriennummer)
            /// </summary>
            /// <param name="s">Schlüssel der kodiert wird</param>
            /// <param name="n">Offset der verwendeten Liste</param>
            /// <returns> kodierten Schlüssel als String 
            
            string s2 = "";
            for (int i = 0; i < s.Length; i++)
            {
                // Also handles the trailing line break a key file may end with, since that
                // character is not in s0 and stops the loop.
                char c = s.Substring(i)[0];
                int pos = s0.IndexOf(c);
                if (pos == -1) break;
                int i2 = pos + n; if (i2 >= nmax) i2 -= nmax; if (i2 < 0) i2 += nmax;
                c = s0.Substring(i2)[0];
                s2 += c;
            }
            return s2;
        }
        
        /// <summary>
        /// Licence check. Decodes the key file that sits one directory above the exe and compares
        /// it with the serial of the drive the exe is started from. The comparison is exact and
        /// case-sensitive.
        /// </summary>
        public static bool setJWD()
        {   /// <summary>
            /// liest die Schlüsseldatei Form1.jwd aus dem übergeordneten Ordner der ausgeführten exe
            /// beide Schlüssel[Form1.jwd und GetVolumeSerial des Startlaufwerkes] werden verglichen 
            /// werden sie als gleich erkannt ist das Programm für diesen Benutzer freigeschaltet!!
            /// </summary>
            /// <returns> true bei vergleichuing i.O. sonst false! 
            
            string sPath, skey, key, sCode;
            skey = ""; key = ""; sCode = "";
            DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
            // Parent directory: this throws if the exe runs from a drive root, where Parent is
            // null.
            sPath = di.Parent.FullName;
            try
            {
                 // The reader is not disposed, so the file stays open until it is collected.
                 System.IO.StreamReader myFile = File.OpenText(sPath + "\\Form1.jwd");
                 skey = myFile.ReadToEnd();
            }
            catch (System.Exception)
            {
                MessageBox.Show("Schlüsseldatei Form1.jwd nicht gefunden!");
            }
            key = kodieren(skey, -7);
            // The drive letter is taken from the first character of the startup path. This assumes
            // a path like "C:\...", not a UNC path.
            sCode = GetVolumeSerial(Application.StartupPath.Substring(0, 1));
            if (sCode == key) return true; else return false;
        }
    }
}
