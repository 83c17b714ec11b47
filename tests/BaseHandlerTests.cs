/*
 * Tests BaseHandler.RWBaseFile, which reads a TFT base file and writes lp-cjk-base.bin into the
 * given folder. MakeBase writes an input whose sixteen font blocks lie in reverse order and
 * returns the exact bytes the output must hold, so each test compares whole files. One test checks
 * the reordered output and that no handle to it stays open. The other checks that a missing font
 * name yields no output, and that a missing input throws while an older output stays untouched.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace CJK_EAS_TFT.Tests
{
    public class BaseHandlerTests
    {
        private static readonly string[] sFontNames =
        {
            "Arial-6", "Arial-8", "Arial-10", "Arial-12", "Arial-14", "Arial-16", "Arial-24", "Arial-32",
            "cjk-6", "cjk-8", "cjk-10", "cjk-12", "cjk-14", "cjk-16", "cjk-24", "cjk-32"
        };

        /// <summary>
        /// Writes a TFT base without sMissing's name, its blocks stored in reverse, and returns
        /// the lp-cjk-base.bin that must be made from it: the header with all sixteen pointers
        /// rewritten, then the sixteen blocks in name order.
        /// </summary>
        private static byte[] MakeBase(string sFile, string sMissing)
        {
            byte[] btHeader = new byte[1144];
            uint uiPos = 1144;
            // Blocks are laid out from font 15 down to 0, each 20 + 3 * i bytes long, so font 15
            // starts at 1144 and font 0 at 1144 + 660 = 1804. A skipped name still advances uiPos,
            // so its block stays in the file.
            for (int i = 15; i >= 0; i--)
            {
                if (sFontNames[i] != sMissing)
                {
                    PackFiles.PutName(btHeader, 16 + 64 * i, sFontNames[i], uiPos + 0x81000000);
                }
                uiPos += (uint)(20 + 3 * i);
            }
            File.WriteAllBytes(sFile, btHeader.Concat(Enumerable.Range(0, 16).Reverse().SelectMany(i => PackFiles.Block(i, 20 + 3 * i))).ToArray());

            // In the expected output the blocks follow name order, so font 0 moves to 1144 and
            // font 15 to 1144 + 615 = 1759.
            uiPos = 1144;
            for (int i = 0; i < 16; i++)
            {
                PackFiles.PutPointer(btHeader, 16 + 64 * i, uiPos + 0x81000000);
                uiPos += (uint)(20 + 3 * i);
            }
            return btHeader.Concat(Enumerable.Range(0, 16).SelectMany(i => PackFiles.Block(i, 20 + 3 * i))).ToArray();
        }

        [Fact]
        public void RWBaseFileCopiesHeaderAndAllBlocksWithNewPointers()
        {
            string sFolder = PackFiles.NewFolder();
            byte[] btExpected = MakeBase(Path.Combine(sFolder, "base.bin"), null);

            new BaseHandler().RWBaseFile(Path.Combine(sFolder, "base.bin"), sFolder);

            Assert.Equal(btExpected, File.ReadAllBytes(Path.Combine(sFolder, "lp-cjk-base.bin")));
            // Opening with FileShare.None fails if RWBaseFile left the output open.
            new FileStream(Path.Combine(sFolder, "lp-cjk-base.bin"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        [Fact]
        public void RWBaseFileLeavesNoOutputWhenANameIsMissingAndKeepsItWhenTheBaseIs()
        {
            string sFolder = PackFiles.NewFolder();
            MakeBase(Path.Combine(sFolder, "base.bin"), "cjk-10");

            new BaseHandler().RWBaseFile(Path.Combine(sFolder, "base.bin"), sFolder);

            Assert.False(File.Exists(Path.Combine(sFolder, "lp-cjk-base.bin")));

            File.WriteAllBytes(Path.Combine(sFolder, "lp-cjk-base.bin"), new byte[] { 1, 2, 3 });
            Assert.Throws<FileNotFoundException>(() => new BaseHandler().RWBaseFile(Path.Combine(sFolder, "none.bin"), sFolder));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(sFolder, "lp-cjk-base.bin")));
        }
    }
}
