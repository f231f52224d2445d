/*
 * The search-history retention limits, an expiry time and a record-count cap, as read back and as
 * saved.
 */
namespace Admin.DTO;

public class SearchHistoryConfigDTO
{
    public int SearchConfigId { get; set; }
    public int ExpiryTimeLimit { get; set; }
    public int NoOfRecordLimit { get; set; }
}

public class SearchHistoryConfigSaveRequest
{
    public int SearchConfigId { get; set; }
    public int ExpiryTimeLimit { get; set; }
    public int NoOfRecordLimit { get; set; }
}
