/*
 * Flight combination flow settings: which supplier-type pairings (GDS, LCC, NDC) are combined for a
 * sales channel and how many results each group keeps; the row read back and the save request.
 */
namespace Admin.DTO;

public class FlightCombinationFlowSettingsItemDTO
{
    public long IDCombination { get; set; }
    public string? SalesChannel { get; set; }
    public bool IsGDSGDSEnabled { get; set; }
    public bool IsLCCLCCEnabled { get; set; }
    public bool IsGDSLCCEnabled { get; set; }
    public bool IsLCCGDSEnabled { get; set; }
    public bool IsNDCGDSEnabled { get; set; }
    public bool IsGDSNDCEnabled { get; set; }
    public bool IsLCCNDCEnabled { get; set; }
    public bool IsNDCLCCEnabled { get; set; }
    public int ResultCountPerGroup { get; set; }
    public bool IsActive { get; set; }
}

public class FlightCombinationFlowSettingsSaveRequest
{
    public long IDCombination { get; set; }
    public bool IsGDSGDSEnabled { get; set; }
    public bool IsLCCLCCEnabled { get; set; }
    public bool IsGDSLCCEnabled { get; set; }
    public bool IsLCCGDSEnabled { get; set; }
    public bool IsNDCGDSEnabled { get; set; }
    public bool IsGDSNDCEnabled { get; set; }
    public bool IsLCCNDCEnabled { get; set; }
    public bool IsNDCLCCEnabled { get; set; }
    public int ResultCountPerGroup { get; set; }
    public string? SalesChannel { get; set; }
}
