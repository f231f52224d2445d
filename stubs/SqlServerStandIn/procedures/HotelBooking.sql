-- SQL Server stand-in: the reads of 009 HotelBooking. The header is a HotelBookingDetail row (the
-- table that offline hotel saves write, see OfflineHotelBooking.sql); rooms and guests are made by
-- the sites (seed them). Payment, extras, GST and VAT reads are shared, in FlightBooking.sql.
CREATE TABLE IF NOT EXISTS HotelBookingDetail (
    HotelBookingDetailId INTEGER PRIMARY KEY, TransactionId, TransactionTypeDetailId, UserTransactionId,
    TransactionStatus, TransactionName, PropertyName, VoucherNo, StaffName, HotelAddress, Destination, City, Country,
    CheckInDate, CheckOutDate, BookingStatus, DateOfIssue, CancellationDate, NoOfRoom, NoOfNights, NoOfAdult, NoOfChild,
    HotelEmail, HotelPhoneNumber, HotelImage, StarRating, ModifiedBy, ModifiedDate, SupplierReference, Pnr,
    BookingRelease, CustomerCode, IsOfflineEntry, APIId, HapId, ConfirmationNumber, AgencyId, IATABranchId,
    GuestEmail, MobileCountryCode, MobileNumber, RoomType, MealPlan, CustomerRemark, SpecialRequest,
    TotalAmount, Currency, BookedBy);
CREATE TABLE IF NOT EXISTS HotelBookingRooms (
    Id INTEGER PRIMARY KEY, TransactionId, RoomNumber, RoomType, RoomCategory, BedType, MealPlan, Adults, Children,
    CheckInDate, CheckOutDate, Nights, RoomFare, Tax, TotalFare, Currency, Status, CancellationPolicy);
CREATE TABLE IF NOT EXISTS HotelPassengerDetails (
    GuestId INTEGER PRIMARY KEY, TransactionId, RoomNumber, Title, FirstName, LastName, PaxType, Nationality,
    DateOfBirth, IsLeadPassenger);

-- procedure: SelectHotelBookingDetailOnBookingID
-- The API, HAP credential and agency names are joined.
SELECT h.*, h.Destination AS HotelCity, h.HotelPhoneNumber AS PhoneNumber,
       h.DateOfIssue AS DateOfBooking, h.ModifiedBy AS CreatedBy,
       api.APIName, hap.CredentialName AS PccHapName, ag.AgencyName
FROM HotelBookingDetail h
LEFT JOIN APIMaster api ON api.APIId = h.APIId
LEFT JOIN Hap hap ON hap.HapID = h.HapId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = h.AgencyId
WHERE h.HotelBookingDetailId = @HotelBookingId;

-- procedure: SelectHotelBookingsInTransaction
SELECT * FROM HotelBookingRooms WHERE TransactionId = @TransactionId ORDER BY RoomNumber, Id;

-- procedure: SelectHotelPassengerDetailsByTransactionID
SELECT * FROM HotelPassengerDetails WHERE TransactionId = @TransactionId ORDER BY RoomNumber, GuestId;

-- procedure: SelectHotelPaymentgatewayDeatail
SELECT d.*, g.Name AS PaymentGatewayName FROM PaymentGatewayDetails d
LEFT JOIN PaymentGateway g ON g.PaymentGatewayId = d.PaymentGatewayId
WHERE d.TransactionId = @TransactionId ORDER BY d.Id;
