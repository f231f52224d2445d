/*
 * Stop counts, with Nonstop at 4 after the stop-bearing values rather than at 0.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum FlightStops
    {
        OneStop = 1,
        TwoStop = 2,
        TwoPlusStop = 3,
        Nonstop = 4,
    }
}
