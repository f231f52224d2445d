namespace Admin.DTO
{
    /// <summary>
    /// Describes a transport company by name, code and active flag; the save request inherits that
    /// shape unchanged, and the save result returns ITransportCompanyId with the outcome.
    /// </summary>
    public class TransportCompanyDTO
    {
        public long ITransportCompanyId { get; set; }
        public string? ITransportCompanyName { get; set; }
        public string? ITransportCompanyCode { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class SaveTransportCompanyRequest : TransportCompanyDTO { }

    public class TransportCompanySaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long ITransportCompanyId { get; set; }
    }
}
