-- SQL Server stand-in: the reads of 009 InsuranceBooking. Bookings are made by the sites (seed
-- them): InsuranceTransaction holds the header and fare columns, InsurancePassenger the insured.
-- The payment and VAT reads are shared, in FlightBooking.sql. The product (TransactionType 9), API
-- and agency names are joined.
CREATE TABLE IF NOT EXISTS InsuranceTransaction (
    TransactionId INTEGER PRIMARY KEY, TransactionTypeDetailId, UserTransactionId, TransactionStatus, BookingStatus,
    APIId, BookingId, PolicyId, PNR, ItineraryId, PlanName, Description, InsuranceType, SearchType, StartPoint,
    EndPoint, FromDate, ToDate, DateOfIssue, InceptionDate, TransactionDate, AdultCount, ChildCount, infantCount,
    Airline, Device, SourceInfo, CustomerRemark, CertificateUrl, CreatedBy, ModifiedBy, AgencyId,
    IATABranchId, Accountnumber, BehalfAgencyName, Premium, BaseFare, Tax, ServiceTax, CompanyCommission,
    CompanyDiscount, AgencyCommission, AgencyDiscount, InstantServiceCharge, InstantDiscount, InstantMarkup,
    PaymentGatewayCharge, WhatsappCharge, AdjustmentAmt, GstVatAmount, PromoCodeAmount, CouponCode, RedeemPointAmount,
    H2HCharge, STotal, TotalAmount, BaseCurrency, Currency, SupplierCurrency, BookedCurrency, BookedConvertionRate,
    CustomerType);
CREATE TABLE IF NOT EXISTS InsurancePassenger (
    PassengerId INTEGER PRIMARY KEY, TransactionId, agencyid, Title, FirstName, LastName, PassName, DateOfBirth,
    Nationality, PassportNumber, PassportExpiryDate, PassportPlaceOfIssue, PhoneNumber, SecondaryPhoneNumber,
    DestinationContactNo, Email);

-- procedure: SelectInsuranceBookingsInTransaction
SELECT t.*, tt.TransactionType, api.APIName, ag.AgencyName
FROM InsuranceTransaction t
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = 9
LEFT JOIN APIMaster api ON api.APIId = t.APIId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = t.AgencyId
WHERE t.TransactionId = @TransactionId;

-- procedure: SelectInsurancePassengerDetailsByTransactionID
SELECT * FROM InsurancePassenger WHERE TransactionId = @TransactionId ORDER BY PassengerId;

-- procedure: SelectInsurancePaymentgatewayDeatail
SELECT d.*, g.Name AS PaymentGatewayName FROM PaymentGatewayDetails d
LEFT JOIN PaymentGateway g ON g.PaymentGatewayId = d.PaymentGatewayId
WHERE d.TransactionId = @TransactionId ORDER BY d.Id;
