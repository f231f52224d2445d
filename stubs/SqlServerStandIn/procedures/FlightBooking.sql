-- SQL Server stand-in: the procedures of 009 FlightBooking (booking detail, action context and the
-- after-sales status changes), and the reads that all booking details share: payment gateway rows,
-- extras, GST and VAT, keyed by TransactionId. Bookings are made by the sites (seed them) or by an
-- offline flight save (FlightBookingDetail and FlightItenaryDetails, in OfflineFlightBooking.sql).
-- A status change updates the booking row found by TransactionTypeDetailId and writes a
-- BookingHistory row, which the detail's edit history reads; audits write a history row too.
CREATE TABLE IF NOT EXISTS FlightPassengerDetails (
    PassengerId INTEGER PRIMARY KEY, TransactionId, PaxType, Title, FirstName, LastName, DateOfBirth, Gender,
    Nationality, PassportNumber, PassportExpiryDate, TicketNumber, TicketStatus, Email, MobileNumber,
    FrequentFlyerNumber, FrequentFlyerAirline, FareAmount, TaxAmount, TotalAmount);
CREATE TABLE IF NOT EXISTS BookingHistory (
    HistoryID INTEGER PRIMARY KEY, TransactionId, TransactionTypeDetailId, TransactionStatus, ActionPerformed,
    ModifiedBy, ModifiedOn, Remarks);
CREATE TABLE IF NOT EXISTS DirectPaymentDetails (Id INTEGER PRIMARY KEY, TransactionId, Flag, Amount);
CREATE TABLE IF NOT EXISTS PaymentSplitUpDetails (PaymentSplitUpId INTEGER PRIMARY KEY, TransactionTypeDetailId);
CREATE TABLE IF NOT EXISTS FlightIndividualFareDetails (
    Id INTEGER PRIMARY KEY, PaymentSplitUpId, PassengerType, PaxCount, BaseFare, AirlineTax, Markup, Discount,
    TotalAmount, SupplierCommission, Currency);
-- Shared by the booking details of every product; a payment's gateway name is joined from PaymentGateway.
CREATE TABLE IF NOT EXISTS PaymentGatewayDetails (
    Id INTEGER PRIMARY KEY, TransactionId, PaymentDate, PaymentMode, PaymentGatewayId, TransactionReference, Status,
    Amount, Currency, Remarks, BaseFare, Tax, MarkupTax, CompanyDiscount, ServiceTax, CompanyCommission, SupplierTotal,
    TotalAmount);
CREATE TABLE IF NOT EXISTS ExtrasItineraryDetails (
    Id INTEGER PRIMARY KEY, TransactionId, ItemName, Description, PassengerName, Amount, Currency);
CREATE TABLE IF NOT EXISTS GSTDetails (
    Id INTEGER PRIMARY KEY, TransactionId, TransactionTypeId, PassengerName, GSTNumber, CompanyName, Address, GSTAmount);
CREATE TABLE IF NOT EXISTS VATDetails (
    Id INTEGER PRIMARY KEY, TransactionId, TotalInputVAT, TotalOutputVAT, SupplierVATAmount, MarkupVATAmount,
    PGVatAmount, MealInputVAT);

-- procedure: SelectFlightBookingTransactionDetailsNew
-- The names are joined: product (TransactionType 1), API, HAP credential, airline, agency and the
-- cities of the trip's airports.
SELECT b.*, b.StartPoint AS OrginCode, b.EndPoint AS DestinationCode, b.TripDate AS StartDate,
       tt.TransactionType AS Property, api.APIName, hap.CredentialName AS PccHapName, al.Name AS AirlineName,
       ag.AgencyName, o.City AS Origin, de.City AS Destination
FROM FlightBookingDetail b
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = 1
LEFT JOIN APIMaster api ON api.APIId = b.APIId
LEFT JOIN Hap hap ON hap.HapID = b.HapID
LEFT JOIN AirlineMaster al ON al.Code = b.AirlineCode
LEFT JOIN AgencyDetails ag ON ag.AgencyId = b.agencyid
LEFT JOIN AirportMaster o ON o.Code = b.StartPoint
LEFT JOIN AirportMaster de ON de.Code = b.EndPoint
WHERE b.FlightBookingId = @FlightBookingId;

-- procedure: SelectFlightItenaryDetailOnBookingID
SELECT i.*, i.FlightCode AS AirlineCode, al.Name AS AirlineName, o.AirportEnglish AS OriginName,
       de.AirportEnglish AS DestinationName
FROM FlightItenaryDetails i
LEFT JOIN AirlineMaster al ON al.Code = i.FlightCode
LEFT JOIN AirportMaster o ON o.Code = i.StartPoint
LEFT JOIN AirportMaster de ON de.Code = i.EndPoint
WHERE i.FlightBookingId = @FlightBookingId ORDER BY i.SegmentNumber, i.Id;

-- procedure: SelectPassengerDetailsByTransactionID
SELECT * FROM FlightPassengerDetails WHERE TransactionId = @TransactionId ORDER BY PassengerId;

-- procedure: SelectFlightPaymentgatewayDetails
SELECT d.*, g.Name AS PaymentGatewayName FROM PaymentGatewayDetails d
LEFT JOIN PaymentGateway g ON g.PaymentGatewayId = d.PaymentGatewayId
WHERE d.TransactionId = @TransactionId ORDER BY d.Id;

-- procedure: GetExtrasItineraryDetails
SELECT * FROM ExtrasItineraryDetails WHERE TransactionId = @TransactionId ORDER BY Id;

-- procedure: SelectGSTDetais
SELECT * FROM GSTDetails WHERE TransactionId = @TransactionId AND TransactionTypeId = @TransactionTypeId ORDER BY Id;

-- procedure: SelectVATDetailsOfTransaction
SELECT * FROM VATDetails WHERE TransactionId = @TransactionId ORDER BY Id;

-- procedure: GetFlightIndividualFareDetails
SELECT * FROM FlightIndividualFareDetails WHERE PaymentSplitUpId = @PaymentSplitUpId ORDER BY Id;

-- procedure: SelectBookingHistoryOnID
-- The status's name is the one Booking Status Management gave it for flights.
SELECT h.HistoryID, h.ActionPerformed, sn.NewTransName AS TransactionName, h.ModifiedBy, h.ModifiedOn, h.Remarks
FROM BookingHistory h
LEFT JOIN TransactionStatusNames sn ON sn.propertyID = 1 AND sn.TransactionStatusID = h.TransactionStatus
WHERE h.TransactionId = @TransactionId ORDER BY h.HistoryID;

-- procedure: SelectDetailsForCancellation
SELECT TransactionStatus, PaymentMode, HapID, TotalAmount, Currency FROM FlightBookingDetail
WHERE TransactionTypeDetailId = @TransactionTypeDetailId;

-- procedure: InsertPymentManagementSatusActionTrigger
INSERT INTO BookingHistory (TransactionId, TransactionTypeDetailId, TransactionStatus, ActionPerformed, ModifiedBy,
    ModifiedOn, Remarks)
VALUES (@TransactionId, @TransactionTypeDetailId, @BookingStatus, CAST(@BookingStatus AS TEXT), @ModifiedBy,
    @ModifiedDate, @Remarks);

-- procedure: UpdateTransactionAndCancellationStatus
-- The history row is written only when a booking row took the new status, so a status change
-- on an unknown booking affects no row.
UPDATE FlightBookingDetail SET TransactionStatus = @TransactionStatus, TransactionName = NULL
WHERE TransactionTypeDetailId = @TransactionTypeDetailId;
INSERT INTO BookingHistory (TransactionId, TransactionTypeDetailId, TransactionStatus, ActionPerformed, ModifiedBy,
    ModifiedOn, Remarks)
SELECT @TransactionId, @TransactionTypeDetailId, @TransactionStatus, CAST(@TransactionStatus AS TEXT), @ModifiedBy,
    @ModifiedDate, @Remarks
WHERE changes() > 0;

-- procedure: GetPackageTypeByTransactionID
SELECT PackageType FROM FlightBookingDetail WHERE TransactionId = @transactionid;

-- procedure: SelectFlightTrasactionTypeDetailsByTransactionId
SELECT b.APIId, (SELECT COUNT(*) FROM FlightPassengerDetails p WHERE p.TransactionId = b.TransactionId) AS PaxCount,
       b.ReissuedPaxCount, b.CustomerType, b.IsParent, b.TransactionTypeDetailId, b.BHTransactionDate, b.TransactionDate
FROM FlightBookingDetail b WHERE b.TransactionId = @TransactionId;

-- procedure: GetFlightTicketStatusOnTransactionTypeDetailId
SELECT p.TicketStatus FROM FlightPassengerDetails p
JOIN FlightBookingDetail b ON b.TransactionId = p.TransactionId
WHERE b.TransactionTypeDetailId = @TransactionTypeDetailId ORDER BY p.PassengerId;

-- procedure: SelectDirectPaymentDetails
SELECT * FROM DirectPaymentDetails WHERE TransactionId = @TRANSACTIONID AND Flag = @FLAG;
