using System;
using System.IO;

namespace CJK_EAS_TFT
{
    class Program
    {
        /// <summary>
        /// EAS &lt;Praxis folder&gt; &lt;option&gt; builds the EAS base and hands the option (1 to 4 or an
        /// EASOptions name) to the plugin. TFT &lt;base file&gt; [destination folder] writes the TFT base,
        /// into the Temp folder when no destination is given.
        /// </summary>
        static void Main(string[] args)
        {
            EASOptions eOption;
            if (args.Length == 3 && args[0] == "EAS" &&
                Enum.TryParse(args[2], true, out eOption) && Enum.IsDefined(typeof(EASOptions), eOption) && !args[2].Contains(","))
            {
                EASCJKUpdater easUpdater = new EASCJKUpdater();
                easUpdater.PraxisFolderLoc = args[1];
                easUpdater.HandleCJKEASRequest((int)eOption);
            }
            else if ((args.Length == 2 || args.Length == 3) && args[0] == "TFT")
            {
                new BaseHandler().RWBaseFile(args[1], args.Length == 3 ? args[2] : Path.GetTempPath());
            }
            else
            {
                Console.WriteLine("Usage: CJK_EAS_TFT EAS <Praxis folder> <1-4|FullGen|SmartGen|GenOnly|UploadOnly> | TFT <base file> [destination folder]");
            }
        }
    }

    /// <summary>
    /// The numeric values 1 to 4 are fixed explicitly, so any stored or entered choice maps to the
    /// same mode even if members are reordered.
    /// </summary>
    enum EASOptions
    {
        FullGen = 1,            // Generate EAS and Base file
        SmartGen = 2,           // Generate EAS and only update base file as needed
        GenOnly = 3,            // No flash, just generate new files
        UploadOnly = 4          // Only upload to module
    }

    enum TFTOptions
    {
        FullGen = 1,            // Generate TFT and Base file
        SmartGen = 2,           // Generate TFT and only update base file as needed
        GenOnly = 3,            // No flash, just generate new files
        UploadOnly = 4          // Only upload to module
    }
}
