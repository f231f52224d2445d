/*
 * Carries featured sports event deals as listed items, with teams, event date and time, venue,
 * search window as text, a decimal price and active and ticket flags, plus the result of a toggle
 * or delete on one deal, keyed by its long id.
 */
namespace Admin.DTO;

public class FeaturedSportsDealDTO
{
    public long DealId { get; set; }
    public string EventName { get; set; }
    public string HomeTeamCaption { get; set; }
    public string AwayTeamCaption { get; set; }
    public string HomeTeamImage { get; set; }
    public string AwayTeamImage { get; set; }
    public DateTime? EventDate { get; set; }
    public string Eventtime { get; set; }
    public string Sport { get; set; }
    public string Tournament { get; set; }
    public string Venue { get; set; }
    public string City { get; set; }
    public string Country { get; set; }
    public string Entity { get; set; }
    public string Location { get; set; }
    public string SearchStartDate { get; set; }
    public string SearchEndDate { get; set; }
    public decimal Price { get; set; }
    public string Currency { get; set; }
    public bool IsActive { get; set; }
    public bool IsTicketAvailable { get; set; }
}

public class FeaturedSportsDealActionResult
{
    public bool Success { get; set; }
    public long DealId { get; set; }
    public string Message { get; set; }
}
