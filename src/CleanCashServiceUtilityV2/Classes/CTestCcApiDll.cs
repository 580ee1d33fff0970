using System;

using CleanCash.Api;

namespace CleanCashServiceUtilityV2.Classes
{
    /// <summary>
    /// Checks the API library that ships with this program. CcspUnit.Open treats port COM9999 as
    /// this check and opens no port. This code holds no 1.0 API, so its fields stay "".
    /// </summary>
    internal class CTestCcApiDll
    {
        public string Version_1_0 { get; private set; }
        public string Path_1_0 { get; private set; }
        public string Version_1_1 { get; private set; }
        public string Path_1_1 { get; private set; }

        /// <summary>
        /// Never throws: a library that can't be opened leaves the 1.1 fields "".
        /// </summary>
        public CTestCcApiDll(String ComPort, Int32 ComSpeed)
        {
            Version_1_0 = "";
            Path_1_0 = "";
            Version_1_1 = "";
            Path_1_1 = "";

            try
            {
                Communication api = new Communication();
                try
                {
                    if (api.Open(String.Format("COM9999:{0},N", ComSpeed)) == CleanCash.Api.Interfaces.CommunicationResult.RC_SUCCESS)
                    {
                        Version_1_1 = api.ApiVersion;
                        Path_1_1 = typeof(Communication).Assembly.Location;
                        api.Close();
                    }
                }
                finally
                {
                    api.Dispose();
                }
            }
            catch (Exception)
            {
                // no usable API library
            }
        }

        public bool UsingAnyAPI()
        {
            return Version_1_0 != "" || Version_1_1 != "";
        }
    }
}
