/*
 * Carries a hotel chain's name, its Ar variant and its code, a save request that adds nothing to
 * it, and a result that returns the saved chain's HotelChainMasterId.
 */
namespace Admin.DTO
{
    public class HotelChainDTO
    {
        public long HotelChainMasterId { get; set; }
        public string? HotelChainName { get; set; }
        public string? HotelChainNameAr { get; set; }
        public string? HotelChainCode { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class SaveHotelChainRequest : HotelChainDTO
    {
    }

    public class HotelChainSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long HotelChainMasterId { get; set; }
    }
}
