/*
 * Wraps one CcspUnit handle behind a four-step state machine (Closed, Opened, PosRegistered,
 * InReceipt) and exposes it through ICommunication_1_1. Nearly every public member first checks
 * _disposed and _state, then delegates to _unit. Unit exceptions become CommunicationResult codes
 * through SetResult, which also records LastError and LastExtendedError. After a successful unit
 * call, UpdateStatusProperties copies the unit's reported values into the cached properties.
 * Callers go Open, RegisterPos, StartReceipt, then SendReceipt, or Open then SendReceiptEx. Close
 * returns to Closed, and the unit's error-log event is forwarded to OnErrorLogReceived.
 */
using System;
using System.IO;
using System.Reflection;

using CleanCash.Api.Interfaces;
using CleanCash.Api.Classes;
using CleanCash.Api.Exceptions;

namespace CleanCash.Api
{
    /// <summary>
    /// Most public methods report failure as a returned result code. The property getters instead
    /// throw CommunicationException while Closed, and everything that checks _disposed throws
    /// ObjectDisposedException once disposed.
    /// </summary>
    public class Communication : ICommunication_1_1
    {
        /// <summary>
        /// Used as the object name in ObjectDisposedException everywhere except CheckPortStatus,
        /// which uses the runtime type's full name.
        /// </summary>
        private const string ObjectName = "Communication";

        /// <summary>
        /// Written only by the CashierId setter, which limits it to 16 characters;
        /// InitializeProperties resets it to empty.
        /// </summary>
        private string _cashierId;
        private string _connectionString;
        private string _lastControlCode;
        private CommunicationResult _lastError;
        private int _lastExtendedError;
        private CommunicationStorage _lastStorageStatus;
        private int _licensesInstalled;
        private string _organisationNumber;
        private string _posId;
        /// <summary>
        /// Current lifecycle step; gates every property getter and the state-dependent methods.
        /// </summary>
        private ApiState _state;
        private string _unitId;
        private CommunicationUnitType _unitType;
        private string _unitVersion;

        /// <summary>
        /// Set once by Dispose(bool). IsOpen, SetPosId and the error-log and POS-name methods never
        /// read it, so they still reach _unit afterwards.
        /// </summary>
        private bool _disposed;

        public event OnErrLogReceivedHandler OnErrorLogReceived;

        /// <summary>
        /// Refreshed by UpdateStatusProperties; cleared to UNKNOWN before each status check or
        /// receipt, so a failed call leaves UNKNOWN rather than stale values.
        /// </summary>
        private CommunicationStatus _lastUnitStatus;
        private string _lastUnitStatusCodeList;

        // This unit handle is used to communicate with the
        // CleanCash Unit
        private CcspUnit _unit;


        /// <summary>
        /// Resets every cached value and assigns a new CcspUnit to _unit. It runs from the
        /// constructor and at the start of each Open, so nothing from an earlier session carries
        /// over. It writes through the private setters, which have no checks, so it works while
        /// Closed.
        /// </summary>
        private void InitializeProperties()
        {
            _cashierId = "";
            // Uses the private setter because the public getter would throw while _state is
            // Closed.
            ConnectionString = "";
            LastControlCode = "";
            LastError = CommunicationResult.RC_SUCCESS;
            LastExtendedError = 0;
            LastStorageStatus = CommunicationStorage.STORAGE_STATUS_UNKNOWN;
            LastUnitStatus = CommunicationStatus.STATUS_UNKNOWN;
            LastUnitStatusCodeList = "";
            LicensesInstalled = 0;
            OrganisationNumber = "";
            PosId = "";
            _state = ApiState.Closed;
            _unit = new CcspUnit();
            UnitId = "";
            UnitType = CommunicationUnitType.UNIT_TYPE_UNKNOWN;
            UnitVersion = "";
        }


        public string ApiDescription
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                return "CleanCash API for .Net";
            }
        }

        public string ApiVersion
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                // Reads the version from the metadata of the assembly this class is compiled into,
                // formatted as major.minor.build.revision.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string CashierId
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                // Unlike the methods, property access while Closed throws rather than returning a
                // code.
                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                return _cashierId;
            }
            set
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                if (value == null)
                    throw new CommunicationException(CommunicationResult.RC_E_INVALID_PARAMETER);
                // An empty string is accepted; a 17-character value throws RC_E_INVALID_PARAMETER
                // and keeps the old value.
                if (value.Length > 16)
                    throw new CommunicationException(CommunicationResult.RC_E_INVALID_PARAMETER);
                _cashierId = value;
            }
        }

        public string ConnectionString
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);

                return _connectionString;
            }
            private set { _connectionString = value; }
        }

        public string LastControlCode
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);

                return _lastControlCode;
            }
            private set { _lastControlCode = value; }
        }

        /// <summary>
        /// Readable in every state, including Closed, so a caller can inspect why Open or Close
        /// failed.
        /// </summary>
        public CommunicationResult LastError
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                return _lastError;
            }
            private set { _lastError = value; }
        }

        public int LastExtendedError
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                return _lastExtendedError;
            }
            private set { _lastExtendedError = value; }
        }

        public CommunicationStorage LastStorageStatus
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                return _lastStorageStatus;
            }
            private set { _lastStorageStatus = value; }
        }

        public CommunicationStatus LastUnitStatus
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                return _lastUnitStatus;
            }
            private set { _lastUnitStatus = value; }
        }

        public string LastUnitStatusCodeList
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                return _lastUnitStatusCodeList;
            }
            private set { _lastUnitStatusCodeList = value; }
        }

        public int LicensesInstalled
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                return _licensesInstalled;
            }
            private set { _licensesInstalled = value; }
        }

        public string OrganisationNumber
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                return _organisationNumber;
            }
            private set { _organisationNumber = value; }
        }

        public string PosId
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                return _posId;
            }
            private set { _posId = value; }
        }

        public string UnitId
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                // Lazy load: an empty id triggers CheckStatus, which refills it through
                // UpdateStatusProperties. If that check fails the id stays empty, and LastError is
                // overwritten with the check's result as a side effect of reading this property.
                if (_unitId == "")
                {
                    CheckStatus();
                }
                return _unitId;
            }
            private set { _unitId = value; }
        }

        public CommunicationUnitType UnitType
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                // Same lazy pattern as UnitId: an unknown type runs CheckStatus, which can change
                // LastError and LastExtendedError.
                if (_unitType == CommunicationUnitType.UNIT_TYPE_UNKNOWN)
                {
                    CheckStatus();
                }
                return _unitType;
            }
            private set { _unitType = value; }
        }

        public string UnitVersion
        {
            get
            {
                if (_disposed)
                    throw new ObjectDisposedException(ObjectName);

                if (_state == ApiState.Closed)
                    throw new CommunicationException(CommunicationResult.RC_E_ILLEGAL);
                // Same lazy pattern: an empty version triggers CheckStatus and stays empty if the
                // check fails.
                if (_unitVersion == "")
                {
                    CheckStatus();
                }
                return _unitVersion;
            }
            private set { _unitVersion = value; }
        }

        /// <summary>
        /// Only CheckStatus writes trace markers through this instance.
        /// </summary>
        Debug _d = new Debug();

        public Communication()
        {
            InitializeProperties();
        }

        /// <summary>
        /// The finalizer passes false, so it only sets _disposed and leaves _unit alone.
        /// </summary>
        ~Communication()
        {
            Dispose(false);
        }

        /// <summary>
        /// Repeated calls return at once because of the flag. Only the disposing path releases
        /// _unit, so managed objects are not touched from the finalizer.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            if (disposing)
            {
                if (_unit != null)
                {
                    _unit.Dispose();
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Shorthand that clears the extended error to 0.
        /// </summary>
        private CommunicationResult SetResult(CommunicationResult rc)
        {
            return SetResult(rc, 0);
        }

        /// <summary>
        /// Records both values and returns rc, so callers can write "return SetResult(...)" and get
        /// the same code that LastError now holds.
        /// </summary>
        private CommunicationResult SetResult(CommunicationResult rc, int extendedError)
        {
            LastExtendedError = extendedError;
            return LastError = rc;
        }

        /// <summary>
        /// The 1-based position of the bad argument becomes the extended error; for example, a null
        /// connection string in Open gives RC_E_INVALID_PARAMETER with extended error 1.
        /// </summary>
        private CommunicationResult SetInvalidParameter(int paramNo)
        {
            return SetResult(CommunicationResult.RC_E_INVALID_PARAMETER, paramNo);
        }

        /// <summary>
        /// Casts the unit's raw numeric status, storage and type values onto this API's enums, so
        /// those enums must keep the same numeric values. Called only after a unit call has
        /// completed without throwing.
        /// </summary>
        private void UpdateStatusProperties()
        {
            LastUnitStatus = (CommunicationStatus)_unit.LastUnitStatus;
            LastStorageStatus = (CommunicationStorage)_unit.LastStorageStatus;
            LastUnitStatusCodeList = _unit.LastUnitStatusCodeList;
            UnitVersion = _unit.LastUnitVersion;
            UnitType = (CommunicationUnitType)_unit.LastType;
            UnitId = _unit.LastIdentity;
            LicensesInstalled = _unit.LicensesInstalled;
        }

        /// <summary>
        /// While Closed this returns RC_E_FAILURE with extended error 1, not RC_E_ILLEGAL as the
        /// other methods do. Any exception from the unit maps to extended error 305.
        /// </summary>
        public CommunicationResult CheckPortStatus()
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);

            if (_state == ApiState.Closed)
            {
                return SetResult(CommunicationResult.RC_E_FAILURE, 1);
            }
            else
            {
                try
                {
                    _unit.CheckPortStatus();
                }
                catch (Exception)
                {
                    return SetResult(CommunicationResult.RC_E_FAILURE, 305);
                }
                return SetResult(CommunicationResult.RC_SUCCESS);
            }
        }

        /// <summary>
        /// Queries the unit and refreshes all cached status properties. The three lazy property
        /// getters and StartReceipt call it too.
        /// </summary>
        public CommunicationResult CheckStatus()
        {
            _d.WriteDebug(eDebugState.Debug, "CS 1");

            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (_state == ApiState.Closed)
            {
                return SetResult(CommunicationResult.RC_E_ILLEGAL);
            }
            else
            {
                _d.WriteDebug(eDebugState.Debug, "CS 2");

                try
                {
                    // Cleared before the unit call so that a thrown exception leaves these at
                    // UNKNOWN and empty instead of the previous reading.
                    LastStorageStatus = CommunicationStorage.STORAGE_STATUS_UNKNOWN;
                    LastUnitStatus = CommunicationStatus.STATUS_UNKNOWN;
                    LastUnitStatusCodeList = "";

                    _d.WriteDebug(eDebugState.Debug, "CS 3");

                    _unit.CheckStatus();
                    _d.WriteDebug(eDebugState.Debug, "CS 4");

                    UpdateStatusProperties();

                    _d.WriteDebug(eDebugState.Debug, "CS 5");
                }
                catch (CcspUnitException ex)
                {
                    // The unit's numeric error code is passed on as the extended error. Exception
                    // types not listed here propagate to the caller.
                    return SetResult(CommunicationResult.RC_E_FAILURE, (int)ex.Error);
                }
                catch (System.TimeoutException)
                {
                    return SetResult(CommunicationResult.RC_E_FAILURE, 305);
                }
                catch (System.UnauthorizedAccessException)
                {
                    return SetResult(CommunicationResult.RC_E_FAILURE, 801);
                }
                catch (System.IO.IOException)
                {
                    return SetResult(CommunicationResult.RC_E_FAILURE, 800);
                }
                _d.WriteDebug(eDebugState.Debug, "CS 6");

                return SetResult(CommunicationResult.RC_SUCCESS);
            }
        }

        /// <summary>
        /// Checks only that both arguments are non-empty, reporting 1 or 2 as the extended error,
        /// and then runs the same CheckStatus.
        /// </summary>
        public CommunicationResult CheckStatusEx(string organisationNo, string posId)
        {
            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (string.IsNullOrEmpty(organisationNo))
                return SetInvalidParameter(1);
            if (string.IsNullOrEmpty(posId))
                return SetInvalidParameter(2);
            return CheckStatus();
        }

        /// <summary>
        /// After closing, the cached fields keep their values, but the getters throw until the next
        /// Open resets them.
        /// </summary>
        public CommunicationResult Close()
        {
            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (_state == ApiState.Closed)
            {
                return SetResult(CommunicationResult.RC_E_ILLEGAL);
            }
            else
            {
                _unit.Close();
                _state = ApiState.Closed;
                return SetResult(CommunicationResult.RC_SUCCESS);
            }
        }

        /// <summary>
        /// Only allowed from Closed. A null connection string is rejected before anything is reset.
        /// </summary>
        public CommunicationResult Open(string connectionString)
        {
            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (_state != ApiState.Closed)
                return SetResult(CommunicationResult.RC_E_ILLEGAL);
            if (connectionString == null)
                return SetInvalidParameter(1);

            // Resetting also sets _state to Closed, so any failure below leaves the object Closed
            // with a fresh, unopened unit.
            InitializeProperties();
            try
            {
                // The event handler is attached only after the unit opens. Each Open works on a
                // new unit from InitializeProperties, so each unit gets exactly one subscription.
                _unit.Open(connectionString);

                // Setup Event delegate (OnErrorLogReceived)
                _unit.OnErrorLogReceived += new OnErrLogReceivedHandler(_unit_OnErrorLogReceived);
            }
            catch (System.ArgumentException)
            {
                // Exceptions are mapped as follows: ArgumentException gives invalid parameter 1,
                // InvalidOperationException gives RC_E_ILLEGAL, UnauthorizedAccessException gives
                // port busy, and IOException gives invalid port.
                return SetInvalidParameter(1);
            }
            catch (System.InvalidOperationException)
            {
                return SetResult(CommunicationResult.RC_E_ILLEGAL);
            }
            catch (System.UnauthorizedAccessException)
            {
                return SetResult(CommunicationResult.RC_E_PORT_BUSY);
            }
            catch (System.IO.IOException)
            {
                return SetResult(CommunicationResult.RC_E_INVALID_PORT);
            }
            // The connection string and the Opened state are recorded only once the unit has
            // opened without throwing.
            ConnectionString = connectionString;
            _state = ApiState.Opened;
            return SetResult(CommunicationResult.RC_SUCCESS);
        }

        /// <summary>
        /// Allowed from Opened or PosRegistered, so registering again replaces the pair; during a
        /// receipt it returns RC_E_ILLEGAL.
        /// </summary>
        public CommunicationResult RegisterPos(string organisationNumber, string posId)
        {
            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (_state != ApiState.Opened && _state != ApiState.PosRegistered)
            {
                return SetResult(CommunicationResult.RC_E_ILLEGAL);
            }
            else
            {
                // The organisation number must be exactly 10 characters; 9 or 11 give extended
                // error 1. The POS id may be empty but not null.
                if (organisationNumber == null || organisationNumber.Length != 10)
                    return SetResult(CommunicationResult.RC_E_INVALID_PARAMETER, 1);
                if (posId == null)
                    return SetResult(CommunicationResult.RC_E_INVALID_PARAMETER, 2);

                OrganisationNumber = organisationNumber;
                PosId = posId;
                _state = ApiState.PosRegistered;
                return SetResult(CommunicationResult.RC_SUCCESS);
            }
        }

        /// <summary>
        /// Converts the parameter name carried in the ArgumentException message into a 1-to-11
        /// extended error. An unrecognised message throws ArgumentOutOfRangeException. Because that
        /// is thrown inside SendReceiptHelper's catch handler, it escapes that method instead of
        /// becoming a result code.
        /// </summary>
        protected void HandleReceiptParameterException(int unitVersion, ArgumentException ex)
        {
            int extendedError;
            switch (ex.Message)
            {
                case "DateTime":
                    extendedError = 1;
                    break;
                case "ReceiptId":
                    extendedError = 2;
                    break;
                case "ReceiptType":
                    extendedError = 3;
                    break;
                case "ReceiptTotal":
                    extendedError = 4;
                    break;
                case "NegativeTotal":
                    extendedError = 5;
                    break;
                case "Vat1":
                    extendedError = 6;
                    break;

                case "Vat2":
                    extendedError = 7;
                    break;
                case "Vat3":
                    extendedError = 8;
                    break;
                case "Vat4":
                    extendedError = 9;
                    break;
                case "OrganisationNumber":
                    extendedError = 10;
                    break;
                case "PosId":
                    extendedError = 11;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("ex");
            }

            // Fix the returned values for 1.1 
            if (unitVersion == 2)
            {
                // With version 2, every number shifts up by two and wraps past 11. For example,
                // DateTime 1 becomes 3, OrganisationNumber 10 becomes 12 and then 1, and PosId 11
                // becomes 13 and then 2.
                extendedError += 2;
                if (extendedError > 11)
                    extendedError -= 11;
            }

            // Only the extended error is stored here; the caller sets LastError itself.
            LastExtendedError = extendedError;
        }

        /// <summary>
        /// Three unit errors map to their own result codes with extended error 0. Every other unit
        /// error becomes RC_E_FAILURE carrying the unit's numeric error.
        /// </summary>
        protected CommunicationResult HandleCcspUnitException(CcspUnitException ex)
        {
            switch (ex.Error)
            {
                case CcspUnitException.Errors.IllegalOperation:
                    return SetResult(CommunicationResult.RC_E_ILLEGAL);
                case CcspUnitException.Errors.LicenseExceeded:
                    return SetResult(CommunicationResult.RC_E_LICENSE_EXCEEDED);
                case CcspUnitException.Errors.NotACleanCashUnit:
                    return SetResult(CommunicationResult.RC_E_NOT_CLEANCASH);
            }
            return SetResult(CommunicationResult.RC_E_FAILURE, (int)ex.Error);
        }

        /// <summary>
        /// Shared body of SendReceipt and SendReceiptEx. unitVersion selects the numbering for
        /// parameter errors, and the organisation number and POS id come from the properties that
        /// the caller has already set.
        /// </summary>
        protected CommunicationResult SendReceiptHelper(int unitVersion,
            string datetime, string receiptId, CommunicationReceipt receiptType,
            string receiptTotal, string negativeTotal, string vat1, string vat2, string vat3, string vat4)
        {
            // Cleared first, so a failed send leaves an empty control code and UNKNOWN statuses.
            LastControlCode = "";
            LastStorageStatus = CommunicationStorage.STORAGE_STATUS_UNKNOWN;
            LastUnitStatus = CommunicationStatus.STATUS_UNKNOWN;
            try
            {
                string dataReceiptType;
                // Translates the enum into the text the unit expects. An unknown value raises
                // ArgumentException("ReceiptType"), which is caught below as extended error 3, or
                // 5 under version 2.
                switch (receiptType)
                {
                    case CommunicationReceipt.RECEIPT_NORMAL:
                        dataReceiptType = "normal";
                        break;
                    case CommunicationReceipt.RECEIPT_COPY:
                        dataReceiptType = "kopia";
                        break;
                    case CommunicationReceipt.RECEIPT_PRO_FORMA:
                        dataReceiptType = "profo";
                        break;
                    case CommunicationReceipt.RECEIPT_TRAINING:
                        dataReceiptType = "ovning";
                        break;
                    default:
                        throw new ArgumentException("ReceiptType");
                }
                // These getters throw only when Closed, which the public callers have already
                // ruled out.
                _unit.SendReceipt(OrganisationNumber, PosId,
                    datetime, receiptId, dataReceiptType,
                    receiptTotal, negativeTotal, vat1, vat2, vat3, vat4);
                // The control code is read only after the send completes; any exception skips this
                // and the status refresh.
                LastControlCode = _unit.LastControlCode;
                UpdateStatusProperties();
            }
            catch (ArgumentException ex)
            {
                HandleReceiptParameterException(unitVersion, ex);
                // Passes on the extended error that HandleReceiptParameterException has just
                // stored.
                return SetResult(CommunicationResult.RC_E_INVALID_PARAMETER, LastExtendedError);
            }
            catch (CcspUnitException ex2)
            {
                return HandleCcspUnitException(ex2);
            }
            catch (System.TimeoutException)
            {
                return SetResult(CommunicationResult.RC_E_FAILURE, 305);
            }
            catch (System.UnauthorizedAccessException)
            {
                return SetResult(CommunicationResult.RC_E_FAILURE, 801);
            }
            catch (System.IO.IOException)
            {
                return SetResult(CommunicationResult.RC_E_FAILURE, 800);
            }
            return SetResult(CommunicationResult.RC_SUCCESS);
        }

        /// <summary>
        /// Requires InReceipt and uses version 1 parameter numbering. The state is not changed
        /// afterwards, so further receipts can follow without another StartReceipt.
        /// </summary>
        public CommunicationResult SendReceipt(string datetime, string receiptId, CommunicationReceipt receiptType,
            string receiptTotal, string negativeTotal, string vat1, string vat2, string vat3, string vat4)
        {
            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (_state != ApiState.InReceipt)
                return SetResult(CommunicationResult.RC_E_ILLEGAL);

            return SendReceiptHelper(1,
                datetime, receiptId, receiptType, receiptTotal,
                negativeTotal, vat1, vat2, vat3, vat4);
        }

        /// <summary>
        /// Works from Opened or PosRegistered without RegisterPos or StartReceipt. The given pair
        /// overwrites the stored organisation number and POS id, but the state stays unchanged; it
        /// uses version 2 parameter numbering.
        /// </summary>
        public CommunicationResult SendReceiptEx(string organisationNumber, string posId,
            string datetime, string receiptId, CommunicationReceipt receiptType,
            string receiptTotal, string negativeTotal, string vat1, string vat2, string vat3, string vat4)
        {
            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (_state != ApiState.Opened && _state != ApiState.PosRegistered)
            {
                return SetResult(CommunicationResult.RC_E_ILLEGAL);
            }
            else
            {
                // Same rule as RegisterPos: exactly 10 characters for the organisation number, and
                // any non-null POS id.
                if (organisationNumber == null || organisationNumber.Length != 10)
                    return SetResult(CommunicationResult.RC_E_INVALID_PARAMETER, 1);
                if (posId == null)
                    return SetResult(CommunicationResult.RC_E_INVALID_PARAMETER, 2);

                OrganisationNumber = organisationNumber;
                PosId = posId;

                return SendReceiptHelper(2, datetime, receiptId, receiptType, receiptTotal,
                    negativeTotal, vat1, vat2, vat3, vat4);
            }
        }

        /// <summary>
        /// Only from PosRegistered; afterwards RegisterPos and SendReceiptEx return RC_E_ILLEGAL
        /// until Close.
        /// </summary>
        public CommunicationResult StartReceipt()
        {
            if (_disposed)
                throw new ObjectDisposedException(ObjectName);

            if (_state != ApiState.PosRegistered)
                return SetResult(CommunicationResult.RC_E_ILLEGAL);
            _state = ApiState.InReceipt;
            // Reading UnitType already runs CheckStatus when the type is unknown, so this call
            // repeats it only if the type is still unknown. Whatever either check reports, the
            // final SetResult overwrites LastError with RC_SUCCESS.
            if (UnitType == CommunicationUnitType.UNIT_TYPE_UNKNOWN)
            {
                CheckStatus();
            }
            return SetResult(CommunicationResult.RC_SUCCESS);
        }

        /// <summary>
        /// A value longer than 16 characters returns false without reaching the unit; otherwise the
        /// unit's own answer is returned. No disposal or state check is made.
        /// </summary>
        public bool SetPosId(string PosId)
        {
            if (PosId.Length > 16)
                return false;
            return _unit.SetPOS(PosId);
        }

        /// <summary>
        /// Declared in lifecycle order; Closed is the default value of the field.
        /// </summary>
        private enum ApiState
        {
            Closed,
            Opened,
            PosRegistered,
            InReceipt
        }

        /// <summary>
        /// Passes the unit's error-log stream through, rethrowing any exception from the unit; no
        /// state check is made.
        /// </summary>
        public string GetErrorLogStream()
        {
            string log = "";

            try
            {
                log = _unit.GetErrorLogStream();
            }
            catch (TimeoutException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return log;
        }

        /// <summary>
        /// Like GetErrorLogStream, any exception from the unit reaches the caller.
        /// </summary>
        public string GetErrorLog()
        {
            try
            {
                return _unit.GetErrorLog();
            }
            catch (TimeoutException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Any exception from the unit, timeout or otherwise, is turned into an empty string.
        /// </summary>
        public string GetPOSName()
        {
            try
            {
                return _unit.GetPOSName();
            }
            catch (TimeoutException)
            {
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Forwards the unit's event; the null check means having no subscribers is allowed.
        /// </summary>
        void _unit_OnErrorLogReceived()
        {
            if (OnErrorLogReceived != null)
                OnErrorLogReceived();
        }

        /// <summary>
        /// Suppressing finalization after the managed cleanup stops the finalizer from running
        /// Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reports the unit's own open flag rather than _state and does not check _disposed.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (_unit == null)
                    return false;
                return _unit.IsOpen;
            }
        }
    }
}
