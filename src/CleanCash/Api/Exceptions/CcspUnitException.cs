/*
 * Exception that carries a numeric error code from its nested Errors enum alongside the usual
 * message and optional inner exception.
 */
using System;

namespace CleanCash.Api.Exceptions
{
    public class CcspUnitException : ApplicationException
    {
        public enum Errors
        {
            /// <summary>
            /// Zero is also the default value of an Errors field.
            /// </summary>
            Unknown = 0x0,
            IllegalOperation = 0x1,
            Failure = 0x2,
            LicenseExceeded = 0x7,
            NotACleanCashUnit = 0x8,
            NotSupported = 0x9,
            InvalidDataReceived = 0x3E0,
            InvalidSequenceNumber = 0x3E1,
            UnitStorageFull = 0x3E2,
            UnitInternalError = 0x3E3,
            UnitNotOperational = 0x3E4,
            SyncFailed = 0x3E5,
            UnexpectedResponse = 0x3E6,
        }

        private Errors _error;
        /// <summary>
        /// The private setter means the code can only be assigned by the constructors.
        /// </summary>
        public Errors Error { get { return _error; } private set { _error = value; } }

        /// <summary>
        /// This overload passes no message, so the message comes from the base class default.
        /// </summary>
        public CcspUnitException(Errors error) { Error = error; }

        public CcspUnitException(Errors error, String message) : base(message) { Error = error; }

        public CcspUnitException(Errors error, String message, Exception innerException) : base(message, innerException)
        { Error = error; }
    }
}
