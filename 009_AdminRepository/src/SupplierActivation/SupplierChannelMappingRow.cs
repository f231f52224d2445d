/*
 * Row shape pairing a HapId with a ChanelID, one supplier-to-channel mapping per instance.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;


namespace Admin.Repository.SupplierActivation;

public class SupplierChannelMappingRow
{
    public int HapId { get; set; }
    public int ChanelID { get; set; }
}
