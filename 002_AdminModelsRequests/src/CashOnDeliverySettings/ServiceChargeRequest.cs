/*
 * Service charge for one service, city and area, with the amount held as a decimal.
 */
namespace Admin.Models.Requests.CashOnDeliverySettings;

public sealed class ServiceChargeRequest
{
    public int ServiceID { get; set; }
    public int CityID { get; set; }
    public int AreaID { get; set; }
    public decimal ServiceCharge { get; set; }
}
