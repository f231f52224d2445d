/*
 * Carries a tour guide's record: its id, its contract prefix and name (stored joined, read back
 * split), name, contact, description and languages fields, thumbnail image name and active flag; a
 * save request that adds nothing to it; and a result that returns the saved TourGuideMasterId.
 */
namespace Admin.DTO
{
    public class TourGuideManagementDTO
    {
        public long TourGuideMasterId { get; set; }
        public string? TourGuideContractPrefix { get; set; }
        public string? TourGuideContractName { get; set; }
        public string? TourGuideName { get; set; }
        public string? TourGuideNameAr { get; set; }
        public string? TourGuideDetails { get; set; }
        public string? TourGuideEmail { get; set; }
        public string? TourGuidePhoneNo { get; set; }
        public string? TourGuideDescription { get; set; }
        public string? TourGuideDescriptionAr { get; set; }
        public string? TourGuideLanguagesKnown { get; set; }
        public string? TourGuideThumbImageName { get; set; }
        public bool IsActive { get; set; }
    }

    public class SaveTourGuideManagementRequest : TourGuideManagementDTO
    {
    }

    public class TourGuideManagementSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long TourGuideMasterId { get; set; }
    }
}
