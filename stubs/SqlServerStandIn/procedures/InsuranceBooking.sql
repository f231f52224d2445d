-- SQL Server stand-in: the reads of 009 InsuranceBooking. Bookings are made by the sites (seed
-- them): InsuranceTransaction holds the header and fare columns, InsurancePassenger the insured.
-- The payment and VAT reads are shared, in FlightBooking.sql.
CREATE TABLE IF NOT EXISTS InsuranceTransaction (
    TransactionId INTEGER PRIMARY KEY, TransactionTypeDetailId, UserTransactionId, TransactionStatus, BookingStatus,
    APIName, APIId, BookingId, PolicyId, PNR, ItineraryId, PlanName, Description, InsuranceType, SearchType, StartPoint,
    EndPoint, FromDate, ToDate, DateOfIssue, InceptionDate, TransactionDate, AdultCount, ChildCount, infantCount,
    Airline, Device, SourceInfo, CustomerRemark, CertificateUrl, CreatedBy, ModifiedBy, AgencyName, AgencyId,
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
SELECT * FROM InsuranceTransaction WHERE TransactionId = @TransactionId;

-- procedure: SelectInsurancePassengerDetailsByTransactionID
SELECT * FROM InsurancePassenger WHERE TransactionId = @TransactionId ORDER BY PassengerId;

-- procedure: SelectInsurancePaymentgatewayDeatail
SELECT * FROM PaymentGatewayDetails WHERE TransactionId = @TransactionId ORDER BY Id;
