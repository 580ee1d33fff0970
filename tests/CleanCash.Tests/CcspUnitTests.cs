/*
 * Tests CcspUnit with ScriptedCommunicator in place of the serial communicator; it records each
 * frame sent and answers it through a delegate given the request name and frame. OpenUnit always
 * answers IQ with an IR frame holding the chosen identity and version, so each test fixes the unit
 * type and licence count before its own requests. Frame, Name and Fields build and take apart
 * frames in the "#!#LLL#NAME#field#...LRC" layout, so the assertions can compare request names and
 * field lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CleanCash.Api.Classes;
using CleanCash.Api.Exceptions;
using CleanCash.Api.Interfaces;
using Xunit;

namespace CleanCash.Tests
{
    /// <summary>
    /// CcspUnit driven through a scripted ICommunicator that answers each request by its name.
    /// </summary>
    public class CcspUnitTests
    {
        /// <summary>
        /// ReadResponse always throws TimeoutException and the error-log and POS-name reads throw
        /// NotSupportedException, so replies only come through SendMessageReadResponse.
        /// </summary>
        private class ScriptedCommunicator : ICommunicator
        {
            public readonly List<string> Sent = new List<string>();
            public Func<string, string, string> Answer;
            public bool IsOpen { get; private set; }
#pragma warning disable 67
            /// <summary>
            /// Declared to meet the interface; nothing raises it.
            /// </summary>
            public event OnErrLogReceivedHandler OnErrLogReceived;
#pragma warning restore 67

            public void Open(string portName, int speed, CommunicatorFlow flow) { IsOpen = true; }
            public void Close() { IsOpen = false; }
            public void Dispose() { IsOpen = false; }
            public void CheckPortStatus() { }
            public string ReadResponse() { throw new TimeoutException(); }
            public void SendMessage(string message) { Sent.Add(message); }
            public string ReadErrorLog(string msg) { throw new NotSupportedException(); }
            public string ReadPOSName(string msg) { throw new NotSupportedException(); }
            public string ReadErrorLogStream() { throw new NotSupportedException(); }

            public string SendMessageReadResponse(string message)
            {
                Sent.Add(message);
                string reply = Answer(Name(message), message);
                // A null answer behaves like a unit that does not reply.
                if (reply == null) throw new TimeoutException();
                return reply;
            }
        }

        /// <summary>
        /// CcspUnit.Open takes the communicator from this factory, which returns the same instance
        /// every time, so Sent keeps growing across a Close and a reopen.
        /// </summary>
        private class ScriptedUnit : CcspUnit
        {
            public readonly ScriptedCommunicator Scripted = new ScriptedCommunicator();
            protected override ICommunicator CommunicatorFactory() { return Scripted; }
        }

        private static string Name(string frame)
        {
            // The name starts at index 7, after "#!#", three length digits and '#'; "#!#00D#IQ#"
            // plus LRC and CR gives "IQ".
            return frame.Substring(7, frame.IndexOf('#', 7) - 7);
        }

        private static string Frame(string name, params string[] fields)
        {
            // The length is name + 1 + each field + 1, plus 10, matching Compose; Frame("ACK")
            // gives 3 + 0 + 11 = 14, "#!#00E#ACK#". It counts the closing CR, although the
            // returned reply ends at the LRC.
            string head = "#!#" + (name.Length + fields.Sum(f => f.Length + 1) + 11).ToString("X3") + "#" + name + "#"
                + string.Concat(fields.Select(f => f + "#"));
            return head + CcspComposer.CalculateLrc(head).ToString("X2");
        }

        private static List<string> Fields(string frame)
        {
            // Between "#!#LLL#" and the LRC and CR: the name and each field, all followed by '#'.
            string[] parts = frame.Substring(7, frame.Length - 10).Split('#');
            // Only for sent frames, which end in LRC and CR: "SP#12;13#" splits into "SP", "12;13"
            // and a trailing "", and dropping the first and last leaves the fields.
            return parts.Skip(1).Take(parts.Length - 2).ToList();
        }

        private static ScriptedUnit OpenUnit(string identity, string version, Func<string, string, string> answer)
        {
            ScriptedUnit unit = new ScriptedUnit();
            // The IR fields are the identity, "1" and the version, whatever request the test
            // scripts.
            unit.Scripted.Answer = (name, frame) => name == "IQ" ? Frame("IR", identity, "1", version) : answer(name, frame);
            unit.Open("COM7:9600,N");
            return unit;
        }

        /// <summary>
        /// A receipt that passes every check in CcspComposer.ReceiptFields, in frame order.
        /// </summary>
        private static readonly string[] Receipt = { "5561234567", "POS1", "201905151200", "17", "normal", "100,00", "0,00",
            "25,00;20,00", "0,00;0,00", "0,00;0,00", "0,00;0,00" };

        private static void Send(CcspUnit unit, params string[] r)
        {
            unit.SendReceipt(r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10]);
        }

        [Fact]
        public void CheckStatus_TypeA_ReadsIdentityAndBasicStatus()
        {
            // SIR status "1" reads as Warning; the basic status reply carries no storage level, so
            // it stays Unknown.
            ScriptedUnit unit = OpenUnit("RIHTT00010000001", "P1.0.8 L1", (name, frame) => name == "SIQ" ? Frame("SIR", "1", "0042") : null);

            unit.CheckStatus();

            Assert.Equal(CcspUnit.UnitType.TypeA, unit.LastType);
            Assert.Equal("P1.0.8 L1", unit.LastUnitVersion);
            Assert.Equal(1, unit.LicensesInstalled);
            Assert.Equal(CcspUnit.UnitStatus.Warning, unit.LastUnitStatus);
            Assert.Equal("0042", unit.LastUnitStatusCodeList);
            Assert.Equal(CcspUnit.StorageStatus.Unknown, unit.LastStorageStatus);
            Assert.Equal(new[] { "IQ", "SIQ" }, unit.Scripted.Sent.Select(Name));
        }

        [Fact]
        public void CheckStatus_OtherTypes_UseExtendedStatus_AndLicencesFromVersion()
        {
            // "L12" in the version gives 12 licences, and the third SRX field "1" reads as High
            // storage.
            ScriptedUnit unit = OpenUnit("RIHTT00015000001", "P1.2.0 L12", (name, frame) => name == "SXQ" ? Frame("SRX", "0", "0000", "1") : null);

            unit.CheckStatus();

            Assert.Equal(CcspUnit.UnitType.TypeMultiUser, unit.LastType);
            Assert.Equal(12, unit.LicensesInstalled);
            Assert.Equal(CcspUnit.UnitStatus.Ok, unit.LastUnitStatus);
            Assert.Equal(CcspUnit.StorageStatus.High, unit.LastStorageStatus);

            // Reopened, the same unit with the same version gives its licences again.
            unit.Close();
            // The scripted communicator is reused, so the reopened unit asks for its identity
            // again and gets the same one.
            unit.Open("COM7:9600,N");
            unit.CheckStatus();
            Assert.Equal(12, unit.LicensesInstalled);
        }

        [Fact]
        public void SendReceipt_TypeA_SendsStartHeaderAndSignatureRequest()
        {
            ScriptedUnit unit = OpenUnit("RIHTT00010000001", "P1.0.8 L1", (name, frame) =>
                name == "SQ" ? Frame("SR", "ABC123") : name == "SIQ" ? Frame("SIR", "0", "") : Frame("ACK"));

            Send(unit, Receipt);

            Assert.Equal("ABC123", unit.LastControlCode);
            List<string> sent = unit.Scripted.Sent.Select(Name).ToList();
            Assert.Equal(new[] { "IQ", "STR", "RH", "SQ" }, sent.Take(4));
            // Sent[2] is the RH frame; its fields are the receipt fields in the order given.
            Assert.Equal(Receipt, Fields(unit.Scripted.Sent[2]));
        }

        [Fact]
        public void SendReceipt_OtherType_RetryClearsTheNewSessionFlag()
        {
            int attempts = 0;
            // attempts counts only requests other than IQ; the first gets "garbage", which fails
            // to parse and makes CcspUnit send RR again, answered with an RRR whose last field "2"
            // reads as full storage.
            ScriptedUnit unit = OpenUnit("RIHTT00011000001", "P1.2.0 L1", (name, frame) =>
                ++attempts == 1 ? "garbage" : Frame("RRR", "CODE9", "RIHTT00011000001", "0", "2"));

            Send(unit, Receipt);

            Assert.Equal("CODE9", unit.LastControlCode);
            Assert.Equal(CcspUnit.StorageStatus.Full, unit.LastStorageStatus);
            List<string> rr = unit.Scripted.Sent.Where(f => Name(f) == "RR").ToList();
            Assert.Equal(2, rr.Count);
            Assert.Equal("1", Fields(rr[0]).Last());
            Assert.Equal("0", Fields(rr[1]).Last());
            // Serial plus eleven receipt fields are the first twelve; only the thirteenth, the
            // new-session flag, changes on the retry.
            Assert.Equal(Fields(rr[0]).Take(12), Fields(rr[1]).Take(12));
            // Both frames pass CcspMessage's length and LRC checks.
            new CcspMessage(rr[0]);
            new CcspMessage(rr[1]);
        }

        [Fact]
        public void SendReceipt_RejectedField_ThrowsArgumentExceptionNamingTheField()
        {
            // Every reply would time out, yet validation throws before any RR is sent.
            ScriptedUnit unit = OpenUnit("RIHTT00011000001", "P1.2.0 L1", (name, frame) => null);
            string[] names = { "OrganisationNumber", "PosId", "DateTime", "ReceiptId", "ReceiptType", "ReceiptTotal",
                "NegativeTotal", "Vat1", "Vat2", "Vat3", "Vat4" };
            // Each value breaks only its own field: "556123456" has nine digits, "0.00" uses a
            // point, "0,00;" has no amount.
            string[] bad = { "556123456", "", "2019051512", "A1", "kvitto", "100", "0.00", "25;20", "x", "", "0,00;" };

            for (int i = 0; i < names.Length; i++)
            {
                // A fresh copy each time, so exactly one field is bad and the exception names it.
                string[] r = (string[])Receipt.Clone();
                r[i] = bad[i];
                ArgumentException ex = Assert.Throws<ArgumentException>(() => Send(unit, r));
                Assert.Equal(names[i], ex.Message);
            }
            Assert.DoesNotContain(unit.Scripted.Sent, f => Name(f) == "RR");
        }

        [Fact]
        public void SendReceipt_StorageFullNak_ThrowsAndRecordsFullStorage()
        {
            // A NAK with code "10" reads as full storage.
            ScriptedUnit unit = OpenUnit("RIHTT00011000001", "P1.2.0 L1", (name, frame) => Frame("NAK", "10"));

            CcspUnitException ex = Assert.Throws<CcspUnitException>(() => Send(unit, Receipt));

            Assert.Equal(CcspUnitException.Errors.UnitStorageFull, ex.Error);
            Assert.Equal(CcspUnit.StorageStatus.Full, unit.LastStorageStatus);
            Assert.Equal(CcspUnit.UnitStatus.FatalError, unit.LastUnitStatus);
        }

        [Fact]
        public void SetPOS_SendsTheIds_AndRefusesWhatCannotBeSent()
        {
            ScriptedUnit unit = OpenUnit("RIHTT00010000001", "P1.0.8 L1", (name, frame) => Frame("ACK"));

            Assert.True(unit.SetPOS("12;13"));
            Assert.False(unit.SetPOS(""));
            Assert.False(unit.SetPOS("1#2"));

            // Single shows that "" and "1#2", for which ComposeSetPOS returns "", never reach the
            // communicator.
            Assert.Equal(new[] { "12;13" }, Fields(unit.Scripted.Sent.Single()));
        }
    }
}
