/*
 * These tests write a product file beside the test assembly through ProductFile, load it into
 * ProductInfo and check what ProductInfo and App.AppID report. ProductFile.Load also asserts that
 * LoadProductInfo succeeds and then calls SetApplicationVariables, while ProductFile.Write only
 * writes the file. ProductInfo keeps its product between loads, so a failed load leaves the
 * product from the last successful one. The tests share that state, the product file and
 * App.AppID, which is why the assembly turns off parallel test runs.
 */
using System;
using Meltazo;
using Xunit;

namespace Meltazo.Tests
{
    public class ProductInfoTests
    {
        private const String GUIDMercury = "CE445A55-295B-406C-B311-E61CEA2E270A";
        private const String GUIDU2 = "E7D71418-3AF6-4848-8803-2082AC65E82A";
        private const String GUIDApollo8 = "3E430A04-F545-4F3D-BCB4-400F8525FC1D";

        /// <summary>
        /// Only Write is used here, so the test expects LoadProductInfo alone to set App.AppID.
        /// </summary>
        [Fact]
        public void KnownGUIDIdentifiesProduct()
        {
            // Section and key names match whatever their case, and values are trimmed.
            ProductFile.Write("[general]", " softwareid = SW-7 ", "[SETTINGS]", ProductFile.KeyLine.ToLower() + " " + GUIDMercury + " ");
            Assert.True(ProductInfo.LoadProductInfo());
            Assert.Equal(MeltazoProductID.Mercury, ProductInfo.GetMeltazoProductID());
            Assert.Equal("Sound Blaster Z-Series Control Panel", App.AppID);
            Assert.Equal(GUIDMercury, ProductInfo.GetAppGUID());
            Assert.Equal(CTGetPdtLibrary.CTSSF_SBZSeriesControlPanel, ProductInfo.GetSupportedSoftwareFlag());
            Assert.Equal("SW-7", ProductInfo.GetSoftwareID());
        }

        [Fact]
        public void UnknownOrEmptyGUIDKeepsEarlierProduct()
        {
            ProductFile.Load("[Settings]", ProductFile.KeyLine + GUIDU2);
            // An unknown GUID, an empty value and the known U2 GUID in lowercase each make
            // LoadProductInfo return false. The key is matched whatever its case, but the GUID
            // value is not, and the U2 product loaded above stays in every field.
            foreach (String strGUID in new String[] { "00000000-0000-0000-0000-000000000000", "", GUIDU2.ToLower() })
            {
                ProductFile.Write("[Settings]", ProductFile.KeyLine + strGUID);
                Assert.False(ProductInfo.LoadProductInfo());
                Assert.Equal(MeltazoProductID.U2, ProductInfo.GetMeltazoProductID());
                Assert.Equal("Sound Blaster Omni Control Panel", App.AppID);
                Assert.Equal(GUIDU2, ProductInfo.GetAppGUID());
                Assert.Equal(CTGetPdtLibrary.CTSSF_SBU2ControlPanel, ProductInfo.GetSupportedSoftwareFlag());
            }
        }

        [Fact]
        public void AddMORBCardAddsMORBFlag()
        {
            // AddMORBCard is on only for the value "1". It ORs the MORB bit into the U2 flag
            // instead of replacing it.
            ProductFile.Load("[Settings]", ProductFile.KeyLine + GUIDU2, "[General]", "AddMORBCard=1");
            Assert.Equal(CTGetPdtLibrary.CTSSF_SBU2ControlPanel | CTGetPdtLibrary.CTSSF_SBMORBControlPanel, ProductInfo.GetSupportedSoftwareFlag());
        }

        [Fact]
        public void FeaturesFollowProductGroup()
        {
            ProductFile.Load("[Settings]", ProductFile.KeyLine + GUIDU2);
            Assert.True(ProductInfo.IsUSBProduct());
            Assert.True(ProductInfo.IsCreativeProduct());
            Assert.False(ProductInfo.ShowMainWindowTitle());
            Assert.True(ProductInfo.AllowImportExportProfile());
            Assert.True(ProductInfo.SupportAppProfile());
            Assert.Equal(MeltazoUtil.MalThemeRed, ProductInfo.GetDefaultTheme());

            // Loading Apollo8 after U2 replaces every answer, so each product group is checked
            // from a fresh load.
            ProductFile.Load("[Settings]", ProductFile.KeyLine + GUIDApollo8);
            Assert.False(ProductInfo.IsUSBProduct());
            Assert.False(ProductInfo.IsCreativeProduct());
            Assert.True(ProductInfo.ShowMainWindowTitle());
            Assert.False(ProductInfo.AllowImportExportProfile());
            Assert.True(ProductInfo.StartAppWithMiniView());
            Assert.Equal(MeltazoUtil.MalThemeBlue, ProductInfo.GetDefaultTheme());
        }

        [Fact]
        public void UIGeneration2SwitchTurnsOnGammaUI()
        {
            // The same U2 product that supports app profiles and uses the red theme above switches
            // to the Gamma theme and loses app profiles once UIGeneration2=1.
            ProductFile.Load("[Settings]", ProductFile.KeyLine + GUIDU2, "[General]", "UIGeneration2=1");
            Assert.True(ProductInfo.IsUIGeneration2());
            Assert.Equal(MeltazoUtil.MalThemeGamma, ProductInfo.GetDefaultTheme());
            Assert.False(ProductInfo.SupportAppProfile());
        }
    }
}
