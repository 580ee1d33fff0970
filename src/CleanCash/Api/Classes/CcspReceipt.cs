namespace CleanCash.Api.Classes
{
    /// <summary>
    /// One receipt as CcspUnit.SendReceipt hands it to CcspComposer; every field is text as the
    /// caller passed it.
    /// </summary>
    public class CcspReceipt
    {
        public string OrganisationNumber { get; set; }
        public string PosId { get; set; }
        public string DateTime { get; set; }
        public string ReceiptId { get; set; }
        public string ReceiptType { get; set; }
        public string ReceiptTotal { get; set; }
        public string NegativeTotal { get; set; }
        public string Vat1 { get; set; }
        public string Vat2 { get; set; }
        public string Vat3 { get; set; }
        public string Vat4 { get; set; }
    }
}
