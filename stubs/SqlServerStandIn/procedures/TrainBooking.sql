-- SQL Server stand-in: the reads of 009 TrainBooking. Bookings are made by the sites (seed them):
-- TrainTransaction holds the header and fare columns (read by transaction or by transaction type
-- detail id), TrainItinerary the legs by TrainBookingId, TrainPassenger the travellers. The
-- payment and VAT reads are shared, in FlightBooking.sql. The product (TransactionType 13), API,
-- agency and the legs' country names are joined.
CREATE TABLE IF NOT EXISTS TrainTransaction (
    TrainBookingId INTEGER PRIMARY KEY, TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionStatus,
    BookingStatus, ApiId, SupplierPNR, Supplier, OperatingVender, TrainNumber, TrainCode, BookingType, Origin,
    Destn, StartPoint, EndPoint, StartDate, EndDate, TravelClass, TravelDirection, IsDirect, NumberOfStops,
    TravellingTime, AgencyId, IATABranchId, Email, MobileCountryCode, MobileNumber, CountryCode,
    TransactionDate, BookedFrom, ClientIPAddress, Device, SourceInfo, bookingprice, FinalFare, Currency, BaseFare, Tax,
    CompanyCommission, CompanyDiscount, InstantServiceCharge, InstantDiscount, ServiceTax, PaymentGatewayCharge,
    PromoCodeAmount, CouponCode, RedeemPointAmount, STotal, TotalAmount, BaseCurrency, SupplierCurrency,
    PGReferenceNumber);
CREATE TABLE IF NOT EXISTS TrainItinerary (
    Id INTEGER PRIMARY KEY, TrainBookingId, SegmentNumber, TravelDirection, RailSupplier, RailOperatingVendor,
    TrainNumber, SupplierPNR, Origin, Destination, OrginCode, DestinationCode, OrginCity, OrginCountryCode, DestinationCity,
    DestinationCountryCode, DepartDate, ArrivalDate, StartTime,
    EndTime, SegmentDuration, TravelClass, FareBasis, BookingStatus, FinalFare, Currency);
CREATE TABLE IF NOT EXISTS TrainPassenger (
    PassengerId INTEGER PRIMARY KEY, TransactionId, Title, FirstName, LastName, PassName, DateOfBirth, PhoneNumber,
    Email, UserName, AgencyId);

-- procedure: SelectTrainBookingTransactionDetailsOnID
SELECT t.*, tt.TransactionType, api.APIName, ag.AgencyName
FROM TrainTransaction t
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = 13
LEFT JOIN APIMaster api ON api.APIId = t.ApiId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = t.AgencyId
WHERE t.TransactionTypeDetailId = @TransactionId OR t.TransactionId = @TransactionId
ORDER BY t.TransactionTypeDetailId = @TransactionId DESC LIMIT 1;

-- procedure: SelectTrainItenaryDetailOnBookingID
-- The countries' names are joined.
SELECT i.*, oc.CountryName AS OrginCountry, dc.CountryName AS DestinationCountry
FROM TrainItinerary i
LEFT JOIN Country oc ON oc.CountryCode = i.OrginCountryCode
LEFT JOIN Country dc ON dc.CountryCode = i.DestinationCountryCode
WHERE i.TrainBookingId = @TrainBookingId ORDER BY i.SegmentNumber, i.Id;

-- procedure: SelectTrainPassengerDetailsByTransactionID
SELECT * FROM TrainPassenger WHERE TransactionId = @TransactionId ORDER BY PassengerId;

-- procedure: SelectTrainBookingsInTransaction
SELECT * FROM TrainTransaction WHERE TransactionId = @TransactionId LIMIT 1;

-- procedure: SelectPaymentgatewayDeatail
SELECT d.*, g.Name AS PaymentGatewayName FROM PaymentGatewayDetails d
LEFT JOIN PaymentGateway g ON g.PaymentGatewayId = d.PaymentGatewayId
WHERE d.TransactionId = @TransactionId ORDER BY d.Id;
