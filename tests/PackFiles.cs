using System;
using System.IO;
using System.Linq;
using System.Text;

namespace CJK_EAS_TFT.Tests
{
    /// <summary>
    /// Builds font packs by hand: a header holding UTF-16LE font names, each with its 32-bit
    /// pointer 40 bytes after the name's start, followed by the font blocks.
    /// </summary>
    static class PackFiles
    {
        public static string NewFolder()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "cjk-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }

        public static byte[] Block(int iSeed, int iLength)
        {
            return Enumerable.Range(0, iLength).Select(i => (byte)(iSeed * 37 + i)).ToArray();
        }

        public static void PutName(byte[] btHeader, int iPos, string sName, uint uiPointer)
        {
            byte[] btName = Encoding.Unicode.GetBytes(sName);
            Array.Copy(btName, 0, btHeader, iPos, btName.Length);
            PutPointer(btHeader, iPos, uiPointer);
        }

        public static void PutPointer(byte[] btHeader, int iNamePos, uint uiPointer)
        {
            BitConverter.GetBytes(uiPointer).CopyTo(btHeader, iNamePos + 40);
        }
    }
}
