/*
 * Carries the supplier activation grid between the service and the page. Channels gives the column
 * list. Each row holds one cell per channel for a supplier (HapId), with IsActive marking a ticked
 * cell. The input types carry the ticked state back for saving.
 */
using Admin.DTO;

namespace Admin.Services.SupplierActivation;

public class SupplierActivationGrid
{
    public List<SalesChannelDTO> Channels { get; set; } = new();
    public List<SupplierActivationRowDTO> Rows { get; set; } = new();
}

public class SupplierActivationRowDTO
{
    public int HapId { get; set; }
    public string? CredentialName { get; set; }
    /// <summary>
    /// Filled in the same order as SupplierActivationGrid.Channels, so cell i of every row belongs
    /// to channel i.
    /// </summary>
    public List<SupplierActivationChannelDTO> Chanels { get; set; } = new();
}

public class SupplierActivationChannelDTO
{
    public int ChanelID { get; set; }
    public string? Chanel { get; set; }
    public bool IsActive { get; set; }
}

public class SupplierActivationRowInput
{
    public int HapId { get; set; }
    public List<SupplierActivationChannelInput> Chanels { get; set; } = new();
}

public class SupplierActivationChannelInput
{
    public int ChanelID { get; set; }
    public bool IsActive { get; set; }
}
