/*
 * Tests EASCJKUpdater.HandleCJKEASRequest, which reads Firmware/lp-lcd-cjk.bin from a Praxis
 * folder, builds Setup/CJKEAS/lp-lcd-base.bin from it and then calls a plugin method: ForceGenOnly
 * for GenOnly and DynamicLPGen for SmartGen. MakeDefaultPack writes a pack whose blocks are stored
 * out of name order and returns the base expected from it. Run captures console output so the
 * tests can see which plugin method was called and any error text. The cases cover building a
 * base, keeping an existing one, having no pack, a missing name and a locked pack, each test in
 * its own temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace CJK_EAS_TFT.Tests
{
    public class EASCJKUpdaterTests
    {
        private static readonly string[] sFontNames = { "lop-8", "lop-16", "lop-32", "lop_alt-16" };
        private static readonly int[] iFontSizes = { 100, 200, 300, 50 };

        /// <summary>
        /// Writes Firmware/lp-lcd-cjk.bin into the Praxis folder, without sMissing's font or pack
        /// name, and returns the base that must be built from it: the header with the four
        /// pointers rewritten, then the 8, 16 and 32 point blocks.
        /// </summary>
        private static byte[] MakeDefaultPack(string sPraxis, string sMissing)
        {
            byte[] btHeader = new byte[512];
            if (sMissing != "lp-lcd-cjk.bin")
            {
                Encoding.ASCII.GetBytes("lp-lcd-cjk.bin\0").CopyTo(btHeader, 400);
            }
            btHeader[393] = 2; // offset 2 * 16 = 32
            int[] iStoredOrder = { 2, 3, 0, 1 };
            uint[] uiStarts = new uint[4];
            // Blocks are stored as lop-32, lop_alt-16, lop-8, lop-16, so they start at 512, 812,
            // 862 and 962, and each name's pointer is its start plus 32: 544, 844, 894 and 994.
            uint uiPos = 512;
            foreach (int i in iStoredOrder)
            {
                uiStarts[i] = uiPos;
                uiPos += (uint)iFontSizes[i];
            }
            for (int i = 0; i < 4; i++)
            {
                if (sFontNames[i] != sMissing)
                {
                    PackFiles.PutName(btHeader, 64 + 64 * i, sFontNames[i], uiStarts[i] + 32);
                }
            }
            Directory.CreateDirectory(Path.Combine(sPraxis, "Firmware"));
            File.WriteAllBytes(Path.Combine(sPraxis, "Firmware", "lp-lcd-cjk.bin"),
                btHeader.Concat(iStoredOrder.SelectMany(i => PackFiles.Block(i, iFontSizes[i]))).ToArray());

            // The base keeps only the 8, 16 and 32 point blocks, in name order from 512, giving
            // 544, 644 and 844. lop_alt-16's block is dropped, and its pointer becomes 1112 + 32 =
            // 1144, just past the last kept block.
            uint[] uiNewPointers = { 544, 644, 844, 1144 };
            for (int i = 0; i < 4; i++)
            {
                PackFiles.PutPointer(btHeader, 64 + 64 * i, uiNewPointers[i]);
            }
            return btHeader.Concat(new[] { 0, 1, 2 }.SelectMany(i => PackFiles.Block(i, iFontSizes[i]))).ToArray();
        }

        private static string Run(string sPraxis, EASOptions eOption)
        {
            // The finally restores the real writer even when the request throws.
            TextWriter twConsole = Console.Out;
            StringWriter swOutput = new StringWriter();
            Console.SetOut(swOutput);
            try
            {
                new EASCJKUpdater { PraxisFolderLoc = sPraxis }.HandleCJKEASRequest((int)eOption);
            }
            finally
            {
                Console.SetOut(twConsole);
            }
            return swOutput.ToString();
        }

        private static string BaseFile(string sPraxis)
        {
            return Path.Combine(sPraxis, "Setup", "CJKEAS", "lp-lcd-base.bin");
        }

        [Fact]
        public void GenOnlyBuildsBaseFromDefaultPackAndCallsPlugin()
        {
            string sPraxis = PackFiles.NewFolder();
            byte[] btExpected = MakeDefaultPack(sPraxis, null);

            string sOutput = Run(sPraxis, EASOptions.GenOnly);

            Assert.Equal(btExpected, File.ReadAllBytes(BaseFile(sPraxis)));
            Assert.Contains("CJKEASPlugin stand-in: ForceGenOnly(" + sPraxis + ")", sOutput);
            new FileStream(BaseFile(sPraxis), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        [Fact]
        public void SetupKeepsExistingBaseAndMakesNoneWithoutDefaultPack()
        {
            string sPraxis = PackFiles.NewFolder();
            MakeDefaultPack(sPraxis, null);
            Directory.CreateDirectory(Path.Combine(sPraxis, "Setup", "CJKEAS"));
            File.WriteAllBytes(BaseFile(sPraxis), new byte[] { 1, 2, 3 });
            string sOutput = Run(sPraxis, EASOptions.SmartGen);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(BaseFile(sPraxis)));
            Assert.Contains("CJKEASPlugin stand-in: DynamicLPGen(" + sPraxis + ")", sOutput);

            string sEmpty = PackFiles.NewFolder();
            // With no Firmware pack, nothing is built and no plugin method runs.
            sOutput = Run(sEmpty, EASOptions.FullGen);
            Assert.False(File.Exists(BaseFile(sEmpty)));
            Assert.DoesNotContain("CJKEASPlugin", sOutput);
        }

        [Fact]
        public void MissingNameOrLockedPackMakesNoBaseAndNextGoodRunBuildsIt()
        {
            string sPraxis = PackFiles.NewFolder();
            // One folder is reused, so each MakeDefaultPack overwrites the last pack. Neither a
            // missing font name nor a missing pack name may produce a base or reach the plugin.
            foreach (string sMissing in new[] { "lop_alt-16", "lp-lcd-cjk.bin" })
            {
                MakeDefaultPack(sPraxis, sMissing);
                string sOutput = Run(sPraxis, EASOptions.GenOnly);
                Assert.False(File.Exists(BaseFile(sPraxis)));
                Assert.DoesNotContain("CJKEASPlugin", sOutput);
            }

            byte[] btExpected = MakeDefaultPack(sPraxis, null);
            // While this handle is held with FileShare.None, the updater's read of the pack fails.
            // The run must report an error without throwing and leave no base behind.
            using (new FileStream(Path.Combine(sPraxis, "Firmware", "lp-lcd-cjk.bin"), FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.Contains("Error: ", Run(sPraxis, EASOptions.GenOnly));
                Assert.False(File.Exists(BaseFile(sPraxis)));
            }
            // Once the handle is closed, a SmartGen run builds the full base, so the failed runs
            // left nothing that blocks it.
            Run(sPraxis, EASOptions.SmartGen);
            Assert.Equal(btExpected, File.ReadAllBytes(BaseFile(sPraxis)));
        }
    }
}
