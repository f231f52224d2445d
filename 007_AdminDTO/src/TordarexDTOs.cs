/*
 * Carries virtual card records and hand-to-hand fee records. The card list item and the card save
 * request have the same fields, so a listed card can be copied field by field into a save request,
 * which starts active.
 */
namespace Admin.DTO;

public class TordarexVirtualCardItemDTO
{
    public long TordarexVCId { get; set; }
    public long TordarexVCNumber { get; set; }
    public string TordarexVCDesc { get; set; }
    public int TordarexVCYear { get; set; }
    public int TordarexVCMonth { get; set; }
    public bool IsActive { get; set; }
}

public class TordarexVirtualCardSaveRequest
{
    public long TordarexVCId { get; set; }
    public long TordarexVCNumber { get; set; }
    public string TordarexVCDesc { get; set; }
    public int TordarexVCYear { get; set; }
    public int TordarexVCMonth { get; set; }
    public bool IsActive { get; set; } = true;
}

public class HandToHandFeeItemDTO
{
    public int ChargeId { get; set; }
    public double Charge { get; set; }
    public bool Active { get; set; }
    public DateTime? CreatedDate { get; set; }
}
