/*
 * Short prefixes for building identifiers of trips, fares, passengers, packages and rail items,
 * plus a three-digit number format. Each value is a constant interpolated string without
 * placeholders, so it compiles to exactly the plain text shown.
 */
namespace Admin.DataTypes.Constants;

public struct IdentifierConstant
{
    /// <summary>
    /// As a .NET custom numeric format, 7.ToString(Format) gives "007"; numbers above 999 keep all
    /// their digits, so 1234 gives "1234".
    /// </summary>
    public const string Format = "000";
    public const string Trip = $"Trip";
    public const string Journey = $"JN";
    public const string GeneralFare = $"GF";
    public const string BrandedFare = $"BF";
    public const string ClassFare = $"CF";
    public const string FareRule = $"FR";
    public const string Segment = $"SG";
    public const string TravelDirection = $"TD";
    public const string Seat = $"ST";
    public const string Passenger = $"PS";
    public const string PassengerAdult = $"AD";
    public const string PassengerChild = $"CH";
    public const string PassengerInfant = $"IF";
    /// <summary>
    /// Senior and youth prefixes have three letters, unlike the two-letter passenger codes above.
    /// </summary>
    public const string PassengerSenior = $"SEN";
    public const string PassengerYouth = $"YTH";
    public const string PaidBaggage = $"PB";
    public const string PaidMeal = $"PM";
    public const string FixedPackage = $"FP";
    public const string FixedPackageContract = $"FPCN";
    public const string FPCOtherTitle = $"FPOT";
    public const string FPCOtherDesc = $"FPOD";
    public const string FPCFlight = $"FPF";
    public const string FPCHotel = $"FPH";
    public const string FPCBus = $"FPB";
    public const string FPCActivity = $"FPA";
    public const string FPCTransfer = $"FPT";
    public const string Insurance = $"INS";
    public const string SSR = $"SSR";

    public const string Rail = $"RL";
    public const string RailFare = $"RF";
    public const string Pass = $"PL";
    public const string PassFare = $"PF";
}
