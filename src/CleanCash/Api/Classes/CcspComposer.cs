using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace CleanCash.Api.Classes
{
    /// <summary>
    /// Builds the request frames CcspUnit sends, in the form CcspMessage parses: "#!#", three hex
    /// digits of the frame length including the closing CR, "#", the message name, "#", each field
    /// followed by "#", two hex digits of LRC over everything before them, then CR.
    /// </summary>
    public static class CcspComposer
    {
        // Request names, each beside the reply CcspUnit expects for it.
        private const string IdentityRequest = "IQ";                // IR
        private const string StatusRequest = "SIQ";                 // SIR
        private const string StatusRequestExtended = "SXQ";         // SRX
        private const string StartReceipt = "STR";                  // ACK
        private const string ReceiptHeader = "RH";                  // ACK
        private const string SignatureRequest = "SQ";               // SR
        private const string RegisterReceipt = "RR";                // RRR
        private const string SetPOS = "SP";                         // ACK
        private const string ErrorLogRequest = "ELQ";               // ACK, then the log lines

        private static readonly Regex DateTimeRegex = new Regex(@"^\d{12}$", RegexOptions.Compiled);
        private static readonly Regex ReceiptIdRegex = new Regex(@"^\d{1,12}$", RegexOptions.Compiled);
        private static readonly Regex AmountRegex = new Regex(@"^-?\d{1,12},\d{2}$", RegexOptions.Compiled);
        private static readonly Regex VatRegex = new Regex(@"^\d{1,2},\d{2};-?\d{1,12},\d{2}$", RegexOptions.Compiled);
        private static readonly Regex OrganisationNumberRegex = new Regex(@"^\d{10}$", RegexOptions.Compiled);

        /// <summary>
        /// The checksum CcspMessage checks replies with.
        /// </summary>
        public static byte CalculateLrc(string message)
        {
            return CcspMessage.CalculateLrc(message);
        }

        private static string Compose(string name, params string[] fields)
        {
            StringBuilder body = new StringBuilder(name);
            body.Append('#');
            foreach (string field in fields)
            {
                body.Append(field);
                body.Append('#');
            }

            // "#!#" and the length digits (6), "#" (1), the LRC (2) and the CR (1).
            int length = body.Length + 10;
            string frame = "#!#" + length.ToString("X3") + "#" + body;
            return frame + CalculateLrc(frame).ToString("X2") + "\r";
        }

        public static string ComposeIdentityRequest()
        {
            return Compose(IdentityRequest);
        }

        public static string ComposeStatusInformationRequest()
        {
            return Compose(StatusRequest);
        }

        public static string ComposeStatusInformationRequestExtended()
        {
            return Compose(StatusRequestExtended);
        }

        public static string ComposeStartReceipt()
        {
            return Compose(StartReceipt);
        }

        public static string ComposeReceiptHeader(CcspReceipt r)
        {
            return Compose(ReceiptHeader, ReceiptFields(r));
        }

        public static string ComposeSignatureRequest()
        {
            return Compose(SignatureRequest);
        }

        /// <summary>
        /// The new-session flag ("1" or "0") is the last field, as SendMessageGetResponse rewrites
        /// it on a retry.
        /// </summary>
        public static string ComposeRegisterReceipt(uint serial, bool newSession, CcspReceipt r)
        {
            string[] receipt = ReceiptFields(r);
            string[] fields = new string[receipt.Length + 2];
            fields[0] = serial.ToString(CultureInfo.InvariantCulture);
            receipt.CopyTo(fields, 1);
            fields[fields.Length - 1] = newSession ? "1" : "0";
            return Compose(RegisterReceipt, fields);
        }

        /// <summary>
        /// Returns "" for an id that can't be sent: null, empty, or holding '#' or a line break.
        /// </summary>
        public static string ComposeSetPOS(string posId)
        {
            if (string.IsNullOrEmpty(posId) || !IsPlainText(posId)) return "";
            return Compose(SetPOS, posId);
        }

        public static string ComposeErrorLogRequest()
        {
            return Compose(ErrorLogRequest);
        }

        private static bool IsPlainText(string value)
        {
            return value.IndexOfAny(new[] { '#', '\r', '\n' }) < 0;
        }

        /// <summary>
        /// Checks each field in frame order; a rejected field throws ArgumentException whose message
        /// is the field's name, as Communication.HandleReceiptParameterException maps it.
        /// </summary>
        private static string[] ReceiptFields(CcspReceipt r)
        {
            if (r == null) throw new ArgumentNullException("r");

            Check(r.OrganisationNumber != null && OrganisationNumberRegex.IsMatch(r.OrganisationNumber), "OrganisationNumber");
            Check(!string.IsNullOrEmpty(r.PosId) && r.PosId.Length <= 16 && IsPlainText(r.PosId), "PosId");
            Check(r.DateTime != null && DateTimeRegex.IsMatch(r.DateTime), "DateTime");
            Check(r.ReceiptId != null && ReceiptIdRegex.IsMatch(r.ReceiptId), "ReceiptId");
            Check(r.ReceiptType == "normal" || r.ReceiptType == "kopia" || r.ReceiptType == "profo" || r.ReceiptType == "ovning", "ReceiptType");
            Check(r.ReceiptTotal != null && AmountRegex.IsMatch(r.ReceiptTotal), "ReceiptTotal");
            Check(r.NegativeTotal != null && AmountRegex.IsMatch(r.NegativeTotal), "NegativeTotal");
            Check(IsVat(r.Vat1), "Vat1");
            Check(IsVat(r.Vat2), "Vat2");
            Check(IsVat(r.Vat3), "Vat3");
            Check(IsVat(r.Vat4), "Vat4");

            return new[] { r.OrganisationNumber, r.PosId, r.DateTime, r.ReceiptId, r.ReceiptType,
                r.ReceiptTotal, r.NegativeTotal, r.Vat1, r.Vat2, r.Vat3, r.Vat4 };
        }

        /// <summary>
        /// A VAT field is "rate;amount", e.g. "25,00;20,00"; an unused one is "0,00;0,00", as an
        /// empty field would read as "##", the escaped '#'.
        /// </summary>
        private static bool IsVat(string vat)
        {
            return vat != null && VatRegex.IsMatch(vat);
        }

        private static void Check(bool valid, string field)
        {
            if (!valid) throw new ArgumentException(field);
        }
    }
}
