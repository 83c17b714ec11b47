namespace CJK_EAS_TFT
{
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
