/*
 * Drives a unit over a serial link with a text request and reply protocol. Open parses a
 * connection string, builds a communicator through an overridable, platform-chosen factory and
 * keeps port, speed and flow so the link can be reopened later. Exchanges made through
 * SendMessageGetResponse reopen a closed communicator, try up to three times, turn NAK replies
 * into exceptions and call SyncConnection to realign the stream after timeouts or stray replies.
 * GetIdentity and SetLastIdentity work out the unit type and licence count, which decide the
 * status and receipt requests used. SendReceipt, CheckStatus and the receipt helpers leave their
 * results in the Last* properties.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace CleanCash.Api.Classes
{
    /// <summary>
    /// Serial port that keeps its own reference to the base stream after opening and disposes it
    /// explicitly. Open and Dispose hide the base members with new, so they run only when called
    /// through a variable of this type; a call through a SerialPort or IDisposable reference
    /// reaches the base versions instead.
    /// </summary>
    public class DisposeableSerialPort : SerialPort
    {
        /// <summary>
        /// Set by Open and cleared by Dispose; it is the stream whose finalizer was suppressed,
        /// kept so Dispose can either dispose it or hand it back to the finalizer.
        /// </summary>
        private Stream _baseStream;
        private bool _disposed = false;

        public DisposeableSerialPort(string portName)
            : base(portName)
        {
        }


        /// <summary>
        /// Refuses to reopen a disposed port. After base.Open succeeds, the stream's finalizer is
        /// suppressed, so from then on this object's Dispose or finalizer is what releases or
        /// re-registers that stream.
        /// </summary>
        public new void Open()
        {
            if (_disposed) throw new ObjectDisposedException(this.GetType().FullName);
            
            base.Open();
            _baseStream = BaseStream;
            GC.SuppressFinalize(_baseStream);
        }

        /// <summary>
        /// With disposing true it disposes the port and then the cached stream, swallowing
        /// exceptions from each so a failure in the first does not skip the second. On the
        /// finalizer path it only re-registers the stream for finalization, leaving that stream to
        /// its own finalizer. Both paths mark the instance disposed, and nulling the field keeps a
        /// second call from touching the stream again.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    base.Dispose();
                }
                catch (Exception)
                {
                    // ignore any exceptions
                }

                if (_baseStream != null)
                {
                    try
                    {
                        _baseStream.Dispose();
                    }
                    catch (Exception)
                    {
                        // ignore any exceptions
                    }
                    _baseStream = null;
                }
            }
            else
            {
                if (_baseStream != null)
                {
                    GC.ReRegisterForFinalize(_baseStream);
                    _baseStream = null;
                }
            }

            _disposed = true;
        }

        public new void Dispose()
        {
            Dispose(true);
            // Explicit disposal has already dealt with the stream, so this object's own finalizer
            // is no longer needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only if Dispose was never called through this type.
        /// </summary>
        ~DisposeableSerialPort()
        {
            Dispose(false);
        }
    }

    public class CcspUnit : IDisposable
    {
        /// <summary>
        /// Storage fill level. Unknown is the value used after a reset and before a reply has been
        /// parsed; received numbers are cast straight into this type, so a number without a named
        /// member is stored as that raw value.
        /// </summary>
        public enum StorageStatus
        {
            Unknown = -1,
            Ok = 0,
            High = 1,
            Full = 2
        }

        /// <summary>
        /// Unit state as reported in status and register-receipt replies. The received integer is
        /// cast directly, with no range check.
        /// </summary>
        public enum UnitStatus
        {
            Ok = 0,
            Warning = 1,
            ProtocolError = 2,
            Error = 3,
            FatalError = 4,
            Busy = 5,
            Unknown = 6,
            CommunicationError = 99
        }

        public enum UnitType
        {
            TypeUnknown = -1,
            /// <summary>
            /// Has no explicit value and follows -1, so it is 0. Only this type uses the plain
            /// status request and the stepwise receipt path.
            /// </summary>
            TypeA,
            TypeMultiUser = 2,
            TypeC1 = 3,
            TypeC1F = 4
        };

        public delegate void OnIdentityChangeHandler(object sender, string identity);
        /// <summary>
        /// Raised by SetLastIdentity only when an identity different from the stored one is
        /// accepted.
        /// </summary>
        public event OnIdentityChangeHandler OnIdentityChange;

        /// <summary>
        /// Relayed from the communicator's own error-log event, which is subscribed whenever a
        /// communicator is opened.
        /// </summary>
        public event CleanCash.Api.Interfaces.OnErrLogReceivedHandler OnErrorLogReceived;

        /// <summary>
        /// Assigned in Open as soon as the format matches, before speed and flow are checked, so it
        /// can hold a string whose Open then failed.
        /// </summary>
        public string ConnectionString { get; protected set; }
        /// <summary>
        /// Cleared at the start of each SendReceipt and filled from the signature or
        /// register-receipt reply.
        /// </summary>
        public string LastControlCode { get; protected set; }
        public bool IsOpen { get; protected set; }
        public string LastIdentity { get; protected set; }
        public UnitType LastType { get; protected set; }
        public StorageStatus LastStorageStatus { get; protected set; }
        public string LastUnitStatusCodeList { get; protected set; }
        public UnitStatus LastUnitStatus { get; protected set; }

        public string LastUnitVersion
        {
            get
            {
                return _lastUnitVersion;
            }
            protected set
            {
                // An empty value never replaces the stored one. Licences are read from the version
                // while LicensesInstalled is 0 (identity digit '5' or an unknown type), also when the
                // version is unchanged, since Close and a new identity reset the count. For example
                // "P1.0 L12" sets 12, while a trailing "L" with no digits leaves 0.
                if (value.Length == 0) return;
                if (LicensesInstalled == 0)
                {
                    Match m = ParseVersionRegex.Match(value);
                    if (m.Success)
                    {
                        if (m.Groups.Count == 2)
                        {
                            int licenses;
                            if (Int32.TryParse(m.Groups["Licenses"].Value, out licenses))
                            {
                                LicensesInstalled = licenses;
                            }
                        }
                    }
                }

                _lastUnitVersion = value;
            }
        }
        /// <summary>
        /// Fixed by the identity digit; 0 means the count is unknown and may still be read from the
        /// version string.
        /// </summary>
        public int LicensesInstalled { get; protected set; }

        /// <summary>
        /// Case-insensitive and unanchored. "COM3:115200,rts" gives Port "COM3", Speed "115200" (3
        /// to 6 digits) and Flow "rts"; the port is everything before the first colon.
        /// </summary>
        protected readonly Regex ConnectionStringRegex = new Regex(@"(?i)(?<Port>[^:]+):(?<Speed>\d{3,6}),(?<Flow>(N(one)?)|(R(TS)?))", RegexOptions.Compiled);
        /// <summary>
        /// Requires a token starting with P or R, one whitespace character and an L at the end of
        /// the string; the licence digits are optional, so a match alone does not guarantee a
        /// number.
        /// </summary>
        protected readonly Regex ParseVersionRegex = new Regex(@"[PR][^\s]+\sL(?<Licenses>\d{1,3})?$", RegexOptions.Compiled);

        /// <summary>
        /// Number of send attempts per message in SendMessageGetResponse, not the number of extra
        /// retries.
        /// </summary>
        protected readonly int MaxRetries = 3;

        /// <summary>
        /// Null before Open, after Close and after an IOException reset; SendMessageGetResponse
        /// then reopens it from the stored connection settings.
        /// </summary>
        protected Interfaces.ICommunicator Communicator = null;
        /// <summary>
        /// Serial number for extended receipts; it is post-incremented per receipt and reset to 0
        /// by Close, so the first receipt after opening uses 0.
        /// </summary>
        protected uint SendReceiptSerial = 0;

        private bool _disposed = false;
        /// <summary>
        /// These three are stored only after a successful open and are not cleared by Close, so
        /// they keep the last working settings for reconnection.
        /// </summary>
        private Interfaces.CommunicatorFlow _connectionFlow;
        private string _connectionPort;
        private int _connectionSpeed;
        private string _lastUnitVersion;

        public CcspUnit()
        {
            InitializeProperties();
        }

        ~CcspUnit()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns false and changes nothing when the identity equals the stored one, so type and
        /// licence count, including a count read from the version, survive repeated identity
        /// replies. A new identity must start with "RIHTT" or a unit exception is thrown.
        /// </summary>
        protected bool SetLastIdentity(string identity)
        {
            if (identity == LastIdentity) return false;

            if (!identity.StartsWith("RIHTT"))
                throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.NotACleanCashUnit);

            // The tenth character selects type and licences, so the identity needs at least ten
            // characters. For example, a '3' there gives a multi-user unit with 10 licences.
            switch (identity.Substring(9, 1))
            {
                case "0":
                    LastType = UnitType.TypeA;
                    LicensesInstalled = 1;
                    break;
                case "1":
                    LastType = UnitType.TypeC1;
                    LicensesInstalled = 1;
                    break;
                case "2":
                    LastType = UnitType.TypeMultiUser;
                    LicensesInstalled = 5;
                    break;
                case "3":
                    LastType = UnitType.TypeMultiUser;
                    LicensesInstalled = 10;
                    break;
                case "4":
                    LastType = UnitType.TypeMultiUser;
                    LicensesInstalled = 20;
                    break;
                case "5":
                    LastType = UnitType.TypeMultiUser;
                    // Left at 0 so the LastUnitVersion setter can take the count from the
                    // version's L suffix.
                    LicensesInstalled = 0;
                    break;
                case "6":
                    LastType = UnitType.TypeC1F;
                    LicensesInstalled = 1;
                    break;
                default:
                    // Any other digit gives an unknown type, so SendReceipt and CheckStatus will
                    // request the identity again before their next use.
                    LastType = UnitType.TypeUnknown;
                    LicensesInstalled = 0;
                    break;
            }

            LastIdentity = identity;
            // Raised after LastIdentity is updated, so handlers reading the property see the new
            // value.
            if (OnIdentityChange != null) OnIdentityChange(this, identity);

            return true;
        }

        /// <summary>
        /// Runs once. Only the explicit path calls Close, and it must come before the flag is set
        /// because Close throws on a disposed object; the finalizer path leaves the communicator
        /// alone.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                Close();
            }

            _disposed = true;
        }

        /// <summary>
        /// Puts every Last* property and the receipt serial back to the "nothing known" state
        /// shared by the constructor and Close. IsOpen becomes false, so public calls that check it
        /// throw until Open succeeds again.
        /// </summary>
        private void InitializeProperties()
        {
            IsOpen = false;
            LastStorageStatus = StorageStatus.Unknown;
            LastUnitStatus = UnitStatus.Unknown;
            LastType = UnitType.TypeUnknown;
            LastUnitStatusCodeList = "";
            LastUnitVersion = "";
            LastIdentity = "";
            LastControlCode = "";
            LicensesInstalled = 0;
            // Only drops the reference; Close disposes the communicator before calling this.
            Communicator = null;
            SendReceiptSerial = 0;
        }
        
        /// <summary>
        /// Virtual so a derived class can supply another communicator. Unix and macOS get the Mono
        /// implementation, every other platform the default RS-232 one.
        /// </summary>
        protected virtual Interfaces.ICommunicator CommunicatorFactory()
        {
                //Running on  a mono platform -> use MonoRs232Communicator
                if (Environment.OSVersion.Platform == PlatformID.Unix ||
                        Environment.OSVersion.Platform == PlatformID.MacOSX)
                {
                    return new MonoRs232Communicator();
                }
                return new Rs232Communicator();
        }

        private void Communicator_OnErrLogReceived()
        {
            if (OnErrorLogReceived != null) OnErrorLogReceived();
        }

        /// <summary>
        /// Same as the three-argument form with no new-session flag handling.
        /// </summary>
        protected CcspMessage SendMessageGetResponse(string message, CcspMessage.MessageTypes expectedResponse)
        {
            return SendMessageGetResponse(message, expectedResponse, false);
        }

        /// <summary>
        /// Sends one request and returns the first reply of the expected type. Timeouts and replies
        /// of the wrong type trigger SyncConnection before the next attempt; unreadable replies and
        /// NAKs not mapped below are simply retried. After three failed attempts the last parsed
        /// reply decides the exception. An IOException disposes and drops the communicator before
        /// rethrowing.
        /// </summary>
        protected CcspMessage SendMessageGetResponse(string message, CcspMessage.MessageTypes expectedResponse, bool hasNewSessionFlag)
        {
            CcspMessage result = null;
            //check if communication object is initialized and open
            if ((Communicator == null) || !Communicator.IsOpen)
            {
                if (Communicator != null) Communicator.Dispose();
                // Reconnects with the port, speed and flow saved by the last successful Open, and
                // subscribes the error-log relay again on the new communicator.
                Communicator = Open(_connectionPort, _connectionSpeed, _connectionFlow);
                Communicator.OnErrLogReceived += Communicator_OnErrLogReceived;
            }

            string messageToSend = message;
            for (int retry = 0; retry < MaxRetries; retry++)
            {
                string response;
                try
                {
                    // From the second attempt on, a message sent with the new-session flag is
                    // rewritten once with the flag cleared. The flag is reset here, so later
                    // attempts reuse the rewritten text.
                    if (hasNewSessionFlag && (retry > 0))
                    {
                        //set new session flag (erase flag from message first)
                        hasNewSessionFlag = false;
                        // Drops the last five characters, taken as the flag, '#', two LRC hex
                        // digits and the carriage return. A message ending "1#A3\r" becomes its
                        // prefix plus "0#", a fresh two-digit LRC and "\r".
                        int end = message.Length - 5;
                        Trace.Assert(end > 0);

                        StringBuilder sb = new StringBuilder(messageToSend, 0, end, messageToSend.Length);
                        sb.Append("0#");
                        //recalculate lrc
                        byte lrc = CcspComposer.CalculateLrc(sb.ToString());
                        sb.Append(lrc.ToString("X2"));
                        sb.Append('\r');
                        messageToSend = sb.ToString();
                    }

                    response = Communicator.SendMessageReadResponse(messageToSend);
                }
                catch (TimeoutException)
                {
                    // A timeout can leave replies out of step with requests, so the stream is
                    // realigned first; SyncConnection's own exceptions propagate out of this
                    // method.
                    SyncConnection();
                    continue;
                }
                catch (IOException)
                {
                    //reset communicator, as stream has been disposed upon this exception
                    Communicator.Dispose();
                    Communicator = null;
                    // Because Communicator is now null, the next call opens a fresh one.
                    throw;
                }


                try
                {
                    // result keeps the last parsed reply across attempts. If the first attempt
                    // gets a wrong message type and the next two time out, the failure after the
                    // loop is built from that first reply.
                    result = new CcspMessage(response);
                }
                catch (Exceptions.CcspMessageException)
                {
                    //could not understand response, retry
                    continue;
                }

                if (result.MessageType == expectedResponse)
                {
                    return result;
                }
                else if (result.MessageType == CcspMessage.MessageTypes.Nak)
                {
                    // A NAK is acted on only when it carries exactly one field; otherwise it
                    // counts as unreadable.
                    if (result.Fields.Count != 1)
                    {
                        //could not understand response, retry
                        continue;
                    }

                    // These codes end the loop at once, because repeating the request cannot help.
                    // Fatal codes also record the unit status, and a full store sets the storage
                    // status, before throwing.
                    switch (result.Error)
                    {
                        case CcspMessage.NakErrors.InvalidSequence:
                            throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.IllegalOperation);
                        case CcspMessage.NakErrors.NotOperational:
                            LastUnitStatus = UnitStatus.FatalError;
                            throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.UnitNotOperational);
                        case CcspMessage.NakErrors.InvalidPosId:
                        case CcspMessage.NakErrors.LicensesExceeded:
                            throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.LicenseExceeded);
                        case CcspMessage.NakErrors.InternalError:
                            LastUnitStatus = UnitStatus.FatalError;
                            throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.UnitInternalError);
                        case CcspMessage.NakErrors.InternalStorageFull:
                            LastUnitStatus = UnitStatus.FatalError;
                            LastStorageStatus = StorageStatus.Full;
                            throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.UnitStorageFull);
                        case CcspMessage.NakErrors.InvalidSequenceNumber:
                            throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.InvalidSequenceNumber);
                        default:
                            //retry on failure
                            continue;
                    }
                }
                else
                {
                    //Unexpected response received, synchronize connection and retry
                    SyncConnection();
                    // Moves on to the next attempt after realigning.
                    continue;
                }
            }

            //all retries exhausted, no response.
            if (result == null)
            {
                //we got no response at all.
                throw new TimeoutException("Timeout while communicating.");
            }

            //Unit failed or returned unexpected response after all retries
            //Determine what happened
            if (result.MessageType == CcspMessage.MessageTypes.Nak)
            {
                //The unit could process it but returned an error
                switch (result.Error)
                {
                    // Reached only with a NAK that did not end the loop. These codes throw inside
                    // the loop when the NAK has one field, so here they come from NAKs with
                    // another field count.
                    case CcspMessage.NakErrors.InvalidSequence:
                    case CcspMessage.NakErrors.NotOperational:
                    case CcspMessage.NakErrors.InvalidPosId:
                    case CcspMessage.NakErrors.InternalError:
                    case CcspMessage.NakErrors.LicensesExceeded:
                    case CcspMessage.NakErrors.InternalStorageFull:
                        throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.UnexpectedResponse);
                    // Codes the loop answers by retrying end here as a general failure once all
                    // attempts are used.
                    case CcspMessage.NakErrors.Unknown:
                    case CcspMessage.NakErrors.Ok:
                    case CcspMessage.NakErrors.InvalidLrc:
                    case CcspMessage.NakErrors.UnknownMessageType:
                    case CcspMessage.NakErrors.InvalidDataOrParameter:
                    case CcspMessage.NakErrors.InvalidSequenceNumber:
                        throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.Failure);
                    default:
                        // Any NakErrors value not listed above.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                //The unit returned an unexpected response
                throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.UnexpectedResponse, result.MessageType.ToString());
            }
        }

        /// <summary>
        /// Realigns request and reply streams in three stages. It sends identity requests until one
        /// gets an answer, reads up to three answers for an identity reply, then sends a status
        /// request and drains queued identity replies until the status reply arrives. Each stage
        /// that fails throws TimeoutException or SyncFailed, and an IOException drops the
        /// communicator as elsewhere.
        /// </summary>
        protected void SyncConnection()
        {
            CcspMessage response = null;
            string answer = null;
            // Counts identity requests sent in the first stage; the last stage uses it to estimate
            // how many delayed identity replies may still be queued.
            int ticks = 0;
            
            string request = CcspComposer.ComposeIdentityRequest();

            // Up to ten identity requests, stopping at the first one that gets any answer at all.
            for (int i = 0; i < 10; i++)
            {
                ticks++;
                try
                {
                    answer = Communicator.SendMessageReadResponse(request);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (IOException)
                {
                    //reset communicator, as stream has been disposed upon this exception
                    Communicator.Dispose();
                    Communicator = null;
                    throw;
                }
                break;
            }
            if (answer == null)
            {
                // Ten timeouts in a row.
                throw new TimeoutException();
            }

            // The answer read in the final pass is never parsed, so an identity reply must turn up
            // among the first three answers checked.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    response = new CcspMessage(answer);
                    if (response.MessageType == CcspMessage.MessageTypes.IdentityResponse)
                    {
                        break;
                    }
                }
                catch (Exceptions.CcspMessageException)
                {
                    //so its a retry
                }
                // Cleared so a timeout on the resend shows as no answer.
                answer = null;
                try
                {
                    answer = Communicator.SendMessageReadResponse(request);
                }
                catch (TimeoutException)
                {
                    //so its a retry
                }
                catch (IOException)
                {
                    //reset communicator, as stream has been disposed upon this exception
                    Communicator.Dispose();
                    Communicator = null;
                    throw;
                }
            }
            if (answer == null)
            {
                throw new TimeoutException();
            }
            // Answers arrived but none parsed as an identity reply.
            if ((response == null) || (response.MessageType != CcspMessage.MessageTypes.IdentityResponse))
            {
                throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.SyncFailed);
            }

            // A different request type lets the code tell the fresh reply apart from identity
            // replies that arrive late.
            request = CcspComposer.ComposeStatusInformationRequest();





            try
            {
                Communicator.SendMessage(request);

                int countId = 0;

                for (int i = 0; i < 3; i++)
                {
                    // Reads without sending again, so replies already queued are consumed first.
                    answer = Communicator.ReadResponse();
                    try
                    {
                        response = new CcspMessage(answer);
                    }
                    catch (Exceptions.CcspMessageException)
                    {
                        //send request and retry
                        Communicator.SendMessage(request);
                        continue;
                    }

                    switch (response.MessageType)
                    {
                        case CcspMessage.MessageTypes.StatusInformationResponse:
                            return;
                        // A NAK uses up one of the three reads without resending.
                        case CcspMessage.MessageTypes.Nak:
                            break;
                        case CcspMessage.MessageTypes.IdentityResponse:
                            countId++;
                            // With four identity requests sent, the first three identity replies
                            // do not use up a read and the fourth does, so stale replies cannot
                            // exhaust the attempts.
                            if (countId < ticks) i--;
                            break;
                        default:
                            // Any other message type is treated as noise, and the status request
                            // is sent again.
                            Communicator.SendMessage(request);
                            break;
                    }
                }
            }
            catch (IOException)
            {
                //reset communicator, as stream has been disposed upon this exception
                Communicator.Dispose();
                Communicator = null;
                throw;
            }

            // Three reads passed without a status reply.
            throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.SyncFailed);
        }

        /// <summary>
        /// Asks the communicator to check the port and throws if the unit is disposed, not open or
        /// the port is closed. On failure it drops the communicator so the next exchange reopens
        /// it.
        /// </summary>
        public void CheckPortStatus()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);
            if (!IsOpen) throw new InvalidOperationException("Unit not open.");

            if ((Communicator == null) || (!Communicator.IsOpen))
            {
                throw new IOException("Port is closed");
            }

            try
            {
                Communicator.CheckPortStatus();
            }
            catch (ObjectDisposedException)
            {
                //reset and rethrow
                Communicator = null;
                // Here the reference is dropped without calling Dispose, unlike the IOException
                // path below.
                throw;
            }
            catch (IOException)
            {
                //reset and rethrow
                Communicator.Dispose();
                Communicator = null;
                throw;
            }
        }

        /// <summary>
        /// Refreshes LastUnitStatus, LastUnitStatusCodeList and LastStorageStatus. They are reset
        /// first, so a failure part way leaves them Unknown or empty instead of stale.
        /// </summary>
        public void CheckStatus()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);
            if (!IsOpen) throw new InvalidOperationException("Unit not open.");

            LastUnitStatus = UnitStatus.Unknown;
            LastUnitStatusCodeList = "";
            LastStorageStatus = StorageStatus.Unknown;

            // The request format depends on the unit type, so an unknown type is resolved first.
            if (LastType == UnitType.TypeUnknown)
            {
                GetIdentity();
            }

            string txOut;
            CcspMessage rxMsg;
            int status;

            // Type A replies have no storage field, so LastStorageStatus stays Unknown for them;
            // the code list field is optional.
            if (LastType == UnitType.TypeA)
            {
                txOut = CcspComposer.ComposeStatusInformationRequest();
                rxMsg = SendMessageGetResponse(txOut, CcspMessage.MessageTypes.StatusInformationResponse);
                if (!Int32.TryParse(rxMsg.Fields[0], out status))
                {
                    throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.InvalidDataReceived, "Could not parse status");
                }
                LastUnitStatus = (UnitStatus)status;

                if (rxMsg.Fields.Count > 1)
                {
                    LastUnitStatusCodeList = rxMsg.Fields[1].TrimEnd();
                }
            }
            else
            {
                txOut = CcspComposer.ComposeStatusInformationRequestExtended();
                rxMsg = SendMessageGetResponse(txOut, CcspMessage.MessageTypes.StatusInformationResponseExtended);

                if (!Int32.TryParse(rxMsg.Fields[0], out status))
                {
                    throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.InvalidDataReceived, "Could not parse status");
                }
                LastUnitStatus = (UnitStatus)status;

                LastUnitStatusCodeList = rxMsg.Fields[1].TrimEnd();

                // An unparsable storage field is not an error; the status just stays Unknown.
                if (Int32.TryParse(rxMsg.Fields[2], out status))
                {
                    LastStorageStatus = (StorageStatus)status;
                }
            }
        }

        /// <summary>
        /// Stepwise receipt for type A units: start, header, then a signature request only for the
        /// exact, case-sensitive types "normal" and "kopia". For other types LastControlCode keeps
        /// the empty value SendReceipt set.
        /// </summary>
        protected void SendReceiptV1(CcspReceipt r)
        {
            string msg = CcspComposer.ComposeStartReceipt();
            SendMessageGetResponse(msg, CcspMessage.MessageTypes.Ack);

            msg = CcspComposer.ComposeReceiptHeader(r);
            SendMessageGetResponse(msg, CcspMessage.MessageTypes.Ack);

            if ((r.ReceiptType == "normal") || (r.ReceiptType == "kopia"))
            {
                msg = CcspComposer.ComposeSignatureRequest();
                CcspMessage retMsg = SendMessageGetResponse(msg, CcspMessage.MessageTypes.SignatureResponse);
                if (retMsg.Fields.Count < 1) throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.InvalidDataReceived);
                LastControlCode = retMsg.Fields[0];
            }

            //request identity and status
            GetIdentity();
            // Both refresh calls go through the full request path, so each can throw after the
            // receipt itself was accepted.
            CheckStatus();
        }

        /// <summary>
        /// One-message receipt for every type except A. The reply's fields are, in order, control
        /// code, identity, unit status and storage status, and at least four are required.
        /// </summary>
        protected void SendReceiptEx(CcspReceipt r)
        {
            // The serial is used up even if sending fails, so the next receipt never repeats it.
            uint curSerial = SendReceiptSerial++;
            string msg = CcspComposer.ComposeRegisterReceipt(curSerial, true, r);

            // New-session handling is on, so a retried send carries the cleared flag.
            CcspMessage retMsg = SendMessageGetResponse(msg, CcspMessage.MessageTypes.RegisterReceiptResponse, true);
            if (retMsg.Fields.Count < 4) throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.InvalidDataReceived);

            LastControlCode = retMsg.Fields[0].Trim();

            int status;
            if (!Int32.TryParse(retMsg.Fields[2], out status))
            {
                throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.InvalidDataReceived, "Could not parse status");
            }
            LastUnitStatus = (UnitStatus)status;

            // The storage field is read only for an Ok status; otherwise a full status query
            // replaces both status values.
            if (LastUnitStatus == UnitStatus.Ok)
            {
                if (!Int32.TryParse(retMsg.Fields[3], out status))
                {
                    throw new Exceptions.CcspUnitException(Exceptions.CcspUnitException.Errors.InvalidDataReceived, "Could not parse status");
                }
                LastStorageStatus = (StorageStatus)status;
            }
            else
            {
                CheckStatus();
            }

            // May change type, licences and fire OnIdentityChange, and throws if the reply
            // identity lacks the expected prefix, after the status values are already stored.
            SetLastIdentity(retMsg.Fields[1]);

        }

        /// <summary>
        /// Returns false both when no message could be composed and when any exception occurs
        /// during the exchange, so callers cannot tell the two apart. It does not check whether the
        /// unit is open.
        /// </summary>
        public bool SetPOS(String NewPOS)
        {
            string msg = CcspComposer.ComposeSetPOS(NewPOS);
            if (msg == "") return false;
            try
            {
                SendMessageGetResponse(msg, CcspMessage.MessageTypes.Ack);
            }

            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Public entry for one receipt. It clears the result properties, packs the arguments,
        /// makes sure the unit type is known and picks the stepwise or one-message path.
        /// </summary>
        public void SendReceipt(string organisationNumber, string posId, string datetime, string receiptId, string receiptType, string receiptTotal, string negativeTotal, string vat1, string vat2, string vat3, string vat4)
        {
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);
            if (!IsOpen) throw new InvalidOperationException("Unit not open.");

            LastControlCode = "";
            LastUnitStatus = UnitStatus.Unknown;
            LastUnitStatusCodeList = "";
            LastStorageStatus = StorageStatus.Unknown;

            CcspReceipt r = new CcspReceipt
                                {
                                    OrganisationNumber = organisationNumber,
                                    PosId = posId,
                                    DateTime = datetime,
                                    ReceiptId = receiptId,
                                    ReceiptType = receiptType,
                                    ReceiptTotal = receiptTotal,
                                    NegativeTotal = negativeTotal,
                                    Vat1 = vat1,
                                    Vat2 = vat2,
                                    Vat3 = vat3,
                                    Vat4 = vat4
                                };

            if (LastType == UnitType.TypeUnknown)
            {
                GetIdentity();
            }

            if (LastType == UnitType.TypeA)
            {
                SendReceiptV1(r);
            }
            else
            {
                SendReceiptEx(r);
            }
        }

        /// <summary>
        /// Requests the identity, stores identity, type and licences, then the version, and returns
        /// the identity now stored.
        /// </summary>
        public string GetIdentity()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);
            if (!IsOpen) throw new InvalidOperationException("Unit not open.");

            string msg = CcspComposer.ComposeIdentityRequest();
            CcspMessage retMsg = SendMessageGetResponse(msg, CcspMessage.MessageTypes.IdentityResponse);
            // The identity and version fields are read by index, so at least three fields are
            // expected.
            System.Diagnostics.Trace.Assert(retMsg.Fields.Count >= 3);

            // Must run before LastUnitVersion is set: it resets LicensesInstalled, and the version
            // setter parses licences only while that is 0.
            SetLastIdentity(retMsg.Fields[0]);

            LastUnitVersion = retMsg.Fields[2];

            return LastIdentity;
        }

        /// <summary>
        /// Creates and opens a communicator; if opening fails, the new one is disposed before the
        /// exception propagates, so the caller gets either an open communicator or an exception.
        /// </summary>
        protected Interfaces.ICommunicator Open(string port, int speed,
                                                Interfaces.CommunicatorFlow flow)
        {
            Interfaces.ICommunicator comm = null;
            try
            {
                comm = CommunicatorFactory();
                comm.Open(port, speed, flow);
            }
            catch (Exception)
            {
                if (comm != null)
                {
                    comm.Dispose();
                }
                throw;
            }

            return comm;
        }

        /// <summary>
        /// Parses the connection string, opens the port and marks the unit open. A second Open
        /// without Close is refused.
        /// </summary>
        public void Open(string connectionString)
        {
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);
            if (connectionString == null) throw new ArgumentNullException("connectionString");
            if (Communicator != null) throw new InvalidOperationException("Attempting to open a port which is already open.");

            Match m = ConnectionStringRegex.Match(connectionString);
            if (!m.Success) throw new ArgumentException("Connection string has an invalid format.");
            ConnectionString = connectionString;

            int speed;
            if (!Int32.TryParse(m.Groups["Speed"].Value, out speed))
                throw new ArgumentOutOfRangeException("connectionString", "Port speed has an invalid value.");

            string port = m.Groups["Port"].Value;

            // Uppercased because the pattern is case-insensitive, so "rts" and "RTS" both choose
            // RTS.
            string sFlow = m.Groups["Flow"].Value.ToUpper();
            Interfaces.CommunicatorFlow flow;
            switch (sFlow)
            {
                case "N":
                case "NONE":
                    flow = Interfaces.CommunicatorFlow.None;
                    break;
                case "R":
                case "RTS":
                    flow = Interfaces.CommunicatorFlow.RTS;
                    break;
                default:
                    throw new ArgumentException("Connection string has invalid format. (Flow control)");
            }
            //Ignore COM9999 - this is just to check for API and unit dll
            if (port == "COM9999")
                return;

            // Reached only for a real port; for "COM9999" the method returns with IsOpen false, so
            // later public calls report the unit as not open.
            Interfaces.ICommunicator comm = Open(port, speed, flow);
            _connectionSpeed = speed;
            _connectionFlow = flow;
            _connectionPort = port;
            
            // Settings and communicator are stored only after the open succeeded, so a failed Open
            // leaves Communicator null and a retry possible.
            Communicator = comm;
            Communicator.OnErrLogReceived += Communicator_OnErrLogReceived;
            IsOpen = true;
        }

        /// <summary>
        /// Disposes the communicator and resets all state, including IsOpen and the receipt serial.
        /// Connection settings and ConnectionString are kept. Close can be called repeatedly until
        /// the unit is disposed.
        /// </summary>
        public void Close()
        {
            if (_disposed) throw new ObjectDisposedException(GetType().FullName);

            if (Communicator != null)
            {
                Communicator.Dispose();
                Communicator = null;
            }

            InitializeProperties();
        }

        public void Dispose()
        {
            // Dispose(true) closes the port, so the finalizer is not needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Calls the communicator directly, without the open checks, reconnection or retries of
        /// SendMessageGetResponse, so it needs an open communicator.
        /// </summary>
        internal string GetErrorLog()
        {
            try
            {
                return Communicator.ReadErrorLog(CcspComposer.ComposeErrorLogRequest());
            }
            catch (TimeoutException tou)
            {
                throw tou;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads from the communicator directly, without sending a request first and without
        /// reconnection; exceptions propagate to the caller.
        /// </summary>
        internal string GetErrorLogStream()
        {
            string rtnVal = "";
            try
            {
                rtnVal = Communicator.ReadErrorLogStream();

            }
            catch (TimeoutException tou)
            {
                throw tou;

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return rtnVal;
        }

        /// <summary>
        /// Sends the error-log request to the communicator's POS-name reader, with the same direct,
        /// non-reconnecting behaviour as GetErrorLog.
        /// </summary>
        internal string GetPOSName()
        {
            try
            {
                return Communicator.ReadPOSName(CcspComposer.ComposeErrorLogRequest());
            }
            catch (TimeoutException tou)
            {
                throw tou;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

namespace CleanCash.Api.Exceptions
{
    /// <summary>
    /// Thrown when a reply cannot be understood; SendMessageGetResponse and SyncConnection catch it
    /// and treat the reply as unreadable.
    /// </summary>
    public class CcspMessageException : ApplicationException
    {
        public enum ErrorType
        {
            UnknownError,
            InvalidLrc,
            UnknownMessageType,
            InvalidDataOrParameter,
            InvalidMessage,
            InvalidLength
        }

        /// <summary>
        /// Constructors that take no ErrorType leave this at its default, the first member,
        /// UnknownError.
        /// </summary>
        public CcspMessageException.ErrorType ErrorCode { get; private set; }

        public CcspMessageException()
        {
        }

        /// <summary>
        /// Uses the member name as the message, so ErrorType.InvalidLrc gives the message
        /// "InvalidLrc".
        /// </summary>
        public CcspMessageException(ErrorType error)
            : this(error.ToString())
        {
            ErrorCode = error;
        }

        public CcspMessageException(ErrorType error, string message)
            : base(message)
        {
            ErrorCode = error;
        }

        public CcspMessageException(string message)
            : base(message)
        {
        }

        public CcspMessageException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
