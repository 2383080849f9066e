using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;

namespace Meltazo
{
    /// <summary>
    /// Meltazo helpers: themes, product switches, registry settings and resources.
    /// </summary>
    public class MeltazoUtil
    {
        public const String MalThemeGamma = "Gamma";
        public const String MalThemeRed = "Red";
        public const String MalThemeBlue = "Blue";

        public static Boolean SupportUIGeneration2()
        {
            return GetProductSwitch("UIGeneration2");
        }

        public static Boolean AddMeltazoMORBCard()
        {
            return GetProductSwitch("AddMORBCard");
        }

        /// <summary>
        /// Reads a string value under HKEY_CURRENT_USER\APath; ADefault when the key or value is missing.
        /// </summary>
        public static String GetCurrentUserRegistryKey(String APath, String AKey, String ADefault)
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(APath))
            {
                return (regKey == null) ? ADefault : regKey.GetValue(AKey, ADefault).ToString();
            }
        }

        public static void SetCurrentUserRegistryKey(String APath, String AKey, String AValue)
        {
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(APath))
            {
                regKey.SetValue(AKey, AValue);
            }
        }

        public static String GetRegistrySettingsPath(String AHardwareID)
        {
            return @"Software\Meltazo\" + AHardwareID;
        }

        /// <summary>
        /// The ImageSource of the ImageBrush under AKey in the application's resources, or null.
        /// </summary>
        public static ImageSource GetResourceImageBrush(String AKey)
        {
            if (Application.Current == null)
                return null;
            ImageBrush brushImage = Application.Current.TryFindResource(AKey) as ImageBrush;
            return (brushImage != null) ? brushImage.ImageSource : null;
        }

        public static Style GetResourceStyle(String AKey)
        {
            return (Application.Current != null) ? Application.Current.TryFindResource(AKey) as Style : null;
        }

        /// <summary>
        /// A switch in section General of the product file that LoadProductInfo reads; on only for "1".
        /// </summary>
        private static Boolean GetProductSwitch(String AKey)
        {
            String strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Util.GetAppExeNameWithoutExt() + ".dat");
            return (Util.GetIniFileString(strPath, "General", AKey, "0") == "1");
        }
    }
}
