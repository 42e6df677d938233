// Stand-in for the maker's shared CommonAPI.dll (kept on the bench in ..\Common\), with only the
// two members that USBForm calls.
using System;
using System.Drawing;
using System.IO;

namespace CommonAPI
{
    public static class Common
    {
        /// <summary>
        /// Appends one line (time, section, title, detail) to the log file, creating it when missing.
        /// </summary>
        public static void WriteLogFile(string logFile, string section, string title, string detail)
        {
            File.AppendAllText(logFile, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [" + section + "] " + title + ": " + detail + Environment.NewLine);
        }

        /// <summary>
        /// Decimal Win32 colour text (0x00BBGGRR) to an opaque Color, so 16777215 is white and 255 red.
        /// </summary>
        public static Color GetColor(string text)
        {
            return ColorTranslator.FromWin32(Convert.ToInt32(text));
        }
    }
}
