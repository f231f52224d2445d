-- SQL Server stand-in: the reads of 009 TransferBooking. The header is a TransfersBookingDetails row
-- (the table offline transfer saves write, OfflineTransferBooking.sql) with its TransactionId;
-- TransferItinerary and TransferPassenger rows are made by the sites (seed them). Payment, GST and
-- VAT reads are shared, in FlightBooking.sql. The product (TransactionType 14), API, HAP credential
-- and agency names are joined.
CREATE TABLE IF NOT EXISTS TransferItinerary (
    Id INTEGER PRIMARY KEY, TransactionId, SegmentNumber, VehicleName, VehicleType, PickUpPoint, DropOffPoint,
    PickUpDateTime, DropOffDateTime, FlightNumber, AirlineName, PassengerCount, Luggage, Amount, Currency, Status);
CREATE TABLE IF NOT EXISTS TransferPassenger (
    PassengerId INTEGER PRIMARY KEY, TransactionId, Title, FirstName, LastName, PaxType, IsLeadPassenger, DateOfBirth,
    Nationality, Email, MobileNumber);

-- procedure: SelectTransfersBookingTransactionDetailsOnID
SELECT t.*, t.CurrencyCode AS Currency, t.ModifiedBy AS CreatedBy, tt.TransactionType, api.APIName,
       hap.CredentialName AS PccHapName, ag.AgencyName, ag.Accountnumber AS AccountNumber
FROM TransfersBookingDetails t
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = 14
LEFT JOIN APIMaster api ON api.APIId = t.ApiId
LEFT JOIN Hap hap ON hap.HapID = t.HapId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = t.AgencyId
WHERE t.TransactionId = @TransactionId;

-- procedure: SelectTransfersBookingsInTransaction
SELECT * FROM TransferItinerary WHERE TransactionId = @TransactionId ORDER BY SegmentNumber, Id;

-- procedure: SelectTransfersPassengerDetailsByTransactionID
SELECT * FROM TransferPassenger WHERE TransactionId = @TransactionId ORDER BY PassengerId;
