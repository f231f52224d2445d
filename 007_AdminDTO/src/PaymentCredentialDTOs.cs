/*
 * Holds a payment gateway credential record (gateway type, alias, keys, merchant details, the
 * gateway's URLs, limit and audit users) and the id-and-name option of a gateway type.
 */
namespace Admin.DTO
{
    /// <summary>
    /// CredentialName is always the name of the IDPaymetGateway type; the service sets it on save.
    /// </summary>
    public class PaymentCredentialDTO
    {
        public int IDPGcred { get; set; }
        public int IDPaymetGateway { get; set; }
        public string? CredentialName { get; set; }
        public string? AliasName { get; set; }
        public string? EncryptionKey { get; set; }
        public string? ResourcePath { get; set; }
        public string? ResourceKeyStorePath { get; set; }
        public string? APIKey { get; set; }
        public string? APIToken { get; set; }
        public string? PGCurrency { get; set; }
        public string? PGLocation { get; set; }
        public string? MerchantID { get; set; }
        public string? PGEndPoint { get; set; }
        public string? ReturnURL { get; set; }
        public string? SuccessURL { get; set; }
        public string? ErrorURL { get; set; }
        public string? HookUrl { get; set; }
        public string? PGVersion { get; set; }
        public bool IsActive { get; set; }
        public string? AgencyTopupURL { get; set; }
        public decimal? LimitAmount { get; set; }
        public long CreatedBy { get; set; }
        public long ModifiedBy { get; set; }
    }

    public class PaymentGatewayTypeOption
    {
        public int Id { get; set; }
        public string? Name { get; set; }
    }
}
