using System;
using System.Linq;
using System.IO;
using CJKEAS_Support_Plugin;

namespace CJK_EAS_TFT
{
    /// <summary>
    /// Builds the base language pack from the firmware default and hands generate and upload runs
    /// to the support plugin.
    /// </summary>
    class EASCJKUpdater
    {
        /// <summary>
        /// Name patterns searched for in the default pack's header. Each font's pointer sits 40
        /// bytes after the start of its name.
        /// </summary>
        private static byte[] btFontEight       = {0x6C, 0x00, 0x6F, 0x00, 0x70, 0x00, 0x2D, 0x00, 0x38, 0x00  }; // 11th spot contains 2B05 (16 points)
        private static byte[] btFontSixteen     = {0x6C, 0x00, 0x6F, 0x00, 0x70, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x36, 0x00  }; // 13th spot contains 2B05 (16 points)
        private static byte[] btFontThirtyTwo   = {0x6C, 0x00, 0x6F, 0x00, 0x70, 0x00, 0x2D, 0x00, 0x33, 0x00, 0x32, 0x00  }; // 13th spot contains 2B05 (16 points)
        private static byte[] btFontSixteenAlt  = {0x6C, 0x00, 0x6F, 0x00, 0x70, 0x00, 0x5F, 0x00, 0x61, 0x00, 0x6C, 0x00, 0x74, 0x00, 0x2D, 0x00, 0x31, 0x00, 0x36, 0x00  }; // 20th 11th spot contains 2B05 (16 points)
        private static byte[] btLanguagePackName = {0x6c, 0x70, 0x2d, 0x6c, 0x63, 0x64, 0x2d, 0x63, 0x6a, 0x6b, 0x2e, 0x62, 0x69, 0x6e, 0x00};

        private CJKEASPlugin CJKPlugin = new CJKEASPlugin();

        /// <summary>
        /// These fields are static, so the folder set on one instance is seen by every instance.
        /// </summary>
        private static string sPraxisFolderLoc    = ""; // Contains Praxis Folder (set externally)
        private static string sEASCJKFolder       = @"\Setup\CJKEAS\"; // Set to the directory where existing files are where Praxis folder can be found
        private static string sPraxisFirmFolder   = @"\Firmware\"; // Set to the directory where existing files are where Praxis folder can be found
        private static string sEASLPBaseFile      = @"lp-lcd-base.bin"; // Created From Firmware .gui file to eliminate DASH and OTHER font info
        private static string sEASLPDefFile       = @"lp-lcd-cjk.bin"; // Default File Provided by EAS

        public string PraxisFolderLoc
        {
            get { return sPraxisFolderLoc; }
            set { sPraxisFolderLoc = value; }
        }

        /// <summary>
        /// Runs the requested mode only when setup checks return 1. Options other than 1 to 4 do
        /// nothing.
        /// </summary>
        public void HandleCJKEASRequest(int iOption)
        {
            Console.WriteLine("Checking directory and setup files.");
            if (CheckSetupDirAndFiles() == 1)
            {
                switch (iOption)
                {
                    case (int)EASOptions.FullGen: // Full Generate and Upload
                        fnFullGen();
                        break;
                    case (int)EASOptions.SmartGen: // Smart Dynamic Generate and Upload
                        fnSmartGen();
                        break;
                    case (int)EASOptions.GenOnly: // Generate Only
                        fnGenOnly();
                        break;
                    case (int)EASOptions.UploadOnly: // Upload Only
                        fnUploadOnly();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns 1 when the base file already exists. Otherwise it creates the folder if needed
        /// and builds the base from the firmware default pack. Returns 0 when the folder cannot be
        /// created or the default pack is absent.
        /// </summary>
        private int CheckSetupDirAndFiles()
        {
            Console.WriteLine("Checking if CJKEAS folder already exists.");
            if (Directory.Exists(sPraxisFolderLoc + sEASCJKFolder))
            {
                Console.WriteLine("Checking if base file exists.");
                if (File.Exists(sPraxisFolderLoc + sEASCJKFolder + sEASLPBaseFile))
                {
                    return 1;
                }
                Console.WriteLine("Base file does not exist.");

            }
            else
            {
                Console.WriteLine("CJKEAS folder does not exist.");
                try
                {
                    Console.WriteLine("Attempting to create CJKEAS folder.");
                    Directory.CreateDirectory(sPraxisFolderLoc + sEASCJKFolder);
                    Console.WriteLine("CJKEAS folder created.");
                }
                catch
                {
                    Console.WriteLine(string.Format("Error: Could not create {0} folder.", (sPraxisFolderLoc+sEASCJKFolder)));
                    return 0;
                }
            }

            // If you have made it to this little blurb, you are already in an error state free manner and only need to check for the existence of base file, failure otherwise
            Console.WriteLine("Checking if {0} file exists in firmware directory.", sEASLPDefFile);
            // This point is reached when the folder existed without a base file, or was just
            // created.
            if(File.Exists(sPraxisFolderLoc + sPraxisFirmFolder + sEASLPDefFile))
            {
                return fnGenerateBaseFile();
            }
            else
            {
                Console.WriteLine("{0} file could not be found.", sEASLPDefFile);
                Console.WriteLine("Please ensure that {0} is within the firmware directory or that you are pointed to the correct location.", sEASLPDefFile);
                return 0;
            }
        }

        /// <summary>
        /// Returns 1 after writing the header and the 8, 16 and 32 point sections with rewritten
        /// pointers. Returns 0 if either file cannot be opened or the pack name or a required
        /// font name is not found.
        /// </summary>
        private int fnGenerateBaseFile()
        {
            String path = sPraxisFolderLoc + sEASCJKFolder;
            // create the full filename by combining the path with the file name.
            String filename = Path.Combine(path, sEASLPBaseFile);
            String firmPath = sPraxisFolderLoc + sPraxisFirmFolder;
	            
            // At this point, last byte should have all zeros, to this point are the ABC header ends
            String defFile = Path.Combine(firmPath, sEASLPDefFile);

            FileStream fsOutputFile = null;
            FileStream fsDefFile;
            try
            {
                // FileMode.Create truncates any existing base file before it is rebuilt.
                fsOutputFile = new FileStream(filename, FileMode.Create);
                fsDefFile = new FileStream(defFile, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: {0}", ex.Message);
                if (fsOutputFile != null)
                {
                    fsOutputFile.Close();
                    File.Delete(filename); // No empty base is left for the next run to take as built.
                }
                return 0; // Failed to open one of the files.
            }


            BinaryReader bFileReader = new BinaryReader(fsDefFile);
            BinaryWriter bFileWriter = new BinaryWriter(fsOutputFile);

            /*
             * Defintion of how this binary works:
             *
             * Bytes  |  Info
             *  0     | 0x00 - Finish Package Header
             *  --    | -------------------------------
             *  1-4   | Android Header - File's location within the filesystem
             *  5-8   | Android Header - Size of File (bytes)
             *  9-16  | Android Header - 64-bit Modification Time
             *  17-32 | Android Header - File/Package Name
             *  --    | -----------------------------------
             *  33-39 | Additional File Header from Android.  In reality it is a pair of 0x00s followed by version number in 16 bits, and a subsequent 0x00 Null termination
             *  --    | -----------------------------------
             *  40-43 | Verion Number of this package (first 2 are major version, second two are minor update)
             *  --    | -----------------------------------
             *  44-47 | Font 8  - Location of start of font0_8 data block
             *  48-51	| Font 16 - start of font1_16 data block
             *  52-55 | Font 32 - start of font2_32 data block
             *  56-59 | Dash    - start of dash font data block
             *  60-63	| Other   - start of other fonts data block
             *  --    | ------------------------------------
             *  64-71 |	File Info in another Android File system location representation (repeat of beginning of this format)
             *  72	  | NULL Termination (0x00) of Android Path for the File
             *  --    | -----------------------------------------------------
             *  73 - end of header| Actual Font information for Font0_8, Font1_16 and Font_32
             */
            byte[] btHeaderInfo = new byte[512]; // READ IN 512 bytes - Header Information
            // Only the first 512 bytes are searched for names and pointers, so every name and its
            // pointer field must lie within them.
            bFileReader.Read(btHeaderInfo, 0, 512);
            UInt32 iFilenamePosition = 0;
            int iRetFilename = fnLocatePattern(ref btHeaderInfo, ref btLanguagePackName, ref iFilenamePosition);
            UInt32 iFontEightPosition = 0;
            UInt32 iFontSixteenPosition = 0;
            UInt32 iFontThirtyTwoPosition = 0;
            UInt32 iFontSixteenAltPosition = 0;

            int iRetFontEight = fnLocatePattern(ref btHeaderInfo, ref btFontEight, ref iFontEightPosition);
            int iRetFontSixteen = fnLocatePattern(ref btHeaderInfo, ref btFontSixteen, ref iFontSixteenPosition);
            int iRetFontSixteenAlt = fnLocatePattern(ref btHeaderInfo, ref btFontSixteenAlt, ref iFontSixteenAltPosition);
            int iRetFontThirtyTwo = fnLocatePattern(ref btHeaderInfo, ref btFontThirtyTwo, ref iFontThirtyTwoPosition);
            if (iRetFilename == -1 || iRetFontEight == -1 || iRetFontSixteen == -1 || iRetFontThirtyTwo == -1 || iRetFontSixteenAlt == -1)
            {
                // one or more font sections were not found in the start of the file:
                Console.WriteLine("Error: Font file does not contain proper font information location.");
                bFileReader.Close();
                bFileWriter.Close();
                File.Delete(filename); // No partial base is left for the next run to take as built.
                return 0;
            }

            // The 16-bit little-endian value 7 and 6 bytes before the pack name is scaled by 16 to
            // give the offset that every stored font pointer includes. For example, bytes 0x02 and
            // 0x00 give 2 * 16 = 32.
            UInt32 uiOffSetValue = ((UInt32)btHeaderInfo[(iFilenamePosition - 7)] | ((UInt32)btHeaderInfo[(iFilenamePosition - 6)]) << 8) * 16;
            uint iStartFontEight = fnExtractFontPointer(ref btHeaderInfo, iFontEightPosition, uiOffSetValue);
            uint iStartFontSixteen = fnExtractFontPointer(ref btHeaderInfo, iFontSixteenPosition, uiOffSetValue);
            uint iStartFontThirtyTwo = fnExtractFontPointer(ref btHeaderInfo, iFontThirtyTwoPosition, uiOffSetValue);
            uint iStartFontSixteenAlt = fnExtractFontPointer(ref btHeaderInfo, iFontSixteenAltPosition, uiOffSetValue);


            // The file length caps the final section in the sorted list.
            uint iEndOfFileLoc = (UInt32)bFileReader.BaseStream.Length;
            uint[] uiStartLocs = { iStartFontEight, iStartFontSixteen, iStartFontThirtyTwo, iStartFontSixteenAlt, iEndOfFileLoc };
            // Sorting lets each section end where the next higher start begins. The file length is
            // included so the last section runs to end of file. The starts are expected to be
            // distinct.
            Array.Sort(uiStartLocs); // Sort this list to determine how to find the end of each section

            // The header goes out unchanged first. The pointer writes below then seek back into
            // these 512 bytes and overwrite the four pointer fields in place.
            bFileWriter.Write(btHeaderInfo, 0, 512); // Need to write all of the header info

            bFileReader.BaseStream.Position = iStartFontEight; // Move read Position to Font Eight File
            // Copy length is the next sorted start minus this start. Sections are written back to
            // back in the order 8, 16, 32, whatever their order in the source.
            for (int iByteLoop = 0; iByteLoop < (uiStartLocs[(Array.BinarySearch(uiStartLocs, iStartFontEight) + 1)] - iStartFontEight); iByteLoop++)
            {
                bFileWriter.Write(bFileReader.ReadByte());
            }
            bFileReader.BaseStream.Position = iStartFontSixteen; // Move read Position to Font Sixteen File
            for (int iByteLoop = 0; iByteLoop < (uiStartLocs[(Array.BinarySearch(uiStartLocs, iStartFontSixteen) + 1)] - iStartFontSixteen); iByteLoop++)
            {
                bFileWriter.Write(bFileReader.ReadByte());
            }
            bFileReader.BaseStream.Position = iStartFontThirtyTwo; // Move read Position to Font ThirtyTwo File
            for (int iByteLoop = 0; iByteLoop < (uiStartLocs[(Array.BinarySearch(uiStartLocs, iStartFontThirtyTwo) + 1)] - iStartFontThirtyTwo); iByteLoop++)
            {
                bFileWriter.Write(bFileReader.ReadByte());
            }

            // Serve me 40 bytes Onnnn!
            bFileWriter.BaseStream.Position = iFontEightPosition + 40; // File Position after File Name Position
            // The first copied section begins right after the 512-byte header. The offset is added
            // back so the pointer uses the same addressing as the source. With an offset of 32
            // this writes 544.
            UInt32 iNewPositionPointer = 512 + uiOffSetValue;
            bFileWriter.Write(iNewPositionPointer);


            bFileWriter.BaseStream.Position = (iFontSixteenPosition + 40); // Pointer Location Right after name
            // The 16 point section follows the 8 point data, so its pointer is the previous
            // pointer plus the 8 point size. For example, 544 plus 1000 bytes gives 1544.
            iNewPositionPointer += (uiStartLocs[(Array.BinarySearch(uiStartLocs, iStartFontEight) + 1)] - iStartFontEight); // Add the size of next file
            bFileWriter.Write(iNewPositionPointer);

            bFileWriter.BaseStream.Position = (iFontThirtyTwoPosition + 40);
            iNewPositionPointer += (uiStartLocs[(Array.BinarySearch(uiStartLocs, iStartFontSixteen) + 1)] - iStartFontSixteen); // Add the size of next file
            bFileWriter.Write(iNewPositionPointer);

            // The alternate 16 point pointer is set to just past the three copied sections, since
            // its data is not copied.
            bFileWriter.BaseStream.Position = (iFontSixteenAltPosition + 40);
            iNewPositionPointer += (uiStartLocs[(Array.BinarySearch(uiStartLocs, iStartFontThirtyTwo) + 1)] - iStartFontThirtyTwo); // Add the size of next file
            bFileWriter.Write(iNewPositionPointer);

            // Close writes the patched pointers out and releases the base file before returning.
            bFileWriter.Close();
            bFileReader.Close();
            return 1; // All files in the stream are created
        }

        private int fnLocatePattern(ref byte[] btHeaderInfo, ref byte[] btFontInfo, ref UInt32 uiPointerHolder)
        {
            int iRetValue = -1;
            int iFoundFontPortion = 0;
            // Scans every start where the whole pattern still fits and stops at the first full
            // match. On no match it returns -1 and leaves the holder unchanged.
            for (UInt32 iByteStart = 0; iByteStart <= (btHeaderInfo.Length - btFontInfo.Length); iByteStart++)
            {
                if (btHeaderInfo[iByteStart] == btFontInfo[0])
                {
                    for (int iPosition = 0; iPosition < btFontInfo.Length; iPosition++)
                    {
                        if (btHeaderInfo[iByteStart + iPosition] != btFontInfo[iPosition])
                        {   // Pattern Matching Error - Exit check as it's got to run sequentially
                            iFoundFontPortion = 0;
                            break;
                        }
                        else
                        {
                            iFoundFontPortion++; // increment and continue (assume we'll find all pieces....)
                        }
                    }
                    // A mismatch resets the count to 0, so a nonzero count here means every byte
                    // matched.
                    if (iFoundFontPortion > 0)
                    {
                        uiPointerHolder = iByteStart;
                        iRetValue = 1;
                        break; // if we find it in the header information, break out of the search :D
                    }
                }
            }
            return iRetValue;
        }

        private uint fnExtractFontPointer(ref byte[] btHeaderInfo, uint iPointerLoc, uint iOffSetValue)
        {
            // Reads the 32-bit little-endian pointer stored 40 bytes after the matched font name,
            // then subtracts the offset so the result is a position in this file. For example, a
            // stored value of 0x00000220 with an offset of 32 gives 544 - 32 = 512.
            UInt32 iStartPos = ((UInt32)btHeaderInfo[iPointerLoc + 40]) | ((UInt32)btHeaderInfo[iPointerLoc + 41]) << 8 | ((UInt32)btHeaderInfo[iPointerLoc + 42]) << 16 | ((UInt32)btHeaderInfo[iPointerLoc + 43]) << 24;
            iStartPos -= iOffSetValue;
            return iStartPos;
        }

        /// <summary>
        /// Each mode passes the setup folder to the plugin and always reports 1.
        /// </summary>
        private int fnFullGen()
        {
            CJKPlugin.ForceLPGenAndUpload(sPraxisFolderLoc);
            return 1;
        }

        private int fnSmartGen()
        {
            CJKPlugin.DynamicLPGen(sPraxisFolderLoc);
            return 1;
        }

        private int fnGenOnly()
        {
            CJKPlugin.ForceGenOnly(sPraxisFolderLoc);
            return 1;
        }

        private int fnUploadOnly()
        {
            CJKPlugin.UploadOnly(sPraxisFolderLoc);
            return 1;
        }
    }
}
