using System;

using CleanCash.Api;
using CleanCash.Api.Interfaces;
using Xunit;

namespace CleanCash.Tests
{
    /// <summary>
    /// The API as a POS program calls it; all but the first test run over the unit stand-in.
    /// </summary>
    public class CommunicationTests
    {
        private const string TypeA = "--identity RIHTT00010000001 --firmware \"P1.0.8 L1\"";
        private const string TypeC = "--identity RIHTT00011000002 --firmware \"P1.2.0 L1\"";

        [Fact]
        public void Open_AndClose_MapConnectionStringsAndPortsToResultCodes()
        {
            Communication api = new Communication();

            // A string without the "port:speed,flag" shape is refused as a parameter, with
            // extended error 1.
            Assert.Equal(CommunicationResult.RC_E_INVALID_PARAMETER, api.Open("COM1-9600"));
            Assert.Equal(1, api.LastExtendedError);
            Assert.Equal(CommunicationResult.RC_E_INVALID_PORT, api.Open("/dev/ttyNoSuchPort:9600,N"));
            // This Open succeeds on a port name that does not exist as a device.
            Assert.Equal(CommunicationResult.RC_SUCCESS, api.Open("COM9999:9600,R"));
            // The connection from the line above is still open, and this second Open gets
            // RC_E_ILLEGAL.
            Assert.Equal(CommunicationResult.RC_E_ILLEGAL, api.Open("COM9999:9600,N"));
            Assert.Equal(CommunicationResult.RC_SUCCESS, api.Close());
            // Closing an api that is already closed is also RC_E_ILLEGAL.
            Assert.Equal(CommunicationResult.RC_E_ILLEGAL, api.Close());
        }

        [Fact]
        public void SendReceipt_TypeA_GivesControlCode_AndNamesARejectedField()
        {
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB20", TypeA))
            {
                Communication api = new Communication();
                Assert.Equal(CommunicationResult.RC_SUCCESS, api.Open(unit.ConnectionString));
                Assert.Equal(unit.ConnectionString, api.ConnectionString);
                Assert.Equal(CommunicationResult.RC_SUCCESS, api.CheckStatus());
                Assert.Equal(1, api.LicensesInstalled);
                Assert.Equal(CommunicationResult.RC_SUCCESS, api.RegisterPos("5561234567", "POS1"));
                Assert.Equal(CommunicationResult.RC_SUCCESS, api.StartReceipt());

                // Amounts use a decimal comma, and each of the last four fields holds two values
                // separated by ';'.
                Assert.Equal(CommunicationResult.RC_SUCCESS, api.SendReceipt("201905151200", "1", CommunicationReceipt.RECEIPT_NORMAL,
                    "125,00", "0,00", "25,00;25,00", "0,00;0,00", "0,00;0,00", "0,00;0,00"));
                // A control code is exactly 40 upper-case hex characters.
                Assert.Matches("^[0-9A-F]{40}$", api.LastControlCode);
                Assert.Equal(CommunicationUnitType.UNIT_TYPE_A, api.UnitType);

                // "bad" is the 7th argument, and the extended error below is 7: it counts the
                // rejected argument's 1-based position. A failed send also empties
                // LastControlCode.
                Assert.Equal(CommunicationResult.RC_E_INVALID_PARAMETER, api.SendReceipt("201905151200", "2", CommunicationReceipt.RECEIPT_NORMAL,
                    "125,00", "0,00", "25,00;25,00", "bad", "0,00;0,00", "0,00;0,00"));
                Assert.Equal(7, api.LastExtendedError);
                Assert.Equal("", api.LastControlCode);
                api.Close();
            }
        }

        [Fact]
        public void SendReceiptEx_OtherType_GivesControlCode_AndNumbersFieldsInItsOwnOrder()
        {
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB21", TypeC))
            {
                Communication api = new Communication();
                Assert.Equal(CommunicationResult.RC_SUCCESS, api.Open(unit.ConnectionString));

                Assert.Equal(CommunicationResult.RC_SUCCESS, api.SendReceiptEx("5561234567", "POS1", "201905151200", "1",
                    CommunicationReceipt.RECEIPT_COPY, "125,00", "0,00", "25,00;25,00", "0,00;0,00", "0,00;0,00", "0,00;0,00"));
                Assert.Matches("^[0-9A-F]{40}$", api.LastControlCode);
                Assert.Equal(CommunicationStorage.STORAGE_STATUS_OK, api.LastStorageStatus);

                // "2019" is the 3rd argument of SendReceiptEx, after the two leading ids, so the
                // extended error is 3. Positions follow this method's own parameter list, not
                // SendReceipt's.
                Assert.Equal(CommunicationResult.RC_E_INVALID_PARAMETER, api.SendReceiptEx("5561234567", "POS1", "2019", "1",
                    CommunicationReceipt.RECEIPT_COPY, "125,00", "0,00", "25,00;25,00", "0,00;0,00", "0,00;0,00", "0,00;0,00"));
                Assert.Equal(3, api.LastExtendedError);
                api.Close();
            }
        }

        [Fact]
        public void SetPosId_GetPOSName_AndGetErrorLog_RaiseOneEventPerLine()
        {
            // Each --error gives a code, a date and a time.
            using (UnitStandIn unit = new UnitStandIn("/dev/ttyUSB22", TypeA + " --error 1010003 2019-05-01 10:15:00 --error 2010006 2019-05-02 11:00:00"))
            {
                Communication api = new Communication();
                int lines = 0;
                // Counts OnErrorLogReceived events; one is raised per log line.
                api.OnErrorLogReceived += () => lines++;
                Assert.Equal(CommunicationResult.RC_SUCCESS, api.Open(unit.ConnectionString));

                Assert.True(api.SetPosId("42"));
                // A 17-character id is refused and the id from the call above is kept.
                Assert.False(api.SetPosId("12345678901234567"));
                Assert.Equal("POS=42", api.GetPOSName());

                string log = api.GetErrorLog();
                // The log starts with the POS line, then has one line per error in
                // "date;time;code" order, so three lines raise three events.
                Assert.Equal("POS=42\n2019-05-01;10:15:00;1010003\n2019-05-02;11:00:00;2010006", log);
                Assert.Equal(3, lines);
                api.Close();
            }
        }
    }
}
