using System;
using System.Windows;

namespace Meltazo
{
    /// <summary>
    /// The program's start. A plain class rather than a WPF Application, so that the product
    /// setup runs without WPF.
    /// </summary>
    public class App
    {
        public static String AppID;

        [STAThread]
        public static void Main()
        {
            // LoadProductInfo first: SetApplicationVariables reads the product it sets.
            ProductInfo.LoadProductInfo();
            ProductInfo.SetApplicationVariables();
            ProductUtil.RunCalnonoPatch(new MeltazoControl().GetCurrentPlaybackEndpointID());
            RunMainWindow();
        }

        /// <summary>
        /// Kept apart from Main, so that everything before it runs where WPF does not.
        /// </summary>
        private static void RunMainWindow()
        {
            Application appMain = new Application();
            appMain.Resources = (ResourceDictionary)Application.LoadComponent(new Uri("/Meltazo;component/Skins/ProductArt.xaml", UriKind.Relative));
            Window wndMain = new Window();
            wndMain.Title = ProductInfo.ShowMainWindowTitle() ? AppID : "";
            appMain.Run(wndMain);
        }
    }
}
