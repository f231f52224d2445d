-- SQL Server stand-in: the reads of 009 TrainBooking. Bookings are made by the sites (seed them):
-- TrainTransaction holds the header and fare columns (read by transaction or by transaction type
-- detail id), TrainItinerary the legs by TrainBookingId, TrainPassenger the travellers. The
-- payment and VAT reads are shared, in FlightBooking.sql.
CREATE TABLE IF NOT EXISTS TrainTransaction (
    TrainBookingId INTEGER PRIMARY KEY, TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionStatus,
    BookingStatus, APIName, ApiId, SupplierPNR, Supplier, OperatingVender, TrainNumber, TrainCode, BookingType, Origin,
    Destn, StartPoint, EndPoint, StartDate, EndDate, TravelClass, TravelDirection, IsDirect, NumberOfStops,
    TravellingTime, AgencyName, AgencyId, IATABranchId, Email, MobileCountryCode, MobileNumber, CountryCode,
    TransactionDate, BookedFrom, ClientIPAddress, Device, SourceInfo, bookingprice, FinalFare, Currency, BaseFare, Tax,
    CompanyCommission, CompanyDiscount, InstantServiceCharge, InstantDiscount, ServiceTax, PaymentGatewayCharge,
    PromoCodeAmount, CouponCode, RedeemPointAmount, STotal, TotalAmount, BaseCurrency, SupplierCurrency,
    PGReferenceNumber);
CREATE TABLE IF NOT EXISTS TrainItinerary (
    Id INTEGER PRIMARY KEY, TrainBookingId, SegmentNumber, TravelDirection, RailSupplier, RailOperatingVendor,
    TrainNumber, SupplierPNR, Origin, Destination, OrginCode, DestinationCode, DepartDate, ArrivalDate, StartTime,
    EndTime, SegmentDuration, TravelClass, FareBasis, BookingStatus, FinalFare, Currency);
CREATE TABLE IF NOT EXISTS TrainPassenger (
    PassengerId INTEGER PRIMARY KEY, TransactionId, Title, FirstName, LastName, PassName, DateOfBirth, PhoneNumber,
    Email, UserName, AgencyId);

-- procedure: SelectTrainBookingTransactionDetailsOnID
SELECT * FROM TrainTransaction WHERE TransactionTypeDetailId = @TransactionId OR TransactionId = @TransactionId
ORDER BY TransactionTypeDetailId = @TransactionId DESC LIMIT 1;

-- procedure: SelectTrainItenaryDetailOnBookingID
SELECT * FROM TrainItinerary WHERE TrainBookingId = @TrainBookingId ORDER BY SegmentNumber, Id;

-- procedure: SelectTrainPassengerDetailsByTransactionID
SELECT * FROM TrainPassenger WHERE TransactionId = @TransactionId ORDER BY PassengerId;

-- procedure: SelectTrainBookingsInTransaction
SELECT * FROM TrainTransaction WHERE TransactionId = @TransactionId LIMIT 1;

-- procedure: SelectPaymentgatewayDeatail
SELECT * FROM PaymentGatewayDetails WHERE TransactionId = @TransactionId ORDER BY Id;
