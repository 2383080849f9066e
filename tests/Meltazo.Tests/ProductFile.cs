using System;
using System.IO;
using Meltazo;
using Xunit;

// ProductInfo, the registry and the device stand-in hold shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Meltazo.Tests
{
    /// <summary>
    /// Writes the product file that ProductInfo reads, beside the test assembly.
    /// </summary>
    static class ProductFile
    {
        public const String KeyLine = "6B18CF79-E415-44AF-A908-3641FB1A314E=";

        public static void Write(params String[] ALines)
        {
            String strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Util.GetAppExeNameWithoutExt() + ".dat");
            File.WriteAllLines(strPath, ALines);
        }

        public static void Load(params String[] ALines)
        {
            Write(ALines);
            Assert.True(ProductInfo.LoadProductInfo());
            ProductInfo.SetApplicationVariables();
        }
    }
}
