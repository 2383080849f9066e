using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace Meltazo
{
    public class ProductUtil
    {
        /// <summary>
		/// Retrieves information about the current user data folder.  This is implmement as a shell api to provide backward compatibility.
		/// No special Meltazo structure is expected as the result is very pure.  Use this implementation instead of Meltazo SDK implementation for now.
		/// </summary>
		/// <param name="hwndOwner">ignored</param>
		/// <param name="nFolder"><see cref="SpecialFolderCSIDL" /> of the folder to look for</param>
		/// <param name="hToken">ignored</param>
		/// <param name="dwFlags">ignored</param>
		/// <param name="pszPath">StringBuilder for the result</param>
        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath")]
        private static extern int SHGetFolderPath(
            IntPtr hwndOwner,
            int nFolder,
            IntPtr hToken,
            uint dwFlags,
            [Out] StringBuilder pszPath);

        private enum SpecialFolderCSIDL
        {
            CSIDL_DESKTOP = 0,
            CSIDL_INTERNET = 1,
            CSIDL_PROGRAMS = 2,
            CSIDL_CONTROLS = 3,
            CSIDL_PRINTERS = 4,
            CSIDL_PERSONAL = 5,
            CSIDL_FAVORITES = 6,
            CSIDL_STARTUP = 7,
            CSIDL_RECENT = 8,
            CSIDL_SENDTO = 9,
            CSIDL_BITBUCKET = 10,
            CSIDL_STARTMENU = 11,
            CSIDL_DESKTOPDIRECTORY = 16,
            CSIDL_DRIVES = 17,
            CSIDL_NETWORK = 18,
            CSIDL_NETHOOD = 19,
            CSIDL_FONTS = 20,
            CSIDL_TEMPLATES = 21,
            CSIDL_COMMON_STARTMENU = 22,
            CSIDL_COMMON_PROGRAMS = 23,
            CSIDL_COMMON_STARTUP = 24,
            CSIDL_COMMON_DESKTOPDIRECTORY = 25,
            CSIDL_APPDATA = 26,
            CSIDL_PRINTHOOD = 27,
            CSIDL_LOCAL_APPDATA = 28,
            CSIDL_ALTSTARTUP = 29,
            CSIDL_COMMON_ALTSTARTUP = 30,
            CSIDL_COMMON_FAVORITES = 31,
            CSIDL_INTERNET_CACHE = 32,
            CSIDL_COOKIES = 33,
            CSIDL_HISTORY = 34,
            CSIDL_COMMON_APPDATA = 35,
            CSIDL_WINDOWS = 36,
            CSIDL_SYSTEM = 37,
            CSIDL_PROGRAM_FILES = 38,
            CSIDL_MYPICTURES = 39,
            CSIDL_PROFILE = 40,
            CSIDL_SYSTEMX86 = 41,
            CSIDL_PROGRAM_FILESX86 = 42,
            CSIDL_PROGRAM_FILES_COMMON = 43,
            CSIDL_PROGRAM_FILES_COMMONX86 = 44,
            CSIDL_COMMON_TEMPLATES = 45,
            CSIDL_COMMON_DOCUMENTS = 46,
            CSIDL_COMMON_ADMINTOOLS = 47,
            CSIDL_ADMINTOOLS = 48,
            CSIDL_CONNECTIONS = 49,
            CSIDL_CDBURN_AREA = 59
        }

		/// <summary>
		/// Run the CALNONO Patch executable
		/// This will only open the exe when related Calnono product is install
		/// exe filename:CTDM1.exe
		/// </summary>
		public static void RunCalnonoPatch(String AEndpointID)
		{
			// Only the Uoke product runs the patch; for any other product this method does
			// nothing.
			if (ProductInfo.GetMeltazoProductID() == MeltazoProductID.Uoke)
			{
				// The patch runs at most once per endpoint ID. Success is not checked, so the
				// endpoint is marked done even if the launch fails.
				if (CheckIfRunCalnonoPatch(AEndpointID))
				{
					string strCalnonoPatchPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CTDM1.exe");
					Util.LaunchProcess(strCalnonoPatchPath, "DM-1");
					// The marker is written after the launch. If the launch throws, nothing is
					// recorded and the patch is tried again next time.
					SetDoNotRunCalnonoPatch(AEndpointID);
				}
			}
		}

        /// <summary>
        /// Run if there is no key name and value "1" with the endpoint id under /DM-1/ in ini.
        /// Please see method RunCalnonoPatch for more detail.
        /// </summary>
		private static bool CheckIfRunCalnonoPatch(String AEndpointID)
		{
			// A missing ini file means no endpoint has been patched yet, so the patch must run.
			bool bNeedRunPatch = true;
			String strPath = GetCalnonoPatchFilename();
			if (File.Exists(strPath))
			{
			    String strVal = Util.GetIniFileString(strPath, "DM-1", AEndpointID, "");
			    // Only the exact value "1" suppresses the patch. An absent key returns the empty
			    // default, and any other value also lets the patch run.
			    bNeedRunPatch = (strVal != "1");
			}
			return bNeedRunPatch;
		}

        /// <summary>
        /// Set the key in /DM-1/ with name of endpoint id and value of "1".
        /// Please refer to mtd RunCalnonoPatch for more detail
        /// </summary>
		private static void SetDoNotRunCalnonoPatch(String AEndpointID)
		{
			String strPath = GetCalnonoPatchFilename();
			// The file is created empty with Unicode encoding before the first write, so the ini
			// write that follows stores its text as UTF-16.
			if (!File.Exists(strPath))
			{
				String strDir = Path.GetDirectoryName(strPath);
				if (!Directory.Exists(strDir))
				{
					// CreateDirectory also creates any missing parent folders, so the nested
					// vendor folder can be built in one call.
					Directory.CreateDirectory(strDir);
				}
				StreamWriter wr = new StreamWriter(strPath, false, Encoding.Unicode);
				wr.Close();
			}
			Util.WriteIniFileString(strPath, "DM-1", AEndpointID, "1");
		}

        /// <summary>
        /// Get file path of USB_VID_041E_PID_322B.ini
        /// Source: MapProductIdToModelName from meltazo core
        /// </summary> 
		private static String GetCalnonoPatchFilename()
		{
			// In a verbatim string the doubled backslash stays as two characters, so the combined
			// path holds "\\". Windows treats the repeated separator as one.
			String strDirectory = Path.Combine(GetSpecialFolder(SpecialFolderCSIDL.CSIDL_COMMON_DOCUMENTS)
				, @"Creative\\Sound Blaster R3_A6U Control Panel");
			return Path.Combine(strDirectory, "USB_VID_041E_PID_322B.ini");
		}

        /// <summary>
        /// Get special folder "CSIDL_COMMON_DOCUMENTS",
        /// which is "C:\Users\Public\Documents\"
        /// Source: meltazo core
        /// </summary>
		private static String GetSpecialFolder(SpecialFolderCSIDL folder)
		{
			// The buffer has 260 characters because SHGetFolderPath needs a MAX_PATH-sized buffer.
			// The HRESULT is ignored, so if the call fails the result may be empty and the ini
			// path becomes relative.
			StringBuilder sb = new StringBuilder(260); // MAX_PATH
			SHGetFolderPath(IntPtr.Zero, (int)folder, IntPtr.Zero, 0, sb);
			return sb.ToString();
		}
    }
}
