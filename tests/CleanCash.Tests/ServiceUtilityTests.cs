using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

using CleanCash.API;
using CleanCash.Api;
using CleanCash.Api.Interfaces;
using CleanCashServiceUtilityV2.Classes;
using CleanCashServiceUtilityV2.Languages;
using Xunit;

namespace CleanCash.Tests
{
    /// <summary>
    /// The service utility's classes as its forms use them, over the unit stand-in where a unit is
    /// needed.
    /// </summary>
    public class ServiceUtilityTests
    {
        private const string OldTypeA = "--identity RIHTT00010000001 --firmware \"P1.0.8 L1\" --pos 7";
        /// <summary>
        /// Starts with a space so it can be appended to other argument strings.
        /// </summary>
        private const string Errors = " --error 1010003 2019-05-01 10:15:00 --error 2010006 2019-05-02 11:00:00";

        /// <summary>
        /// Asserts that the open succeeds, so a test fails here rather than at a later read.
        /// </summary>
        private static CConnection Open(UnitStandIn unit)
        {
            CConnection connection = new CConnection(unit.Port, 9600);
            Assert.True(connection.OpenConnection());
            return connection;
        }

        [Fact]
        public void OpenConnection_TypeA_ReadsTheUnitData()
        {
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB30", OldTypeA))
            using (CConnection connection = Open(unit))
            {
                Assert.Equal("RIHTT00010000001", connection.CCModel);
                Assert.Equal(CommunicationUnitType.UNIT_TYPE_A, connection.CCType);
                Assert.Equal("CleanCash Type A", connection.CCTypeName);
                Assert.Equal("P1.0.8 L1", connection.CCFirmware);
                // Firmware "P1.0.8 L1" gives version 108: the digits of the first part joined
                // together.
                Assert.Equal(108, connection.CCVersion);
                Assert.Equal("STATUS_OK", connection.CCStatus);
                // A type A unit reports unknown storage and cannot be asked for its error log.
                Assert.Equal("STORAGE_STATUS_UNKNOWN", connection.CCStorageStatus);
                Assert.False(connection.UnitSupportsErrorLogRequest());
            }
        }

        [Fact]
        public void OpenConnection_OtherType_ReadsLicencesAndStorage()
        {
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB31", "--identity RIHTT00013000001 --firmware \"P1.2.0 L10\""))
            using (CConnection connection = Open(unit))
            {
                Assert.Equal(CommunicationUnitType.UNIT_TYPE_MU, connection.CCType);
                // The "L10" suffix of the firmware gives 10 licences; "L1" gives 1.
                Assert.Equal(10, connection.License);
                Assert.Equal("STORAGE_STATUS_OK", connection.CCStorageStatus);
                Assert.True(connection.UnitSupportsErrorLogRequest());
            }
        }

        [Fact]
        public void Refresh_RaisesNewUnit_WhenAnotherUnitAnswersOnThePort()
        {
            // Stays null until NewUnit fires.
            string[] ids = null;
            CConnection connection;
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB32", OldTypeA))
            {
                connection = Open(unit);
                connection.NewUnit += (oldId, newId) => ids = new[] { oldId, newId };
                // The same unit still answers, so no NewUnit is raised.
                connection.Refresh();
                Assert.Null(ids);
            }
            using (new UnitStandIn("/dev/ttyUSB32", "--identity RIHTT00011000009"))
            {
                connection.Refresh();
                Assert.Equal(new[] { "RIHTT00010000001", "RIHTT00011000009" }, ids);
                Assert.Equal(CommunicationUnitType.UNIT_TYPE_C1, connection.CCType);
                connection.Dispose();
            }
        }

        [Fact]
        public void SetPOS_KeepsTheIdsTheUnitTook()
        {
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB33", OldTypeA))
            using (CConnection connection = Open(unit))
            {
                Assert.True(connection.SetPOS("55"));
                Assert.Equal("55", connection.CCPOSIds);
                // An empty id is refused and the ids the unit took before are kept.
                Assert.False(connection.SetPOS(""));
                Assert.Equal("55", connection.CCPOSIds);
            }
        }

        [Fact]
        public void GetErrorLog_ListsTheErrors_AndTakesThePosIds()
        {
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB34", "--identity RIHTT00011000001 --pos 3;4" + Errors))
            using (CConnection connection = Open(unit))
            {
                // GetErrorLog also reads the POS line, and that sets CCPOSIds to "3;4".
                CCErrors errors = new CCErrors(connection.GetErrorLog(), new CCommon());

                Assert.Equal("3;4", connection.CCPOSIds);
                Assert.Equal(2, errors.Errors.Count);
                CCError first = errors.Errors[0];
                Assert.Equal(new[] { "2019-05-01", "10:15:00", "1010003" }, new[] { first.ErrorDate, first.ErrorTime, first.ErrorHexNumber });
                // An error's text is the CCSULanguage resource named by its code.
                Assert.Equal(CCSULanguage.ResourceManager.GetString("1010003"), first.ErrorText);
                Assert.Equal("2010006", errors.Errors[1].ErrorHexNumber);
            }
        }

        [Fact]
        public void GetErrorLogStream_ReadsTheLogTheUnitSendsAtPowerOn()
        {
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB35", OldTypeA + Errors))
            using (CConnection connection = Open(unit))
            {
                int lines = 0;
                connection.OnErrorLogReceived += () => lines++;
                new Thread(() => { Thread.Sleep(1500); unit.Signal("USR1"); }).Start();

                CCErrors errors = new CCErrors(connection.GetErrorLogStream(), new CCommon());

                Assert.Equal("7", connection.CCPOSIds);
                Assert.Equal(new[] { "1010003", "2010006" }, errors.Errors.Select(e => e.ErrorHexNumber));
                // One event for the POS line and one for each of the two errors.
                Assert.Equal(3, lines);
            }
        }

        [Fact]
        public void GetCleanCashPorts_FindsTheUnitsLink()
        {
            using (new UnitStandIn("/dev/ttyUSB36", OldTypeA))
            {
                Assert.Contains("/dev/ttyUSB36", CleanCashEnumerator.GetCleanCashPorts());
            }
            Assert.DoesNotContain("/dev/ttyUSB36", CleanCashEnumerator.GetCleanCashPorts());
        }

        [Fact]
        public void CCErrors_SkipsLinesThatAreNotErrors()
        {
            // Only the two lines shaped "date;time;code" are kept. The POS line, the blank line,
            // the "noise" line and the end marker are all dropped.
            CCErrors errors = new CCErrors("POS=1\r\n\n2019-05-01;10:15:00;1FF0001\r\nnoise;10:15:00;1\n2019-05-01;10:16:00;ABCDEF0\n### END ###", new CCommon());

            Assert.Equal(new[] { "1FF0001", "ABCDEF0" }, errors.Errors.Select(e => e.ErrorHexNumber));
            // A code with no resource text gets an empty ErrorText.
            Assert.Equal("", errors.Errors[1].ErrorText);
            Assert.Empty(new CCErrors("", new CCommon()).Errors);
        }

        [Fact]
        public void SetLanguage_SwitchesTheTexts_AndIsKeptForTheNextStart()
        {
            CCommon common = new CCommon();
            // The finally block puts back the default language, so the stored setting is left as
            // it was.
            try
            {
                common.SetLanguage("en-US");
                Assert.Equal("Exit", common.resourceManager.GetString("101"));
                // A fresh CCommon made under the invariant UI culture must not bring back the
                // default texts; the chosen language is taken from what was stored.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                new CCommon();
                Assert.Equal("Exit", common.resourceManager.GetString("101"));

                // An empty name returns to the default texts and stores LangSel 0.
                common.SetLanguage("");
                Assert.Equal("Avsluta", common.resourceManager.GetString("101"));
                Assert.Equal(0, CleanCashServiceUtilityV2.Properties.Settings.Default.LangSel);
            }
            finally
            {
                common.SetLanguage("");
            }
        }

        [Fact]
        public void Languages_HoldEveryName_AndEnglishForEveryTextTheCodeReads()
        {
            ResourceManager rm = CCSULanguage.ResourceManager;
            // Every string resource property must have an invariant text. A leading '_' is trimmed
            // from property names so they match the resource key.
            foreach (PropertyInfo p in typeof(CCSULanguage).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(string)))
            {
                Assert.False(string.IsNullOrEmpty(rm.GetString(p.Name.TrimStart('_'), CultureInfo.InvariantCulture)), p.Name);
            }

            // tryParents is false, so only the en-US set itself is checked, and a missing English
            // text is not filled from the neutral resources.
            ResourceSet english = rm.GetResourceSet(new CultureInfo("en-US"), true, false);
            string read = "100 101 200 201 202 203 204 205 206 250 251 254 255 256 257 258 259 260 261 300 301 302 303 304 305 306 "
                + "308 309 310 350 351 352 353 354 355 356 357 358 359 360 361 365 366 400 401 402 403 404 405 406 407 408 409 410 "
                + "411 412 413 414 415 416 417 418 419 420 500 501 502 503 504";
            foreach (string name in read.Split(' '))
            {
                Assert.False(string.IsNullOrEmpty(english.GetString(name)), name);
            }
        }

        [Fact]
        public void CTestCcApiDll_FindsTheShippedApiLibrary()
        {
            CTestCcApiDll api = new CTestCcApiDll("COM1", 9600);

            Assert.True(api.UsingAnyAPI());
            // The 1.1 slot must report the version and path of the Communication assembly loaded
            // here; the 1.0 slot is expected empty.
            Assert.Equal(new Communication().ApiVersion, api.Version_1_1);
            Assert.Equal(typeof(Communication).Assembly.Location, api.Path_1_1);
            Assert.Equal("", api.Version_1_0);
        }
    }
}
