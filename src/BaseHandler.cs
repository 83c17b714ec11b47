/*
 * Copies a binary base file into lp-cjk-base.bin while moving sixteen data blocks into one fixed
 * order. The first 1144 bytes (the header) are copied unchanged and searched for sixteen byte
 * patterns. Each pattern marks a slot 40 bytes further on, holding a 32-bit pointer; subtracting
 * 0x81000000 turns that pointer into an offset in the source. A block runs from its offset up to
 * the next larger offset, or to the end of the source, and the blocks are appended in a fixed
 * sequence. The same header slots in the output are then rewritten with running totals so that
 * they point at the blocks' new positions.
 */
using System.IO;

namespace CJK_EAS_TFT
{
    /// <summary>
    /// Its only state is the sixteen pattern arrays, held as instance fields, so RWBaseFile has to
    /// be called on an instance; nothing else is kept between calls.
    /// </summary>
    class BaseHandler
    {
        /// <summary>
        /// Reads the supplied base file, copies its header and font data into lp-cjk-base.bin in the destination folder
        /// and updates the font pointers of the new file.
        /// </summary>
        /// <param name="sFileBase">Supplied base file used for the font updates.</param>
        /// <param name="sFileDest">Destination path the file will be stored into (usually Temp folder).</param>
        public void RWBaseFile(string sFileBase, string sFileDest)
        {
            // The output name is fixed, so every call writes to the same file in the destination
            // folder.
            string sFontBinFileName = "lp-cjk-base.bin";
            // The source is opened without FileShare, so another handle holding the file open for
            // writing makes this throw.
            // It is opened before the output is created, so a missing source leaves an earlier
            // output untouched.
            BinaryReader brReader = new BinaryReader(new FileStream(sFileBase, FileMode.Open, FileAccess.Read));
            // FileMode.Create replaces any existing file of this name. The stream must also
            // support seeking, because pointer slots inside the already written header are
            // overwritten after the block data has been appended.
            FileStream fsDestBaseFile = new FileStream(Path.Combine(sFileDest, sFontBinFileName), FileMode.Create);
            BinaryWriter brWriter = new BinaryWriter(fsDestBaseFile);

            // Read some of the header information
            uint uiHeaderInfo = 1144;
            // The 1144-byte buffer has three roles. It is the only region searched for patterns,
            // it is the first part of the output, and its size is the output offset where the
            // first appended block starts.
            byte[] btHeaderInfo = new byte[uiHeaderInfo];
            // The header is copied byte for byte; only the sixteen pointer slots inside it are
            // changed later, in the output.
            brReader.Read(btHeaderInfo, 0, (int)uiHeaderInfo);
            brWriter.Write(btHeaderInfo, 0, (int)uiHeaderInfo);

            // Offset to subtract to properly retrieve the font pointer information
            uint iOffSetValue = 0x81000000;

            // Find Arial font headers
            uint iAriSixPtrLoc = 0;
            uint iAriEightPtrLoc = 0;
            uint iAriTenPtrLoc = 0;
            uint iAriTwelvePtrLoc = 0;
            uint iAriFourteenPtrLoc = 0;
            uint iAriSixteenPtrLoc = 0;
            uint iAriTwentyFourPtrLoc = 0;
            uint iAriThirtyTwoPtrLoc = 0;

            // Each location variable receives the header index where its pattern starts. A zero
            // left by a failed search is never used, because the check below returns first.
            uint iCjkSixPtrLoc = 0;
            uint iCjkEightPtrLoc = 0;
            uint iCjkTenPtrLoc = 0;
            uint iCjkTwelvePtrLoc = 0;
            uint iCjkFourteenPtrLoc = 0;
            uint iCjkSixteenPtrLoc = 0;
            uint iCjkTwentyFourPtrLoc = 0;
            uint iCjkThirtyTwoPtrLoc = 0;

            // Each call returns 1 and stores the index of the first occurrence, or returns -1 and
            // leaves the location unchanged.
            int iFoundAriSix = fnLocatePattern(ref btHeaderInfo, ref btArialSix, ref iAriSixPtrLoc);
            int iFoundAriEight = fnLocatePattern(ref btHeaderInfo, ref btArialEight, ref iAriEightPtrLoc);
            int iFoundAriTen = fnLocatePattern(ref btHeaderInfo, ref btArialTen, ref iAriTenPtrLoc);
            int iFoundAriTwelve = fnLocatePattern(ref btHeaderInfo, ref btArialTwelve, ref iAriTwelvePtrLoc);
            int iFoundAriFourteen = fnLocatePattern(ref btHeaderInfo, ref btArialFourteen, ref iAriFourteenPtrLoc);
            int iFoundAriSixteen = fnLocatePattern(ref btHeaderInfo, ref btArialSixteen, ref iAriSixteenPtrLoc);
            int iFoundAriTwentyFour = fnLocatePattern(ref btHeaderInfo, ref btArialTwentyFour, ref iAriTwentyFourPtrLoc);
            int iFoundAriThirtyTwo = fnLocatePattern(ref btHeaderInfo, ref btArialThirtyTwo, ref iAriThirtyTwoPtrLoc);

            int iFoundCjkSix = fnLocatePattern(ref btHeaderInfo, ref btCJKSix, ref iCjkSixPtrLoc);
            int iFoundCjkEight = fnLocatePattern(ref btHeaderInfo, ref btCJKEight, ref iCjkEightPtrLoc);
            int iFoundCjkTen = fnLocatePattern(ref btHeaderInfo, ref btCJKTen, ref iCjkTenPtrLoc);
            int iFoundCjkTwelve = fnLocatePattern(ref btHeaderInfo, ref btCJKTwelve, ref iCjkTwelvePtrLoc);
            int iFoundCjkFourteen = fnLocatePattern(ref btHeaderInfo, ref btCJKFourteen, ref iCjkFourteenPtrLoc);
            int iFoundCjkSixteen = fnLocatePattern(ref btHeaderInfo, ref btCJKSixteen, ref iCjkSixteenPtrLoc);
            int iFoundCjkTwentyFour = fnLocatePattern(ref btHeaderInfo, ref btCJKTwentyFour, ref iCjkTwentyFourPtrLoc);
            int iFoundCjkThirtyTwo = fnLocatePattern(ref btHeaderInfo, ref btCJKThirtyTwo, ref iCjkThirtyTwoPtrLoc);

            // All sixteen patterns are required; a single miss aborts the whole run.
            if (iFoundAriSix < 0 || iFoundAriEight < 0 || iFoundAriTen < 0 || iFoundAriTwelve < 0 ||
                iFoundAriFourteen < 0 || iFoundAriSixteen < 0 || iFoundAriTwentyFour < 0 || iFoundAriThirtyTwo < 0 ||
                iFoundCjkSix < 0 || iFoundCjkEight < 0 || iFoundCjkTen < 0 || iFoundCjkTwelve < 0 ||
                iFoundCjkFourteen < 0 || iFoundCjkSixteen < 0 || iFoundCjkTwentyFour < 0 || iFoundCjkThirtyTwo < 0)
            {
                // The failure is only reported on the console, and the method then returns
                // normally, so a caller can tell success only by whether the output file exists.
                System.Console.WriteLine("Error: Could not find font pointer information within file.");
                // The header has already been written, so the partial output file is removed.
                brReader.Close();
                brWriter.Close();
                // Both streams are closed first; the output handle still has the file open
                // otherwise.
                File.Delete(Path.Combine(sFileDest, sFontBinFileName));
                return;
            }

            // Extract font pointers
            uint iPointerAriSix = fnExtractFontPointer(ref btHeaderInfo, iAriSixPtrLoc, iOffSetValue);
            uint iPointerAriEight = fnExtractFontPointer(ref btHeaderInfo, iAriEightPtrLoc, iOffSetValue);
            uint iPointerAriTen = fnExtractFontPointer(ref btHeaderInfo, iAriTenPtrLoc, iOffSetValue);
            uint iPointerAriTwelve = fnExtractFontPointer(ref btHeaderInfo, iAriTwelvePtrLoc, iOffSetValue);
            uint iPointerAriFourteen = fnExtractFontPointer(ref btHeaderInfo, iAriFourteenPtrLoc, iOffSetValue);
            uint iPointerAriSixteen = fnExtractFontPointer(ref btHeaderInfo, iAriSixteenPtrLoc, iOffSetValue);
            uint iPointerAriTwentyFour = fnExtractFontPointer(ref btHeaderInfo, iAriTwentyFourPtrLoc, iOffSetValue);
            uint iPointerAriThirtyTwo = fnExtractFontPointer(ref btHeaderInfo, iAriThirtyTwoPtrLoc, iOffSetValue);

            // These values are byte offsets from the start of the source file, on the same scale
            // as uiEndOfFile below.
            uint iPointerCjkSix = fnExtractFontPointer(ref btHeaderInfo, iCjkSixPtrLoc, iOffSetValue);
            uint iPointerCjkEight = fnExtractFontPointer(ref btHeaderInfo, iCjkEightPtrLoc, iOffSetValue);
            uint iPointerCjkTen = fnExtractFontPointer(ref btHeaderInfo, iCjkTenPtrLoc, iOffSetValue);
            uint iPointerCjkTwelve = fnExtractFontPointer(ref btHeaderInfo, iCjkTwelvePtrLoc, iOffSetValue);
            uint iPointerCjkFourteen = fnExtractFontPointer(ref btHeaderInfo, iCjkFourteenPtrLoc, iOffSetValue);
            uint iPointerCjkSixteen = fnExtractFontPointer(ref btHeaderInfo, iCjkSixteenPtrLoc, iOffSetValue);
            uint iPointerCjkTwentyFour = fnExtractFontPointer(ref btHeaderInfo, iCjkTwentyFourPtrLoc, iOffSetValue);
            uint iPointerCjkThirtyTwo = fnExtractFontPointer(ref btHeaderInfo, iCjkThirtyTwoPtrLoc, iOffSetValue);

            // Sort pointers so we can find difference in positions to locate font sizes
            uint uiEndOfFile = (uint)brReader.BaseStream.Length;
            uint[] uiFontPointerArray = new uint[]
                {
                    iPointerAriSix, iPointerAriEight, iPointerAriTen, iPointerAriTwelve,
                    iPointerAriFourteen, iPointerAriSixteen, iPointerAriTwentyFour, iPointerAriThirtyTwo,
                    iPointerCjkSix, iPointerCjkEight, iPointerCjkTen, iPointerCjkTwelve,
                    iPointerCjkFourteen, iPointerCjkSixteen, iPointerCjkTwentyFour, iPointerCjkThirtyTwo,
                    uiEndOfFile
                };
            // After an ascending sort, the entry that follows any offset is the nearest larger
            // one. A block's size is therefore known whatever order the blocks lie in within the
            // source.
            System.Array.Sort(uiFontPointerArray);

            // Transfer the fonts to the new file
            brReader.BaseStream.Position = iPointerAriSix;
            // BinarySearch finds this offset's index, and +1 gives the next boundary. Example:
            // with this offset at 1144 and the next sorted value at 1536, the loop copies 392
            // bytes.
            for(int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriSix) + 1] - iPointerAriSix); i++)
            {
                // Each ReadByte advances the reader by one byte, so the loop reads the block in
                // sequence from the position set above.
                brWriter.Write(brReader.ReadByte());
            }

            // Each block is reached by an explicit seek, because in the source it need not follow
            // the block that was just copied.
            brReader.BaseStream.Position = iPointerAriEight;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriEight) + 1] - iPointerAriEight); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerAriTen;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriTen) + 1] - iPointerAriTen); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }
            
            brReader.BaseStream.Position = iPointerAriTwelve;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriTwelve) + 1] - iPointerAriTwelve); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerAriFourteen;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriFourteen) + 1] - iPointerAriFourteen); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerAriSixteen;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriSixteen) + 1] - iPointerAriSixteen); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerAriTwentyFour;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriTwentyFour) + 1] - iPointerAriTwentyFour); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerAriThirtyTwo;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriThirtyTwo) + 1] - iPointerAriThirtyTwo); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            // The first CJK block is written directly after the last Arial block. The order of
            // these copies must match the order of the running sum in the pointer updates below.
            brReader.BaseStream.Position = iPointerCjkSix;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkSix) + 1] - iPointerCjkSix); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerCjkEight;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkEight) + 1] - iPointerCjkEight); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerCjkTen;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkTen) + 1] - iPointerCjkTen); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerCjkTwelve;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkTwelve) + 1] - iPointerCjkTwelve); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerCjkFourteen;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkFourteen) + 1] - iPointerCjkFourteen); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerCjkSixteen;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkSixteen) + 1] - iPointerCjkSixteen); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            brReader.BaseStream.Position = iPointerCjkTwentyFour;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkTwentyFour) + 1] - iPointerCjkTwentyFour); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            // After this copy the output holds the header plus all sixteen blocks, and the write
            // position is at its end.
            brReader.BaseStream.Position = iPointerCjkThirtyTwo;
            for (int i = 0; i < (uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkThirtyTwo) + 1] - iPointerCjkThirtyTwo); i++)
            {
                brWriter.Write(brReader.ReadByte());
            }

            // Update pointer locations
            brWriter.BaseStream.Position = iAriSixPtrLoc + 40;
            // The first block was placed immediately after the 1144-byte header. Its new pointer
            // is therefore 1144 + 0x81000000, which puts the offset back on the source's pointer
            // scale.
            uint iNewPointer = uiHeaderInfo + iOffSetValue;
            // BinaryWriter writes a uint as four little-endian bytes, the same byte order
            // fnExtractFontPointer assumes when reading.
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iAriEightPtrLoc + 40;
            // Each new pointer is the previous one plus the size of the block copied just before.
            // Example: 0x81000478 plus a 392-byte first block gives 0x81000600 for the second
            // block.
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriSix) + 1] - iPointerAriSix;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iAriTenPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriEight) + 1] - iPointerAriEight;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iAriTwelvePtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriTen) + 1] - iPointerAriTen;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iAriFourteenPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriTwelve) + 1] - iPointerAriTwelve;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iAriSixteenPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriFourteen) + 1] - iPointerAriFourteen;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iAriTwentyFourPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriSixteen) + 1] - iPointerAriSixteen;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iAriThirtyTwoPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriTwentyFour) + 1] - iPointerAriTwentyFour;
            brWriter.Write(iNewPointer);

            // The first CJK pointer comes after the size of the last Arial block, mirroring the
            // copy order.
            brWriter.BaseStream.Position = iCjkSixPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerAriThirtyTwo) + 1] - iPointerAriThirtyTwo;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iCjkEightPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkSix) + 1] - iPointerCjkSix;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iCjkTenPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkEight) + 1] - iPointerCjkEight;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iCjkTwelvePtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkTen) + 1] - iPointerCjkTen;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iCjkFourteenPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkTwelve) + 1] - iPointerCjkTwelve;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iCjkSixteenPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkFourteen) + 1] - iPointerCjkFourteen;
            brWriter.Write(iNewPointer);

            brWriter.BaseStream.Position = iCjkTwentyFourPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkSixteen) + 1] - iPointerCjkSixteen;
            brWriter.Write(iNewPointer);

            // This is the last update; the size of the final block is not needed, because nothing
            // is placed after it.
            brWriter.BaseStream.Position = iCjkThirtyTwoPtrLoc + 40;
            iNewPointer += uiFontPointerArray[System.Array.BinarySearch(uiFontPointerArray, iPointerCjkTwentyFour) + 1] - iPointerCjkTwentyFour;
            brWriter.Write(iNewPointer);

            // Both streams are closed, so the output is released when the method returns.
            brWriter.Close();
            brReader.Close();
        }

        /// <summary>
        /// Scans the header for the first exact occurrence of a pattern. It returns 1 and sets
        /// uiPointerHolder to the start index, or returns -1 and leaves uiPointerHolder unchanged.
        /// The ref on the arrays only passes references; neither array is changed.
        /// </summary>
        private int fnLocatePattern(ref byte[] btHeaderInfo, ref byte[] btFontInfo, ref uint uiPointerHolder)
        {
            int iMatchFound = -1;
            int iHoldValue = 0;
            // The upper bound is the last start index at which the whole pattern still fits inside
            // the header.
            for (uint i = 0; i <= btHeaderInfo.Length - btFontInfo.Length; i++)
            {
                // The full comparison runs only where the first byte already matches.
                if (btHeaderInfo[i] == btFontInfo[0])
                {
                    for (int n = 0; n < btFontInfo.Length; n++)
                    {
                        // On a mismatch the counter is reset to 0 and the comparison stops, so the
                        // test below fails for this start index.
                        if (btHeaderInfo[i + n] != btFontInfo[n])
                        {
                            iHoldValue = 0;
                            break;
                        }
                        else
                            iHoldValue++;
                    }
                    // A nonzero count means no mismatch occurred, so every byte of the pattern
                    // matched. The first such index wins, and the scan stops.
                    if (iHoldValue > 0)
                    {
                        uiPointerHolder = i;
                        iMatchFound = 1;
                        break;
                    }
                }
            }
            return iMatchFound;
        }

        /// <summary>
        /// Reads the four bytes that start 0x28 past a pattern match as a little-endian uint and
        /// subtracts iOffSetValue. The match index plus 0x2b must still lie inside the header
        /// array, or the indexing throws IndexOutOfRangeException.
        /// </summary>
        private uint fnExtractFontPointer(ref byte[] btHeaderInfo, uint iPointerLoc, uint iOffSetValue)
        {
            // Example: bytes 78 04 00 81 form 0x81000478; minus 0x81000000 this gives offset
            // 0x478, which is 1144, the position just past the header.
            return ((uint)btHeaderInfo[iPointerLoc + 0x28] |
                ((uint)btHeaderInfo[iPointerLoc + 0x29] << 8) |
                ((uint)btHeaderInfo[iPointerLoc + 0x2a] << 16) |
                ((uint)btHeaderInfo[iPointerLoc + 0x2b] << 24)
                ) - iOffSetValue;
        }

        // Font names
        private byte[] btArialSix = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x36, 0x00 };
        /// <summary>
        /// Each pattern is compared byte for byte exactly as listed. These arrays are 14 or 16
        /// bytes long, and the search requires every byte to match.
        /// </summary>
        private byte[] btArialEight = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x38, 0x00 };
        private byte[] btArialTen = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x30, 0x00 };
        private byte[] btArialTwelve = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x32, 0x00 };
        private byte[] btArialFourteen = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x34, 0x00 };
        private byte[] btArialSixteen = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x36, 0x00 };
        private byte[] btArialTwentyFour = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x32, 0x00, 0x34, 0x00 };
        private byte[] btArialThirtyTwo = new byte[] { 0x41, 0x00, 0x72, 0x00, 0x69, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x2D, 0x00, 0x33, 0x00, 0x32, 0x00 };
        /// <summary>
        /// The CJK patterns are shorter, 10 or 12 bytes, and are searched in the same header with
        /// the same exact comparison.
        /// </summary>
        private byte[] btCJKSix = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x36, 0x00 };
        private byte[] btCJKEight = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x38, 0x00 };
        private byte[] btCJKTen = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x30, 0x00 };
        private byte[] btCJKTwelve = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x32, 0x00 };
        private byte[] btCJKFourteen = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x34, 0x00 };
        private byte[] btCJKSixteen = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x36, 0x00 };
        private byte[] btCJKTwentyFour = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x32, 0x00, 0x34, 0x00 };
        private byte[] btCJKThirtyTwo = new byte[] { 0x63, 0x00, 0x6A, 0x00, 0x6B, 0x00, 0x2D, 0x00, 0x33, 0x00, 0x32, 0x00 };
    }
}
