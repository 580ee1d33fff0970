/*
 * Wraps a CleanCash `Communication` object over a serial port. `OpenConnection` opens it with a
 * "port:speed,N" string and checks the unit's status, then caches the unit id, firmware, derived
 * version and license numbers, type and statuses in fields that read-only properties expose.
 * `ResetData` clears that cache whenever the status check or the copy fails, so the properties
 * mean nothing until a successful open. `Refresh` reopens the connection to detect a swapped unit
 * and raises `NewUnit`. Error-log reads also pick the POS ids out of the log's first line, and
 * `SetPOS` overwrites the same cached value once the unit accepts a new one.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using CleanCash.Api;
using CleanCash.Api.Interfaces;
using CleanCash.Api.Exceptions;

namespace CleanCashServiceUtilityV2.Classes
{
    internal class CConnection : IDisposable
    {
        internal event OnDataReceived DataReceived;
        internal event OnNewUnit NewUnit;
        internal event OnErrorLogReceivedHandler OnErrorLogReceived;

        /// <summary>
        /// Starts as true and no code here assigns it, so `BETA` always reports true.
        /// </summary>
        private bool _beta = true;

        public bool BETA
        {
            get { return _beta; }
        }

        Communication _communication = null;

        public readonly String COMPort = "";
        public readonly Int32 Speed = 0;

        private String _model = "";
        /// <summary>
        /// Before any open this is `UNIT_TYPE_A`, not unknown, so `CCTypeName` reads "CleanCash
        /// Type A" until `ResetData` or `CopyData` replaces it.
        /// </summary>
        private CommunicationUnitType _type = CommunicationUnitType.UNIT_TYPE_A;
        private CTestCcApiDll _apiTest = null;
        private int _license = 0;

        public string CCModel { get { return _model; } }
        public CommunicationUnitType CCType { get { return _type; } }
        public CTestCcApiDll APIUse { get { return _apiTest; } }
        public int License { get { return _license; } }
        public string CCTypeName { get { return GetUnitTypeAsName(_type); } }
        private String _firmware = "";
        public string CCFirmware { get { return _firmware; } }
        private Int32 _version = 0;
        public Int32 CCVersion { get { return _version; } }
        private String _status = "";
        public String CCStatus { get { return _status; } }
        private String _storageStatus = "";
        public String CCStorageStatus { get { return _storageStatus; } }
        private String _posIDs = "";
        public String CCPOSIds { get { return _posIDs; } }

        public CConnection(String ComPort, Int32 ComSpeed)
        {
            COMPort = ComPort;
            Speed = ComSpeed;

            // Failure to build the API test helper is swallowed, so `APIUse` may stay null and
            // callers must check it.
            try
            {
                 _apiTest = new CTestCcApiDll(ComPort, ComSpeed);
            }
            catch (Exception)
            {
                // ignore this if present, may or may not
            }

            // Unlike the helper above, a failure to create the library object is rethrown, so a
            // constructed instance always holds a non-null `_communication`.
            try
            {
                _communication = new Communication();
                // Library error-log notifications are relayed through this instance's own
                // `OnErrorLogReceived` event.
                _communication.OnErrorLogReceived += new CleanCash.Api.Interfaces.OnErrLogReceivedHandler(_communication_OnErrorLogReceived);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        void _communication_OnErrorLogReceived()
        {
            if (this.OnErrorLogReceived != null)
                this.OnErrorLogReceived();
        }

        /// <summary>
        /// Returns false when the unit reports no success or the data copy fails, with the cache
        /// cleared in both cases; exceptions from `Open` or `CheckStatus` propagate to the caller.
        /// </summary>
        internal Boolean OpenConnection()
        {
            try
            {
                // open the connection
                _communication.Open(String.Format("{0}:{1},N", COMPort, Speed));

                // is unit sending, or should we ask for status, i.e check connection?
                if (_communication.CheckStatus() != CleanCash.Api.Interfaces.CommunicationResult.RC_SUCCESS)
                {
                    ResetData();
                    return false;
                }

                // set up the connection and do the initial stuff
                if (!CopyData()) return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        private void ResetData()
        {
            _firmware = "";
            _version = 0;
            _license = 0;
            _model = "";
            _type = CommunicationUnitType.UNIT_TYPE_UNKNOWN;
            _status = "";
            _storageStatus = "";
            _posIDs = "";
        }

        private void _communication_DataReceived(string Data)
        {
            if (DataReceived != null)
                DataReceived(Data);
        }

        private void _communication_OnDataReceived(string DataString)
        {
            if (DataReceived != null)
                DataReceived(DataString);
        }

        /// <summary>
        /// Only a `CommunicationException` is caught; it clears every field so a half-copied set of
        /// values never survives, while other exceptions propagate.
        /// </summary>
        private Boolean CopyData()
        {
            try
            {
                _model = _communication.UnitId;
                _firmware = _communication.UnitVersion;
                _version = GetVersion(_firmware);
                _license = GetLicense(_firmware);
                _type = _communication.UnitType;
                _status = _communication.LastUnitStatus.ToString();
                _storageStatus = _communication.LastStorageStatus.ToString();
                // POS ids are not read here; they are filled later from an error log or by
                // `SetPOS`.
                _posIDs = "";
            }
            catch (CommunicationException)
            {
                ResetData();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Concatenates every digit before the first 'L', ignoring dots and letters. For example,
        /// "1.0.9L25" gives "109" and so 109, and a firmware with no 'L' uses all of its digits.
        /// </summary>
        private Int32 GetVersion(String firmware)
        {
            String ver = "";

            if (firmware == "") return 0;

            foreach (Char c in firmware)
            {
                // The match is case-sensitive, so a lowercase 'l' does not end the version part.
                if (c == 'L') break;    // stop processing if L encountered

                if (Char.IsNumber(c))
                    ver += c.ToString();
            }
            
            if (ver != "")
            {                
                Int32 retNo = 0;
                // A digit string too long for `Int32` fails `TryParse`, and 0 is returned.
                if (Int32.TryParse(ver, out retNo))
                    return retNo;
                
            }

            return 0;
        }

        /// <summary>
        /// Collects every digit after the first 'L', including digits after any later 'L'. For
        /// example, "1.0.9L25" gives 25, and no 'L' or no digits after it gives 0.
        /// </summary>
        private int GetLicense(string firmware)
        {
            String lic = "";
            Boolean summ = false;

            if (firmware == "") return 0;

            foreach (Char c in firmware)
            {
                if (summ)
                {
                    if (Char.IsNumber(c))
                        lic += c.ToString();
                }

                if (c == 'L') summ = true;
            }

            if (lic != "")
            {
                Int32 retNo = 0;
                if (Int32.TryParse(lic, out retNo))
                    return retNo;

            }

            return 0;
        }

        internal void CloseConnection()
        {
            try
            {
                // Closes only when the library reports the port open, so calling this on a closed
                // connection does nothing.
                if (_communication.IsOpen)
                    _communication.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void _port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (DataReceived != null)
                DataReceived((sender as SerialPort).ReadExisting());
        }

        /// <summary>
        /// `UNIT_TYPE_UNKNOWN` and any value not listed fall through to the same fallback text.
        /// </summary>
        private String GetUnitTypeAsName(CommunicationUnitType communicationUnitType)
        {
            switch (communicationUnitType)
            {
                case CommunicationUnitType.UNIT_TYPE_A:
                    return "CleanCash Type A";                    
                case CommunicationUnitType.UNIT_TYPE_C1:
                    return "CleanCash Type C";                    
                case CommunicationUnitType.UNIT_TYPE_C1_F:
                    return "CleanCash Type CF";                    
                case CommunicationUnitType.UNIT_TYPE_MU:
                    return "CleanCash Type MU";                    
                case CommunicationUnitType.UNIT_TYPE_UNKNOWN:
                    return "Okänd typ";                    
                default:
                    return "Okänd typ";
            }
        }

        /// <summary>
        /// Closes first and then disposes the library object; the API test reference is only
        /// dropped, not disposed.
        /// </summary>
        public void Dispose()
        {
            CloseConnection();
            if (_communication != null)
                _communication.Dispose();

            _apiTest = null;

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The old id is read from the library before closing, because the reopen overwrites it.
        /// The boolean returned by `OpenConnection` is ignored, so the ids are compared even after
        /// a failed reopen. For example, old id "A1" and new id "B2" raise `NewUnit("A1", "B2")`.
        /// </summary>
        internal void Refresh()
        {
            String OldId = this._communication.UnitId;

            // better solution, that the app closes the connection!
            this.CloseConnection();
            this.OpenConnection();

            try
            {
                if (String.Compare(OldId, this._communication.UnitId) != 0)
                    RaiseEventOnNewUnit(OldId, this._communication.UnitId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void RaiseEventOnNewUnit(string OldId, string NewId)
        {
            if (NewUnit != null)
                NewUnit(OldId, NewId);
        }

        internal String GetErrorLog()
        {
            // Both log readers also refresh `_posIDs` from the first log line as a side effect.
            String info = this._communication.GetErrorLog();

            this.DetermineAndSetIfPOS(info);

            return info;
        }

        internal String GetErrorLogStream()
        {
            String info = this._communication.GetErrorLogStream();

            this.DetermineAndSetIfPOS(info);
            
            return info;
        }

        /// <summary>
        /// Returns the trimmed text after the first '=', for example "POS=12 " gives "12". An '='
        /// at index 0 or no '=' at all gives "".
        /// </summary>
        private string GetPOS(string POSId)
        {
            if (POSId == "") return "";

            int pos = POSId.IndexOf('=');
            if (pos > 0)
            {
                return POSId.Substring((pos + 1), POSId.Length - (pos + 1)).Trim();
            }

            return "";
        }

        /// <summary>
        /// Looks only at the first line. Splitting on '\n' leaves a trailing '\r', which `Trim`
        /// removes, so "POSID=ABC\r\n..." stores "ABC". A first line without '=' leaves the
        /// previous `_posIDs` unchanged.
        /// </summary>
        private void DetermineAndSetIfPOS(String Err)
        {
            if (Err == "") return;

            String[] lines = Err.Split('\n');

            int pos = lines[0].IndexOf('=');
            if (pos > 0)
            {
                _posIDs = lines[0].Substring((pos + 1), lines[0].Length - (pos + 1)).Trim();
            }
        }

        internal bool UnitSupportsErrorLogRequest()
        {
            switch (_type)
            {
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_A:
                    // `_version` is built from digits only, so firmware "1.0.9" gives 109 and
                    // passes, "1.0.8" gives 108 and fails, and "1.1.0" gives 110 and passes.
                    return (_version >= 109);               // must current at least 1.0.9
                
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_MU:
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_C1:
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_C1_F:
                    return true;

                // An unknown type, including the state after `ResetData`, never supports the
                // request.
                case CleanCash.Api.Interfaces.CommunicationUnitType.UNIT_TYPE_UNKNOWN:
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns false when the connection is not open, when the unit rejects the id, or on any
        /// exception.
        /// </summary>
        internal Boolean SetPOS(String NewPOS)
        {
            if (_communication == null) return false;
            if (!(_communication.IsOpen)) return false;

            try
            {
                if (_communication.SetPosId(NewPOS))
                {
                    // The cached POS ids change only after the unit accepts the new value, so a
                    // failed call keeps the old one.
                    _posIDs = NewPOS;
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
