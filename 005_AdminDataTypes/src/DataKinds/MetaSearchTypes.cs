/*
 * Traffic source for a booking: Direct at 0, the default, then meta search channels for flights
 * and hotels up to 6, each with a display Description.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum MetaSearchTypes
    {
        [Description("Direct")]
        Direct = 0,
        [Description("Wego Flight")]
        WegoFlight = 1,
        [Description("SkyScanner Flight")]
        SkyScannerFlight = 2,
        [Description("DoHop Flight")]
        DohopFlight = 3,
        [Description("Wego Hotel")]
        WegoHotel = 4,
        [Description("Trivago Hotel")]
        TrivagoHotel = 5,
        [Description("Google Flight")]
        GoogleFlight = 6
    }
}
