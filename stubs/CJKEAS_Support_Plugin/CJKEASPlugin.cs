// Stand-in for the maker's CJKEAS support plugin. The real library generates the CJK language
// pack and flashes the display module, a device that is not here. Each member only writes one
// line naming itself and the Praxis folder it was handed, and does nothing else.
using System;

namespace CJKEAS_Support_Plugin
{
    public class CJKEASPlugin
    {
        public void ForceLPGenAndUpload(string sPraxisFolder)
        {
            Console.WriteLine("CJKEASPlugin stand-in: ForceLPGenAndUpload({0})", sPraxisFolder);
        }

        public void DynamicLPGen(string sPraxisFolder)
        {
            Console.WriteLine("CJKEASPlugin stand-in: DynamicLPGen({0})", sPraxisFolder);
        }

        public void ForceGenOnly(string sPraxisFolder)
        {
            Console.WriteLine("CJKEASPlugin stand-in: ForceGenOnly({0})", sPraxisFolder);
        }

        public void UploadOnly(string sPraxisFolder)
        {
            Console.WriteLine("CJKEASPlugin stand-in: UploadOnly({0})", sPraxisFolder);
        }
    }
}
