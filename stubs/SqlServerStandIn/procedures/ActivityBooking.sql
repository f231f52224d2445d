-- SQL Server stand-in: the reads of 009 ActivityBooking. Bookings are made by the sites (seed them):
-- one ActivityTransaction row per transaction holds the header (DataKind 1), event (2) and fare
-- (4) columns, ActivityPassenger the passengers (3). The payment, GST and VAT reads are shared and
-- written in FlightBooking.sql. The API, agency and inventory supplier names are joined from their
-- tables (APIMaster, AgencyDetails, InventorySupplierMaster).
CREATE TABLE IF NOT EXISTS ActivityTransaction (
    TransactionId INTEGER PRIMARY KEY, UserTransactionId, TransactionStatus, TransactionName, APIId, ActivityName,
    ActivityCode, BookingRefrence, CleintRefrence, ActivityCountry, Destination, AgencyId, IATABranchId,
    Accountnumber, Email, MobileCountryCode, PhoneNumber, SecMobileCountryCode, SecMobileNumber, TransactionDate,
    CancellationDate, LastFreeCancellationDate, Device, ClientIPAddress, SupplierId, ServiceTypeName,
    CustomerRemark, SpecialRequest, TotalAmount, Currency, BookedBy, ActivityDate, Description, ImageURL,
    SearchDateFrom, SearchDateTo, OpDatefrom, OpDateTo, CancellationAmount, BookedCurrency, CancellationPolicy, Extras,
    BaseFare, Tax, SupplierTotal, CompanyCommission, CompanyDiscount, AgentServiceCharge, AgentDiscount,
    AgencyCommission, TransactionCharge, GstVatAmount, PromoCodeAmount, CouponCode, RedeemPointAmount,
    BookedConvertionRate, PGReferenceNumber);
CREATE TABLE IF NOT EXISTS ActivityPassenger (
    PassengerId INTEGER PRIMARY KEY, TransactionId, Title, GuestName, Nationality, PassengerType, Age, PaxCount,
    TicketStatus);

-- procedure: sp_ActivityTransactionManagement
-- One result set whatever the kind: the transaction row for kinds 1, 2 and 4, its passengers for 3.
SELECT t.*, api.APIName, ag.AgencyName, sup.SupplierCompanyName AS InventorySupplierName,
       p.PassengerId, p.Title, p.GuestName, p.Nationality, p.PassengerType, p.Age, p.PaxCount, p.TicketStatus
FROM (SELECT 1) x
LEFT JOIN ActivityTransaction t ON @DataKind IN (1, 2, 4) AND t.TransactionId = @TransactionID
LEFT JOIN APIMaster api ON api.APIId = t.APIId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = t.AgencyId
LEFT JOIN InventorySupplierMaster sup ON sup.SupplierManagementId = t.SupplierId
LEFT JOIN ActivityPassenger p ON @DataKind = 3 AND p.TransactionId = @TransactionID
WHERE t.TransactionId IS NOT NULL OR p.PassengerId IS NOT NULL
ORDER BY p.PassengerId;

-- procedure: SelectActivityPaymentgatewayDeatail
-- The caller sends the id as text.
SELECT d.*, g.Name AS PaymentGatewayName FROM PaymentGatewayDetails d
LEFT JOIN PaymentGateway g ON g.PaymentGatewayId = d.PaymentGatewayId
WHERE d.TransactionId = CAST(@TransactionId AS INTEGER) ORDER BY d.Id;
