/*
 * Defines the contract an implementation uses to talk to a CleanCash unit, plus the enums it
 * reports through. Every method returns a CommunicationResult, where RC_SUCCESS is 0 and each
 * other code is non-zero, so callers test the returned value. Unit status, storage status and the
 * extended error code are not method results. They come back through separate read-only
 * properties. The interface is internal, while its enums and delegate are public.
 */
using System.Windows.Forms;

namespace CleanCash.Api.Interfaces
{
    /// <summary>
    /// Carries no arguments, so a handler learns only that the event fired and gets no log content
    /// from the call itself.
    /// </summary>
    public delegate void OnErrLogReceivedHandler();

    //---------------------------------------------------------------------------
    //                                ICommunication_1_1
    //---------------------------------------------------------------------------
    internal interface ICommunication_1_1
    {
        /// <summary>
        /// Uses the same delegate type as ICommunicator's event, though that interface names its
        /// event OnErrLogReceived.
        /// </summary>
        event OnErrLogReceivedHandler OnErrorLogReceived;

        //---- communication property ----
        string ApiDescription { get; }
        string ApiVersion { get; }
        string CashierId { get; set; }
        /// <summary>
        /// Read-only here; Open is the only member of this interface that accepts a connection
        /// string.
        /// </summary>
        string ConnectionString { get; }
        string LastControlCode { get; }
        CommunicationResult LastError { get; }
        CommunicationStatus LastUnitStatus { get; }
        string LastUnitStatusCodeList { get; }
        /// <summary>
        /// A plain int beside the LastError enum, so its values have no named meaning in this code.
        /// </summary>
        int LastExtendedError { get; }
        CommunicationStorage LastStorageStatus { get; }
        int LicensesInstalled { get; }
        string OrganisationNumber { get; }
        string PosId { get; }
        string UnitId { get; }
        CommunicationUnitType UnitType { get; }
        string UnitVersion { get; }
        bool IsOpen { get; }

        //---- communication methods ----
        CommunicationResult CheckPortStatus();
        CommunicationResult CheckStatus();
        /// <summary>
        /// The Ex variants take organisation number and POS id on each call, while the plain
        /// variants take neither. Here those two values are read-only properties, and RegisterPos
        /// is the only other method that accepts them.
        /// </summary>
        CommunicationResult CheckStatusEx(string organisationNo, string posId);
        CommunicationResult Close();
        CommunicationResult Open(string connectionString);
        CommunicationResult RegisterPos(string organisationNumber, string posId);
        /// <summary>
        /// Date, totals and VAT amounts are all strings, so their format is decided by the caller
        /// rather than by any typed parameter.
        /// </summary>
        CommunicationResult SendReceipt(string datetime, string receiptId, CommunicationReceipt receiptType, string receiptTotal, string negativeTotal, string vat1, string vat2, string vat3, string vat4);
        CommunicationResult SendReceiptEx(string organisationNo, string posId, string datetime, string receiptId, CommunicationReceipt receiptType, string receiptTotal, string negativeTotal, string vat1, string vat2, string vat3, string vat4);
        CommunicationResult StartReceipt();
    }
    //---------------------------------------------------------------------------
    //                        CommunicationReceipt enumeration
    //---------------------------------------------------------------------------
    public enum CommunicationReceipt
    {
        RECEIPT_NORMAL = 0,
        RECEIPT_COPY = 1,
        RECEIPT_TRAINING = 2,
        RECEIPT_PRO_FORMA = 3
    }
    //---------------------------------------------------------------------------
    //                          CommunicationResult enumeration
    //---------------------------------------------------------------------------
    public enum CommunicationResult
    {
        RC_SUCCESS = 0,
        RC_E_ILLEGAL = 1,
        RC_E_FAILURE = 2,
        RC_E_PORT_BUSY = 3,
        RC_E_INVALID_PORT = 4,
        RC_E_NULL_PARAMETER = 5,
        RC_E_INVALID_PARAMETER = 6,
        RC_E_LICENSE_EXCEEDED = 7,
        RC_E_NOT_CLEANCASH = 8,
        RC_E_NOT_SUPPORTED = 9
    }
    //---------------------------------------------------------------------------
    //                          CommunicationStatus enumeration
    //---------------------------------------------------------------------------
    public enum CommunicationStatus
    {
        STATUS_OK = 0,
        STATUS_WARNING = 1,
        STATUS_PROTOCOL_ERROR = 2,
        STATUS_ERROR = 3,
        STATUS_FATAL_ERROR = 4,
        STATUS_BUSY = 5,
        STATUS_UNKNOWN = 6,
        /// <summary>
        /// Jumps from 6 to 99, so the values are not contiguous; keep the explicit numbers when
        /// adding members.
        /// </summary>
        STATUS_COMMUNICATION_ERROR = 99
    }
    //---------------------------------------------------------------------------
    //                         CommunicationStorage enumeration
    //---------------------------------------------------------------------------
    public enum CommunicationStorage
    {
        STORAGE_STATUS_UNKNOWN = -1,
        STORAGE_STATUS_OK = 0,
        STORAGE_STATUS_HIGH = 1,
        STORAGE_STATUS_FULL = 2
    }
    //---------------------------------------------------------------------------
    //                        CommunicationUnitType enumeration
    //---------------------------------------------------------------------------
    public enum CommunicationUnitType
    {
        /// <summary>
        /// -1 marks unknown and 1 is unassigned, so casting an arbitrary int to this enum can yield
        /// a value with no named member.
        /// </summary>
        UNIT_TYPE_UNKNOWN = -1,
        UNIT_TYPE_A = 0,
        UNIT_TYPE_MU = 2,
        UNIT_TYPE_C1 = 3,
        UNIT_TYPE_C1_F = 4
    }
}
