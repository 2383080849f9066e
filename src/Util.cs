using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace Meltazo
{
    /// <summary>
    /// General helpers: debug output, the program's name, ini files and launching programs.
    /// </summary>
    public class Util
    {
        public static void PrintDebug(String AMessage)
        {
            Debug.WriteLine(AMessage);
        }

        /// <summary>
        /// The running executable's name without extension. A host without an entry assembly,
        /// such as a test runner, gets this assembly's name.
        /// </summary>
        public static String GetAppExeNameWithoutExt()
        {
            Assembly asmApp = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return Path.GetFileNameWithoutExtension(asmApp.Location);
        }

        /// <summary>
        /// Reads a value the way GetPrivateProfileString does: section and key match whatever their
        /// case, the value is trimmed, and ADefault comes back when the file, section or key is missing.
        /// </summary>
        public static String GetIniFileString(String AFilePath, String ASection, String AKey, String ADefault)
        {
            if (!File.Exists(AFilePath))
                return ADefault;
            List<String> lstLines = new List<String>(File.ReadAllLines(AFilePath, Encoding.Default));
            int nInsertAt;
            int nKeyLine = FindIniKey(lstLines, ASection, AKey, out nInsertAt);
            if (nKeyLine < 0)
                return ADefault;
            String strLine = lstLines[nKeyLine];
            return strLine.Substring(strLine.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Writes a value the way WritePrivateProfileString does: the key is updated in place, or added
        /// with its section where needed. The file keeps its encoding, so a UTF-16 file stays UTF-16.
        /// </summary>
        public static void WriteIniFileString(String AFilePath, String ASection, String AKey, String AValue)
        {
            List<String> lstLines = new List<String>();
            Encoding encFile = Encoding.Default;
            if (File.Exists(AFilePath))
            {
                using (StreamReader rdFile = new StreamReader(AFilePath, Encoding.Default, true))
                {
                    String strLine;
                    while ((strLine = rdFile.ReadLine()) != null)
                        lstLines.Add(strLine);
                    encFile = rdFile.CurrentEncoding;
                }
            }
            String strKeyLine = AKey + "=" + AValue;
            int nInsertAt;
            int nKeyLine = FindIniKey(lstLines, ASection, AKey, out nInsertAt);
            if (nKeyLine >= 0)
                lstLines[nKeyLine] = strKeyLine;
            else if (nInsertAt >= 0)
                lstLines.Insert(nInsertAt, strKeyLine);
            else
            {
                lstLines.Add("[" + ASection + "]");
                lstLines.Add(strKeyLine);
            }
            File.WriteAllLines(AFilePath, lstLines, encFile);
        }

        /// <summary>
        /// Starts the program and returns at once. Exceptions from the start reach the caller.
        /// </summary>
        public static void LaunchProcess(String AFilePath, String AArguments)
        {
            ProcessStartInfo psiLaunch = new ProcessStartInfo(AFilePath, AArguments);
            psiLaunch.UseShellExecute = false;
            Process.Start(psiLaunch);
        }

        /// <summary>
        /// Returns the line of AKey in ASection, or -1. AInsertAt is the line after the section's last
        /// entry, or -1 when the section is missing.
        /// </summary>
        private static int FindIniKey(List<String> ALines, String ASection, String AKey, out int AInsertAt)
        {
            AInsertAt = -1;
            bool bInSection = false;
            for (int i = 0; i < ALines.Count; i++)
            {
                String strLine = ALines[i].Trim();
                if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                {
                    bInSection = String.Equals(strLine.Substring(1, strLine.Length - 2).Trim(), ASection, StringComparison.OrdinalIgnoreCase);
                    if (bInSection)
                        AInsertAt = i + 1;
                }
                else if (bInSection && (strLine != ""))
                {
                    AInsertAt = i + 1;
                    int nEquals = strLine.IndexOf('=');
                    if ((nEquals > 0) && String.Equals(strLine.Substring(0, nEquals).Trim(), AKey, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
            }
            return -1;
        }
    }
}
