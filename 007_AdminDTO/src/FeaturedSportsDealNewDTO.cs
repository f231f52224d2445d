/*
 * Carries the newer featured sports deals as a listed item, a save request and a result. A deal is
 * scoped by branch, Entity and Location text with optional Arabic forms, and Onward and Backward
 * ints. The listed item adds a branch name and an active flag that the request lacks.
 */
namespace Admin.DTO;

public class FeaturedSportsDealNewDTO
{
    public long DealId { get; set; }
    public int IATABranchId { get; set; }
    public string BranchName { get; set; }
    public string Entity { get; set; }
    public string Location { get; set; }
    public string EntityArabic { get; set; }
    public string LocationArabic { get; set; }
    public int Onward { get; set; }
    public int Backward { get; set; }
    public string ImageUrl { get; set; }
    public string SecImageUrl { get; set; }
    public int SubDomineID { get; set; }
    public int Priority { get; set; }
    public string SearchType { get; set; }
    public string SportsId { get; set; }
    public string LocSearchType { get; set; }
    public string LocId { get; set; }
    public bool IsActive { get; set; }
}

public class FeaturedSportsDealNewSaveRequest
{
    public long DealId { get; set; }
    public int IATABranchId { get; set; }
    public string? Entity { get; set; }
    public string? Location { get; set; }
    public string? EntityArabic { get; set; }
    public string? LocationArabic { get; set; }
    public int Onward { get; set; }
    public int Backward { get; set; }
    public string? ImageUrl { get; set; }
    public string? SecImageUrl { get; set; }
    public int SubDomineID { get; set; }
    public int Priority { get; set; }
    public string? SearchType { get; set; }
    public string? SportsId { get; set; }
    public string? LocSearchType { get; set; }
    public string? LocId { get; set; }
}

public class FeaturedSportsDealNewSaveResult
{
    public bool Success { get; set; }
    public long DealId { get; set; }
    public string Message { get; set; }
}
