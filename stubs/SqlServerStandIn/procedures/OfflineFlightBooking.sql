-- SQL Server stand-in: the procedures of 009 OfflineFlightBooking, and those that all the offline
-- booking repositories share: the offline transaction queue report (by @TransactionType: 1 flight,
-- 3 hotel, 5 activity, 8 package, 14 transfer) and the passenger contact and passenger inserts.
-- The offline flight header is a row of FlightBookingDetail, the table that the flight booking
-- detail (009 FlightBooking) reads, and each itinerary segment a row of FlightItenaryDetails.
CREATE TABLE IF NOT EXISTS FlightBookingDetail (
    FlightBookingId INTEGER PRIMARY KEY, TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionStatus,
    TransactionName, IsDomestic, SupplierPNR, AirlinePNR, AirlineCode, BookingStatus, Remarks, ModifiedBy,
    ModifiedDate, BookingType, StartPoint, EndPoint, TripDate, OperatingVender, HapID, IsOfflineEntry, CustomerCode,
    APIId, Email, agencyid, iatabranchid, MobileCountryCode, MobileNumber, TransactionDate,
    TotalAmount, Currency, PaymentMode, CustomerType, IsParent, PackageType, BHTransactionDate, CreatedBy,
    ReissuedPaxCount);
CREATE TABLE IF NOT EXISTS FlightItenaryDetails (
    Id INTEGER PRIMARY KEY, FlightBookingId, SegmentNumber, FlightCode, FlightNumber, StartPoint, EndPoint, StartDate,
    EndDate, DepartureTime, ArrivalTime, DepartureTerminal, ArrivalTerminal, FlightClass, BaggageInfo, FareRules,
    MealsInfo, FareBasis, Status, AirlinePNR, Duration);
CREATE TABLE IF NOT EXISTS OfflineFlightItenaryDetails (
    Id INTEGER PRIMARY KEY, OfflineFlightMainID, FlightCode, FlightNumber, StartPoint, EndPoint, DepartureTime,
    ArrivalTime, DepartureTerminal, ArrivalTerminal, FlightClass, BaggageInfo, FareRules, MealsInfo);
CREATE TABLE IF NOT EXISTS PassengerContactDetails (
    ContactId INTEGER PRIMARY KEY, Address, City, State, Country, Zipcode, BookingReferredBy, bookingName,
    bookingPhone, bookingPhoneCode, bookingEmail);
CREATE TABLE IF NOT EXISTS OfflinePassengerDetails (
    PassengerId INTEGER PRIMARY KEY, ContactId, Email, Title, FirstName, LastName, DateOfBirth, PassengerType,
    PassportNumber, PassportExpiryDate, Citizenship, CountryCode, MobileNumber, LeadPassenger);

-- procedure: InsertFlightBookingDetail
-- A FlightBookingId above 0 updates that header, else one is inserted; the id is selected back.
UPDATE FlightBookingDetail SET IsDomestic = @IsDomestic, SupplierPNR = @SupplierPNR, AirlinePNR = @AirlinePNR,
    BookingStatus = @BookingStatus, TransactionStatus = @BookingStatus, Remarks = @Remarks, ModifiedBy = @ModifiedBy,
    ModifiedDate = @ModifiedDate, BookingType = @BookingType, StartPoint = @StartPoint, EndPoint = @EndPoint,
    TripDate = @TripDate, OperatingVender = @OperatingVender, HapID = @HapID, CustomerCode = @CustomerCode,
    APIId = @ApiId
WHERE FlightBookingId = @FlightBookingId AND IFNULL(@FlightBookingId, 0) > 0;
INSERT INTO FlightBookingDetail (IsDomestic, SupplierPNR, AirlinePNR, BookingStatus, TransactionStatus, Remarks,
    ModifiedBy, ModifiedDate, BookingType, StartPoint, EndPoint, TripDate, OperatingVender, HapID, IsOfflineEntry,
    CustomerCode, APIId, TransactionDate, CreatedBy)
SELECT @IsDomestic, @SupplierPNR, @AirlinePNR, @BookingStatus, @BookingStatus, @Remarks, @ModifiedBy, @ModifiedDate,
    @BookingType, @StartPoint, @EndPoint, @TripDate, @OperatingVender, @HapID, @IsOfflineEntry, @CustomerCode, @ApiId,
    @ModifiedDate, @ModifiedBy
WHERE IFNULL(@FlightBookingId, 0) <= 0;
SELECT CASE WHEN IFNULL(@FlightBookingId, 0) > 0 THEN @FlightBookingId ELSE last_insert_rowid() END AS FlightBookingId
WHERE IFNULL(@FlightBookingId, 0) <= 0 OR EXISTS (SELECT 1 FROM FlightBookingDetail WHERE FlightBookingId = @FlightBookingId);

-- procedure: InsertOfflineFlightItenaryMain
INSERT INTO FlightItenaryDetails (FlightBookingId, SegmentNumber, FlightCode, FlightNumber, StartPoint, EndPoint,
    StartDate, EndDate, DepartureTime, ArrivalTime, DepartureTerminal, ArrivalTerminal, FlightClass, BaggageInfo,
    FareRules, MealsInfo)
SELECT @OfflineFlightMainID, (SELECT COUNT(*) + 1 FROM FlightItenaryDetails WHERE FlightBookingId = @OfflineFlightMainID),
    @FlightCode, @FlightNumber, @StartPoint, @EndPoint, @StartDate, @EndDate, @DepartureTime, @ArrivalTime,
    @DepartureTerminal, @ArrivalTerminal, @FlightClass, @BaggageInfo, @FareRules, @MealsInfo;
SELECT last_insert_rowid();

-- procedure: InsertOfflineFlightItenaryDetails
INSERT INTO OfflineFlightItenaryDetails (OfflineFlightMainID, FlightCode, FlightNumber, StartPoint, EndPoint,
    DepartureTime, ArrivalTime, DepartureTerminal, ArrivalTerminal, FlightClass, BaggageInfo, FareRules, MealsInfo)
VALUES (@OfflineFlightMainID, @FlightCode, @FlightNumber, @StartPoint, @EndPoint, @DepartureTime, @ArrivalTime,
    @DepartureTerminal, @ArrivalTerminal, @FlightClass, @BaggageInfo, @FareRules, @MealsInfo);
SELECT last_insert_rowid();

-- procedure: InsertPassengerContactDetails
INSERT INTO PassengerContactDetails (Address, City, State, Country, Zipcode, BookingReferredBy, bookingName,
    bookingPhone, bookingPhoneCode, bookingEmail)
VALUES (@Address, @City, @State, @Country, @Zipcode, @BookingReferredBy, @bookingName, @bookingPhone,
    @bookingPhoneCode, @bookingEmail);
SELECT last_insert_rowid();

-- procedure: InsertPassengerDetails
INSERT INTO OfflinePassengerDetails (ContactId, Email, Title, FirstName, LastName, DateOfBirth, PassengerType,
    PassportNumber, PassportExpiryDate, Citizenship, CountryCode, MobileNumber, LeadPassenger)
VALUES (@ContactId, @Email, @Title, @FirstName, @LastName, @DateOfBirth, @PassengerType, @PassportNumber,
    @PassportExpiryDate, @Citizenship, @CountryCode, @MobileNumber, @LeadPassenger);
SELECT last_insert_rowid();

-- procedure: SelectOfflineTransactionQueueReport
-- The offline headers of the asked type saved in the date window (whole days), by the employee
-- unless "All"; a branch or agency of 0 (or a header without one) is not filtered. Customer is the
-- lead passenger's name once passengers are saved (contact tagged OFF-<TYPE>-<id>), else the code.
-- The product's name (TransactionType, by the product's type id: 1, 3, 15, 18, 14) and the agency's
-- name are joined, and TransactionNameStatus is the name Booking Status Management gave the
-- booking's status for the type id of the list (also the TransactionName of the types storing none).
SELECT q.*, tt.TransactionType, ag.AgencyName, sn.NewTransName AS TransactionNameStatus,
       COALESCE(q.StoredTransactionName, sn.NewTransName) AS TransactionName FROM (
    SELECT 1 AS ProductTypeId, 1 AS TransactionTypeId, b.FlightBookingId AS TransactionId,
           b.UserTransactionId, b.FlightBookingId AS "Booking No",
           (SELECT group_concat(StartPoint || '-' || EndPoint, ', ') FROM FlightItenaryDetails i
             WHERE i.FlightBookingId = b.FlightBookingId) AS Types,
           b.APIId, b.BookingStatus, b.TransactionName AS StoredTransactionName, b.ModifiedBy AS Employee,
           COALESCE((SELECT c.bookingName FROM PassengerContactDetails c WHERE c.BookingReferredBy = 'OFF-FLIGHT-' || b.FlightBookingId
                     ORDER BY c.ContactId DESC LIMIT 1), b.CustomerCode) AS Customer,
           date(b.ModifiedDate) AS Date, b.TotalAmount AS Fare, 0 AS Tax, 0 AS Charges, 0 AS Discount,
           IFNULL(b.TotalAmount, 0) AS Total, b.ModifiedDate AS TransactionDate, b.TransactionTypeDetailId,
           b.agencyid AS AgencyId, printf('%.2f', IFNULL(b.TotalAmount, 0)) AS TotalAmount, b.ModifiedBy AS User,
           b.SupplierPNR AS ConfirmationNumber, NULL AS UserProviderName, NULL AS UserProviderCode,
           b.iatabranchid AS IATABranchId
    FROM FlightBookingDetail b WHERE @TransactionType = 1 AND b.IsOfflineEntry
    UNION ALL
    SELECT 3, 3, h.HotelBookingDetailId, h.UserTransactionId, h.HotelBookingDetailId, h.PropertyName, h.APIId,
           h.BookingStatus, h.TransactionName, h.ModifiedBy,
           COALESCE((SELECT c.bookingName FROM PassengerContactDetails c WHERE c.BookingReferredBy = 'OFF-HOTEL-' || h.HotelBookingDetailId
                     ORDER BY c.ContactId DESC LIMIT 1), h.CustomerCode),
           date(h.ModifiedDate), h.TotalAmount, 0, 0, 0, IFNULL(h.TotalAmount, 0), h.ModifiedDate, h.TransactionTypeDetailId,
           h.AgencyId, printf('%.2f', IFNULL(h.TotalAmount, 0)), h.ModifiedBy, h.VoucherNo, NULL, NULL,
           h.IATABranchId
    FROM HotelBookingDetail h WHERE @TransactionType = 3 AND h.IsOfflineEntry
    UNION ALL
    SELECT 15, 5, a.ActivityBookingId, NULL, a.ActivityBookingId, a.ActivityName, a.ApiId, a.BookingStatus,
           NULL, a.ModifiedBy, COALESCE(NULLIF(a.CustomerName, ''), a.CustomerCode), date(a.ModifiedDate),
           a.TotalAmount, 0, 0, 0, IFNULL(a.TotalAmount, 0), a.ModifiedDate, NULL, NULL,
           printf('%.2f', IFNULL(a.TotalAmount, 0)), a.ModifiedBy, a.ConfirmationNumber, NULL, NULL, NULL
    FROM ActivityBookingDetail a WHERE @TransactionType = 5 AND a.IsOfflineEntry
    UNION ALL
    SELECT 18, 8, p.PackageBookingId, NULL, p.PackageBookingId, p.PackageName, p.ApiId, p.BookingStatus,
           NULL, p.ModifiedBy, COALESCE(NULLIF(p.CustomerName, ''), p.CustomerCode), date(p.ModifiedDate),
           p.TotalAmount, 0, 0, 0, IFNULL(p.TotalAmount, 0), p.ModifiedDate, NULL, NULL,
           printf('%.2f', IFNULL(p.TotalAmount, 0)), p.ModifiedBy, p.ConfirmationNumber, NULL, NULL, NULL
    FROM PackageBookingDetail p WHERE @TransactionType = 8 AND p.IsOfflineEntry
    UNION ALL
    SELECT 14, 14, t.TransfersBookingId, NULL, t.TransfersBookingId, t.VehicleName, t.ApiId, t.BookingStatus,
           t.BookingStatus, t.ModifiedBy,
           COALESCE((SELECT c.bookingName FROM PassengerContactDetails c WHERE c.BookingReferredBy = 'OFF-TRANSFER-' || t.TransfersBookingId
                     ORDER BY c.ContactId DESC LIMIT 1), t.CustomerCode),
           date(t.ModifiedDate), t.BookingPrice, 0, 0, 0, IFNULL(t.BookingPrice, 0), t.ModifiedDate, NULL, t.AgencyId,
           printf('%.2f', IFNULL(t.BookingPrice, 0)), t.ModifiedBy, t.ApiBookingReference, t.UserProvider,
           t.UserProviderCode, t.IATABranchId
    FROM TransfersBookingDetails t WHERE @TransactionType = 14 AND t.IsOffline
) q
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = q.ProductTypeId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = q.AgencyId
LEFT JOIN TransactionStatusNames sn ON sn.propertyID = q.TransactionTypeId AND sn.TransactionStatusID = q.BookingStatus
WHERE date(q.TransactionDate) BETWEEN date(@FromDate) AND date(@EndDate)
  AND (IFNULL(@Employee, 'All') = 'All' OR q.Employee = @Employee)
  AND (IFNULL(@IATABranchId, 0) = 0 OR IFNULL(q.IATABranchId, 0) IN (0, @IATABranchId))
  AND (IFNULL(@AgencyId, 0) = 0 OR IFNULL(q.AgencyId, 0) IN (0, @AgencyId))
ORDER BY q.TransactionDate DESC, q.TransactionId DESC;
