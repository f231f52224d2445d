-- SQL Server stand-in: the report procedures of 009 Reports (and the booking tables that 009 Dashboard
-- reads, see Dashboard.sql). Reports only read: their rows are seeded (tests, STANDIN_SEED). Filters follow
-- one rule: a date range is by calendar day; an id filter of 0 or less, a status or payment mode of -1, and
-- an empty text, '-1' or 'All' select everything; an agency list is comma-separated ids.
-- ReportBookings: one booking (transaction). TransactionTypeId as 005 TransactionType (1 flight, 3 hotel,
-- 5 flight+hotel, 9 insurance, 12 sports, 13 train, 14 transfers, 15 activity, 18 package, 24 visa, 25 bus,
-- 33 moto rental, 35 pass), TransactionStatus as 005 TransactionStatus, UserType the customer type.
CREATE TABLE IF NOT EXISTS ReportBookings (TransactionId INTEGER PRIMARY KEY, UserTransactionId, TransactionTypeDetailId DEFAULT 0,
  TransactionTypeId, TransactionStatus DEFAULT 1, BookingDate, TripDate, AgencyId DEFAULT 0, AgencyName, IATABranchId DEFAULT 0,
  BranchUnitId DEFAULT 0, ApiId DEFAULT 0, PaymentMode DEFAULT 0, PaymentGatewayId DEFAULT 0, UserId, BookedBy, TicketedBy,
  UserType DEFAULT 0, MetaTypeId DEFAULT 0, SourceInfo, CountryId, SalesGroupId DEFAULT 0, PccHapId DEFAULT 0, IsBehalf DEFAULT 0,
  BookingNo, AirlinePNR, SupplierPNR, AirlineCode, PassengerName, FirstName, LastName, Email, PhoneNumber, StartPoint, EndPoint,
  Segments DEFAULT 0, Tickets DEFAULT 0, BaseFare DEFAULT 0, Tax DEFAULT 0, Markup DEFAULT 0, Commission DEFAULT 0,
  Discount DEFAULT 0, CouponCode, CouponDiscount DEFAULT 0, RedeemPoint DEFAULT 0, RedeemPointAmount DEFAULT 0,
  PaymentGatewayCharge DEFAULT 0, RefundAmount DEFAULT 0, CancelCharge DEFAULT 0, CancellationDate, BookingRelease,
  ScheduleChangeDate, ScheduleChangeRemarks, TraacsStatus DEFAULT 0, PackageId DEFAULT 0, PackageName,
  SupplierManagementId DEFAULT 0);
-- The amounts that the procedures compute from a booking's fare parts.
CREATE VIEW IF NOT EXISTS ReportBookingsView AS
SELECT b.*, BaseFare + Tax AS SupplierTotal,
       BaseFare + Tax + Markup + PaymentGatewayCharge - Discount - CouponDiscount - RedeemPointAmount AS TotalAmount,
       Markup + Commission - Discount - CouponDiscount AS NetProfit
FROM ReportBookings b;
-- One passenger (ticket) of a booking.
CREATE TABLE IF NOT EXISTS ReportPassengers (Id INTEGER PRIMARY KEY, TransactionId, PassengerName, PaxType, TicketNumber,
  BaseFare DEFAULT 0, Tax DEFAULT 0);
-- One availability search; TransactionId is the booking it led to (NULL: dropped off).
CREATE TABLE IF NOT EXISTS ReportSearchLog (Id INTEGER PRIMARY KEY, SearchDate, UserName, IsRegistered DEFAULT 0, AgencyId DEFAULT 0,
  AgencyName, IATABranchId DEFAULT 0, ApiId DEFAULT 0, TransactionTypeId, StartPoint, EndPoint, PreferredAirline, TransactionId,
  Price DEFAULT 0);
CREATE TABLE IF NOT EXISTS ReportLoginLog (Id INTEGER PRIMARY KEY, UserName, AgencyId DEFAULT 0, IpAddress, LoginTime, LogoutTime,
  IsSuccess DEFAULT 1);
CREATE TABLE IF NOT EXISTS UnSuccessfulLoginCount (Id INTEGER PRIMARY KEY, UserName, LoginCount DEFAULT 0, LastAttempt,
  IsLocked DEFAULT 0);
CREATE TABLE IF NOT EXISTS ReportTrackUrl (Id INTEGER PRIMARY KEY, UserName, IPAddress, Url, VisitDate);
-- Add-on services sold with bookings: ServiceType Cargo, Spa, Meet or BaggageInsurance.
CREATE TABLE IF NOT EXISTS ReportServiceBookings (Id INTEGER PRIMARY KEY, ServiceType, ServiceDate, TransactionId, CustomerName,
  Details, Quantity DEFAULT 1, Price DEFAULT 0);
-- Mails and WhatsApp messages sent for bookings: Channel Email or WhatsApp.
CREATE TABLE IF NOT EXISTS ReportMessageLog (Id INTEGER PRIMARY KEY, Channel, TransactionId, Recipient, Subject, SourceName,
  SourceUrl, SendStatus DEFAULT 1, SentDate);
-- Offline inventory stock a day: ProductType as TransactionTypeId (18 package).
CREATE TABLE IF NOT EXISTS ReportInventoryStock (Id INTEGER PRIMARY KEY, ProductType, SupplierId DEFAULT 0,
  ContractInventoryId DEFAULT 0, DetailId DEFAULT 0, PackageId DEFAULT 0, InventoryName, StockDate, Stock DEFAULT 0,
  SoldStock DEFAULT 0);

-- procedure: SelectTransactionReport
SELECT TransactionId, UserTransactionId, BookingDate, AgencyName, TransactionTypeId, TransactionStatus, PaymentMode,
       BaseFare AS Base_Fare, Tax, SupplierTotal AS Supplier_Total, Markup AS Company_Charges,
       Commission AS Airline_Commission, Discount AS Company_Discount, CouponDiscount AS Coupon_Discount,
       TotalAmount AS Txn_Total, NetProfit AS Net_Profit
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@PaymentMode, -1) = -1 OR PaymentMode = @PaymentMode)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
  AND (IFNULL(@Propertytype, 0) <= 0 OR TransactionTypeId = @Propertytype)
ORDER BY BookingDate, TransactionId;

-- procedure: SelectSalesReportOnSearch
-- The daily sales register.
SELECT TransactionId, UserTransactionId, BookingDate, AgencyName, BookedBy, TransactionTypeId, TransactionStatus,
       BaseFare AS Base_Fare, Tax, SupplierTotal AS AirLine_Total, Commission AS Airline_Commission,
       Markup AS Company_Charges, Discount AS Company_Discount, TotalAmount AS Txn_Total, RefundAmount AS Refund_Amount,
       CancelCharge AS Cancel_Charge, NetProfit AS Net_Profit
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@BookingStatus, -1) = -1 OR TransactionStatus = @BookingStatus)
  AND (IFNULL(@BookedBy, 'All') = 'All' OR BookedBy = @BookedBy)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
  AND (IFNULL(@APITypeId, 0) <= 0 OR TransactionTypeId = @APITypeId)
ORDER BY BookingDate, TransactionId;

-- procedure: Usp_GetSalesReport_FlightCommon, Usp_GetSalesReport_HotelCommon, SalesRegisterReportForActivities, Usp_GetSalesReport_Transferscommon, Usp_GetSalesReport_InsuranceCommon, Usp_GetSalesReport_SportsCommon, Usp_GetSalesReport_FlightHotelCommon, Usp_GetSalesReport_WelrivikCommon, Usp_GetSalesReport_MotoRentalCommon, SalesReportAllCommon
-- The sales report of one product (@TypeId; SalesReportAllCommon: any product when it is 0). @UserName is the staff who booked.
SELECT TransactionId, UserTransactionId, BookingDate, AgencyName, BookedBy, TransactionTypeId, TransactionStatus, ApiId,
       AirlineCode AS Airline, StartPoint AS Source, EndPoint AS Destination, Segments AS TotalSegment,
       Tickets AS TotalNoOfTickets, BaseFare AS Base_Fare, SupplierTotal AS Price, Markup, Discount,
       CouponDiscount AS PromotionalDiscount, RedeemPointAmount, PaymentGatewayCharge, TotalAmount AS Total, NetProfit
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@TypeId, 0) <= 0 OR TransactionTypeId = @TypeId)
  AND (IFNULL(@TransactionStatus, -1) = -1 OR TransactionStatus = @TransactionStatus)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
  AND (IFNULL(@UserName, '-1') IN ('-1', 'All') OR BookedBy = @UserName)
  AND (IFNULL(@UserType, 0) <= 0 OR UserType = @UserType) AND (IFNULL(@MetaTypeId, 0) <= 0 OR MetaTypeId = @MetaTypeId)
  AND (IFNULL(@CountryID, 'All') IN ('', 'All') OR CountryId = @CountryID)
  AND (IFNULL(@TransactionIdStatus, '') IN ('', '-1') OR ',' || @TransactionIdStatus || ',' LIKE '%,' || TransactionStatus || ',%')
  AND (IFNULL(@Airline, '') = '' OR AirlineCode = @Airline)
  AND (IFNULL(@SourceInfo, 'All') IN ('', '0', 'All') OR SourceInfo = @SourceInfo)
  AND (IFNULL(@IsBehalf, 0) = 0 OR IsBehalf = 1) AND (IFNULL(@SalesGroup, 0) <= 0 OR SalesGroupId = @SalesGroup)
  AND (IFNULL(@PccHapId, 0) <= 0 OR PccHapId = @PccHapId) AND (IFNULL(@Source, '') = '' OR StartPoint = @Source)
  AND (IFNULL(@Destination, '') = '' OR EndPoint = @Destination)
ORDER BY BookingDate, TransactionId;

-- procedure: sp_GetPassengerSalesReport_FlightCommon
-- One row a passenger of the flight bookings that the sales report selects.
SELECT b.TransactionId, b.UserTransactionId, b.BookingDate, b.AgencyName, b.BookedBy, p.PassengerName, p.PaxType, p.TicketNumber,
       b.AirlineCode AS Airline, b.StartPoint AS Source, b.EndPoint AS Destination, p.BaseFare AS Base_Fare,
       p.BaseFare + p.Tax AS Price, p.BaseFare + p.Tax AS Total
FROM ReportBookingsView b JOIN ReportPassengers p ON p.TransactionId = b.TransactionId
WHERE date(BookingDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@TypeId, 0) <= 0 OR TransactionTypeId = @TypeId)
  AND (IFNULL(@TransactionStatus, -1) = -1 OR TransactionStatus = @TransactionStatus)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
  AND (IFNULL(@UserName, '-1') IN ('-1', 'All') OR BookedBy = @UserName)
  AND (IFNULL(@UserType, 0) <= 0 OR UserType = @UserType) AND (IFNULL(@MetaTypeId, 0) <= 0 OR MetaTypeId = @MetaTypeId)
  AND (IFNULL(@CountryID, 'All') IN ('', 'All') OR CountryId = @CountryID)
  AND (IFNULL(@TransactionIdStatus, '') IN ('', '-1') OR ',' || @TransactionIdStatus || ',' LIKE '%,' || TransactionStatus || ',%')
  AND (IFNULL(@Airline, '') = '' OR AirlineCode = @Airline)
  AND (IFNULL(@SourceInfo, 'All') IN ('', '0', 'All') OR SourceInfo = @SourceInfo)
  AND (IFNULL(@IsBehalf, 0) = 0 OR IsBehalf = 1) AND (IFNULL(@SalesGroup, 0) <= 0 OR SalesGroupId = @SalesGroup)
  AND (IFNULL(@PccHapId, 0) <= 0 OR PccHapId = @PccHapId) AND (IFNULL(@Source, '') = '' OR StartPoint = @Source)
  AND (IFNULL(@Destination, '') = '' OR EndPoint = @Destination)
ORDER BY b.BookingDate, b.TransactionId, p.Id;

-- procedure: Ralvabex_GeograpicalReport
-- Bookings and sales by destination and airline (geographical and airline reports).
SELECT EndPoint AS Destination, AirlineCode, COUNT(*) AS Bookings, SUM(TotalAmount) AS Total
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate) AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
GROUP BY EndPoint, AirlineCode
ORDER BY Total DESC, Destination;

-- procedure: Ralvabex_Top10Clients
SELECT AgencyId, AgencyName, COUNT(*) AS Bookings, SUM(TotalAmount) AS Total
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate) AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
  AND (IFNULL(@TransactionTypeID, 0) <= 0 OR TransactionTypeId = @TransactionTypeID)
GROUP BY AgencyId, AgencyName
ORDER BY Total DESC
LIMIT 10;

-- procedure: GetQueryVsProductivityReport
-- Searches against bookings by agency and supplier API (look-to-book, API query track).
SELECT AgencyName AS Agency, AgencyId AS AgencyID, ApiId AS APIID, TransactionTypeId AS TransactionTypeID,
       COUNT(*) AS Searches, COUNT(TransactionId) AS Bookings,
       ROUND(COUNT(*) * 1.0 / NULLIF(COUNT(TransactionId), 0), 2) AS LookToBook
FROM ReportSearchLog
WHERE date(SearchDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@Username, 'All') IN ('', 'All') OR UserName = @Username) AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
  AND (IFNULL(@TransTypeId, 0) <= 0 OR TransactionTypeId = @TransTypeId)
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
GROUP BY AgencyId, AgencyName, ApiId, TransactionTypeId
ORDER BY Searches DESC, AgencyID;

-- procedure: APIQueryTrackingDetailsReportNew
-- One row a search (report type "Query Detail").
SELECT SearchDate AS SDate, UserName, AgencyName AS Agency, AgencyId AS AgencyID, ApiId AS APIID,
       TransactionTypeId AS TransactionTypeID, StartPoint AS Origin, EndPoint AS Destination,
       CASE WHEN TransactionId IS NULL THEN 0 ELSE 1 END AS Booked
FROM ReportSearchLog
WHERE date(SearchDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@Username, 'All') IN ('', 'All') OR UserName = @Username) AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
  AND (IFNULL(@TransTypeId, 0) <= 0 OR TransactionTypeId = @TransTypeId)
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
ORDER BY SearchDate, Id;

-- procedure: SelectBillingHistory
-- The bookings of one day.
SELECT TransactionId, UserTransactionId, AgencyName, BookedBy, TransactionTypeId, SupplierTotal AS BaseFare_and_Tax,
       Commission AS Company_Commission, Discount AS Company_Discount, TotalAmount AS Total_Amount
FROM ReportBookingsView
WHERE date(BookingDate) = date(@SearchDate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@Username, 'All') IN ('', 'All') OR BookedBy = @Username)
  AND (IFNULL(@APITypeID, 0) <= 0 OR TransactionTypeId = @APITypeID) AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
ORDER BY TransactionId;

-- procedure: SelectTransactionReportOnSearch
-- The customer invoice report; a NULL text filter selects all.
SELECT 'INV-' || TransactionId AS InvoiceNo, TransactionId, UserTransactionId, BookingDate, AgencyName,
       PassengerName AS LeadPassenger, TransactionTypeId, TransactionStatus, BaseFare AS Base_Fare, Tax,
       Markup AS Company_Charges, Discount AS Company_Discount, CouponDiscount AS Coupon_Discount,
       TotalAmount AS Txn_Total, NetProfit AS Net_Profit
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@BookingStatus, -1) = -1 OR TransactionStatus = @BookingStatus)
  AND (IFNULL(@BookedBy, 'All') = 'All' OR BookedBy = @BookedBy)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@IATABranchID, 0) <= 0 OR IATABranchId = @IATABranchID)
  AND (IFNULL(@APITypeId, 0) <= 0 OR TransactionTypeId = @APITypeId)
  AND (IFNULL(@BranchUnitId, 0) <= 0 OR BranchUnitId = @BranchUnitId)
  AND (IFNULL(@MetaTypeId, 0) <= 0 OR MetaTypeId = @MetaTypeId) AND (IFNULL(@PccHapId, 0) <= 0 OR PccHapId = @PccHapId)
  AND (IFNULL(@IsBehalf, 0) = 0 OR IsBehalf = 1) AND (@ReferenceNumber IS NULL OR UserTransactionId = @ReferenceNumber)
  AND (@LeadPassenger IS NULL OR PassengerName LIKE '%' || @LeadPassenger || '%')
  AND (@SupplierPNR IS NULL OR SupplierPNR = @SupplierPNR) AND (@AirlinePNR IS NULL OR AirlinePNR = @AirlinePNR)
  AND (@Email IS NULL OR Email = @Email) AND (@PhoneNumber IS NULL OR PhoneNumber = @PhoneNumber)
  AND (@ConfirmationNumber IS NULL OR BookingNo = @ConfirmationNumber)
ORDER BY BookingDate, TransactionId;

-- procedure: SelectPaymentGatewayReportOnSearch
-- Bookings paid through a gateway, with the gateway's charge.
SELECT TransactionId, UserTransactionId, BookingDate, AgencyName, PaymentGatewayId, TransactionTypeId,
       TotalAmount AS Txn_Total, PaymentGatewayCharge AS Company_Charges
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@Todate) AND PaymentGatewayId > 0
  AND (IFNULL(@APITypeId, 0) <= 0 OR TransactionTypeId = @APITypeId)
  AND (IFNULL(@PaymentGatewayId, 0) <= 0 OR PaymentGatewayId = @PaymentGatewayId)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
ORDER BY BookingDate, TransactionId;

-- procedure: SelectDailyTransactionReportOnSearch
-- One row a day.
SELECT date(BookingDate) AS TransactionDate, COUNT(*) AS Transactions, SUM(BaseFare) AS Base_Fare, SUM(Tax) AS Tax,
       SUM(TotalAmount) AS Txn_Total, SUM(NetProfit) AS Net_Profit
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@Todate)
  AND (IFNULL(@APITypeId, 0) <= 0 OR TransactionTypeId = @APITypeId)
  AND (IFNULL(@PaymentGatewayId, 0) <= 0 OR PaymentGatewayId = @PaymentGatewayId)
GROUP BY date(BookingDate)
ORDER BY TransactionDate;

-- procedure: SelectFlightTransactionDetails
-- The account summary: a booking debits its total, a refund credits, Balance runs.
SELECT BookingDate AS Date, UserTransactionId AS Reference, AgencyName, TransactionTypeId, TotalAmount AS Debit,
       RefundAmount AS Credit, SUM(TotalAmount - RefundAmount) OVER (ORDER BY BookingDate, TransactionId) AS Balance
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@BranchUnitId, 0) <= 0 OR BranchUnitId = @BranchUnitId)
  AND (IFNULL(@BranchId, 0) <= 0 OR IATABranchId = @BranchId) AND (IFNULL(@AgencyId, 0) <= 0 OR AgencyId = @AgencyId)
  AND (IFNULL(@BookingTag, '') = '' OR UserTransactionId = @BookingTag)
ORDER BY BookingDate, TransactionId;

-- procedure: SelectCancellationQueueReport
-- Bookings cancelled in the range.
SELECT TransactionId, UserTransactionId, AgencyName, TransactionTypeId, TransactionStatus, CancellationDate, TotalAmount,
       RefundAmount, CancelCharge
FROM ReportBookingsView
WHERE CancellationDate IS NOT NULL AND date(CancellationDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@Status, -1) = -1 OR TransactionStatus = @Status)
  AND (IFNULL(@APITypeId, 0) <= 0 OR TransactionTypeId = @APITypeId)
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
ORDER BY CancellationDate, TransactionId;

-- procedure: SelectStaffReportnew
-- Sales by the staff who booked.
SELECT BookedBy AS StaffName, COUNT(*) AS Bookings, SUM(TotalAmount) AS TotalAmount
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@UserName, '-1') IN ('-1', 'All') OR BookedBy = @UserName)
  AND (IFNULL(@Property, 0) <= 0 OR TransactionTypeId = @Property) AND (IFNULL(@API, 0) <= 0 OR ApiId = @API)
  AND (IFNULL(@Status, -1) = -1 OR TransactionStatus = @Status)
GROUP BY BookedBy
ORDER BY TotalAmount DESC, StaffName;

-- procedure: SelectBookingCountReportOnSearch
-- Bookings by agency counted by status: booked 1, ticketed 3, cancelled 8/38/65, refunded 6/7/9/59.
SELECT AgencyId, AgencyName, COUNT(*) AS Bookings, TOTAL(TransactionStatus = 1) AS Booked,
       TOTAL(TransactionStatus = 3) AS Ticketed, TOTAL(TransactionStatus IN (8, 38, 65)) AS Cancelled,
       TOTAL(TransactionStatus IN (6, 7, 9, 59)) AS Refunded
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@BookedBy, 'All') = 'All' OR BookedBy = @BookedBy)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
  AND (IFNULL(@Propertytype, 0) <= 0 OR TransactionTypeId = @Propertytype)
GROUP BY AgencyId, AgencyName
ORDER BY AgencyId;

-- procedure: GetSupplierReport
-- Sales by supplier API.
SELECT ApiId AS APIId, TransactionTypeId, COUNT(*) AS Bookings, SUM(BaseFare) AS Base_Fare, SUM(Tax) AS Tax,
       SUM(SupplierTotal) AS SupplierTotal, SUM(TotalAmount) AS Txn_Total, SUM(NetProfit) AS Net_Profit
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@propertytype, 0) <= 0 OR TransactionTypeId = @propertytype) AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
GROUP BY ApiId, TransactionTypeId
ORDER BY ApiId, TransactionTypeId;

-- procedure: SelectProductivityReportHotel
-- Hotel sales by agency.
SELECT AgencyId, AgencyName, COUNT(*) AS Bookings, SUM(BaseFare) AS Base_Fare, SUM(Tax) AS Tax,
       SUM(TotalAmount) AS Txn_Total, SUM(NetProfit) AS Net_Profit
FROM ReportBookingsView
WHERE TransactionTypeId = 3 AND date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
GROUP BY AgencyId, AgencyName
ORDER BY AgencyId;

-- procedure: TopSellingDetails
-- The best sellers grouped by @GroupBy (Airline, Destination, User, else agency), the first @Ranking of them.
SELECT CASE @GroupBy WHEN 'Airline' THEN AirlineCode WHEN 'Destination' THEN EndPoint WHEN 'User' THEN BookedBy
       ELSE AgencyName END AS Name, COUNT(*) AS Count, SUM(TotalAmount) AS Total
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@UserId, '-1') IN ('', '-1') OR UserId = @UserId)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId) AND (IFNULL(@Property, 0) <= 0 OR TransactionTypeId = @Property)
  AND (IFNULL(@Airlines, '') IN ('', '-1') OR ',' || @Airlines || ',' LIKE '%,' || AirlineCode || ',%')
GROUP BY 1
ORDER BY Total DESC, Name
LIMIT CASE WHEN IFNULL(@Ranking, 0) > 0 THEN @Ranking ELSE -1 END;

-- procedure: TopDetails
-- Top ten customers (agencies; @TopType 1) or vendors (supplier APIs, named from APIMaster; @TopType 2).
SELECT CASE WHEN @TopType = 2 THEN api.APIName ELSE b.AgencyName END AS Name, COUNT(*) AS Count, SUM(b.TotalAmount) AS Total
FROM ReportBookingsView b LEFT JOIN APIMaster api ON api.APIId = b.ApiId
WHERE date(b.BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@propertytype, 0) <= 0 OR b.TransactionTypeId = @propertytype)
GROUP BY 1
ORDER BY Total DESC, Name
LIMIT 10;

-- procedure: REPORT_CouponCodeUsage
-- One row a booking that used a coupon, or one a coupon when @SummaryMode is 1.
SELECT CouponCode, CASE WHEN IFNULL(@SummaryMode, 0) = 1 THEN NULL ELSE MIN(UserTransactionId) END AS UserTransactionId,
       COUNT(*) AS Bookings, SUM(TotalAmount) AS TotalAmount, SUM(CouponDiscount) AS CouponDiscount
FROM ReportBookingsView
WHERE IFNULL(CouponCode, '') <> '' AND (IFNULL(@CouponCode, '') = '' OR CouponCode = @CouponCode)
  AND date(BookingDate) BETWEEN date(@DateStart) AND date(@DateEnd)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
GROUP BY CouponCode, CASE WHEN IFNULL(@SummaryMode, 0) = 1 THEN 0 ELSE TransactionId END
ORDER BY CouponCode, MIN(TransactionId);

-- procedure: SelectRedeemPointReport
-- Loyalty points redeemed on bookings.
SELECT TransactionId, UserTransactionId, BookingDate, BookedBy AS UserName, RedeemPoint, RedeemPointAmount
FROM ReportBookingsView
WHERE RedeemPoint > 0 AND date(BookingDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@UserName, 'All') IN ('', 'All') OR BookedBy = @UserName)
ORDER BY BookingDate, TransactionId;

-- procedure: GetTargetIncentivesMonth
-- The targets of TargetIncentives.sql against the user's sales that month (by number or name); the incentive is earned at the target.
WITH x AS (
  SELECT t.Id, t.AgencyId, t.UserId, t.Month, t.Year, CAST(t.Target AS REAL) AS Target, CAST(t.Incentives AS REAL) AS Incentives,
         IFNULL((SELECT SUM(b.TotalAmount) FROM ReportBookingsView b
                 WHERE (b.BookedBy = t.UserId OR b.UserId = t.UserId) AND strftime('%Y', b.BookingDate) = CAST(t.Year AS TEXT)
                   AND (CAST(t.Month AS INTEGER) = CAST(strftime('%m', b.BookingDate) AS INTEGER)
                        OR substr('JanFebMarAprMayJunJulAugSepOctNovDec', CAST(strftime('%m', b.BookingDate) AS INTEGER) * 3 - 2, 3)
                           = substr(t.Month, 1, 3))), 0) AS Achieved
  FROM TargetIncentives t
  WHERE (IFNULL(@AgencyId, 0) <= 0 OR t.AgencyId = @AgencyId)
    AND (IFNULL(@UserId, '') = '' OR t.UserId = @UserId)
    AND (IFNULL(@Month, 'All') IN ('', 'All') OR t.Month = @Month))
SELECT AgencyId, UserId, Month, Year, Target, Achieved, CASE WHEN Achieved >= Target THEN Incentives ELSE 0 END AS Incentive
FROM x
ORDER BY Year, Month, Id;

-- procedure: SelectLoginReportDetailsnew
-- Sign-ins; @flag 1 the successful ones, 2 the failed ones, else all.
SELECT UserName, AgencyId, IpAddress, LoginTime, LogoutTime, CASE WHEN IsSuccess = 1 THEN 'Success' ELSE 'Failed' END AS Status
FROM ReportLoginLog
WHERE date(LoginTime) BETWEEN date(@Date) AND date(@Todate) AND (IFNULL(@UserName, '') = '' OR UserName = @UserName)
  AND (IFNULL(@IpAddress, '') = '' OR IpAddress = @IpAddress) AND (IFNULL(@AgencyID, 0) <= 0 OR AgencyId = @AgencyID)
  AND (IFNULL(@flag, 0) NOT IN (1, 2) OR IsSuccess = CASE @flag WHEN 1 THEN 1 ELSE 0 END)
ORDER BY LoginTime DESC, Id DESC;

-- procedure: UpdateUnSuccessfulLoginCountDetails
-- Read here as the login lock report: @Flag 4 the locked users, 5 the row of @UserName.
SELECT UserName, LoginCount, LastAttempt, IsLocked
FROM UnSuccessfulLoginCount
WHERE (@Flag = 4 AND IsLocked = 1) OR (@Flag = 5 AND UserName = @UserName)
ORDER BY LastAttempt DESC, Id;

-- procedure: usp_SelectLogViewReport
SELECT TransactionId, UserTransactionId, BookingNo, SupplierPNR, AgencyName, ApiId, TransactionTypeId, TransactionStatus,
       BookingDate, TotalAmount
FROM ReportBookingsView
WHERE (IFNULL(@iataBranchId, 0) <= 0 OR IATABranchId = @iataBranchId)
  AND (IFNULL(@transactionType, 0) <= 0 OR TransactionTypeId = @transactionType)
  AND (IFNULL(@idAgency, 0) <= 0 OR AgencyId = @idAgency) AND (IFNULL(@idApi, 0) <= 0 OR ApiId = @idApi)
  AND (IFNULL(@transactionStatus, -1) = -1 OR TransactionStatus = @transactionStatus)
  AND date(BookingDate) BETWEEN date(@fromDate) AND date(@toDate)
  AND (IFNULL(@referenceNO, '') = '' OR @referenceNO IN (UserTransactionId, BookingNo, SupplierPNR, AirlinePNR))
ORDER BY BookingDate, TransactionId;

-- procedure: selectSearchReport
-- Searches by route and preferred airline.
SELECT StartPoint, EndPoint, PreferredAirline, COUNT(*) AS Searches, COUNT(TransactionId) AS Bookings
FROM ReportSearchLog
WHERE date(SearchDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@StartPoint, '') = '' OR StartPoint = @StartPoint)
  AND (IFNULL(@PreferredAirlines, '') IN ('', '-1') OR ',' || @PreferredAirlines || ',' LIKE '%,' || PreferredAirline || ',%')
  AND (IFNULL(@propertytype, 0) <= 0 OR TransactionTypeId = @propertytype)
GROUP BY StartPoint, EndPoint, PreferredAirline
ORDER BY Searches DESC, StartPoint, EndPoint;

-- procedure: SelectTrackUrlReport
-- Pages visited, sorted on @OrderBy (UserName, IPAddress, Url, else VisitDate).
SELECT UserName, IPAddress, Url, VisitDate
FROM ReportTrackUrl
WHERE date(VisitDate) BETWEEN date(@FromDate) AND date(@ToDate) AND (IFNULL(@UserName, '') = '' OR UserName = @UserName)
  AND (IFNULL(@IPAddress, '') = '' OR IPAddress = @IPAddress)
ORDER BY CASE WHEN @ISDESC THEN NULL ELSE CASE @OrderBy WHEN 'UserName' THEN UserName WHEN 'IPAddress' THEN IPAddress
           WHEN 'Url' THEN Url ELSE VisitDate END END,
         CASE WHEN @ISDESC THEN CASE @OrderBy WHEN 'UserName' THEN UserName WHEN 'IPAddress' THEN IPAddress
           WHEN 'Url' THEN Url ELSE VisitDate END END DESC, Id;

-- procedure: sp_GetScheduleChangeData
-- Bookings whose flight schedule changed in the range.
SELECT TransactionId, UserTransactionId, AgencyName, SupplierPNR, AirlineCode, StartPoint || '-' || EndPoint AS Sector, TripDate,
       ScheduleChangeDate, ScheduleChangeRemarks, TotalAmount
FROM ReportBookingsView
WHERE ScheduleChangeDate IS NOT NULL AND date(ScheduleChangeDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@Property, 0) <= 0 OR TransactionTypeId = @Property) AND (IFNULL(@API, 0) <= 0 OR ApiId = @API)
  AND (IFNULL(@PNR, '') = '' OR @PNR IN (SupplierPNR, AirlinePNR))
ORDER BY ScheduleChangeDate, TransactionId;

-- procedure: SelectSegmentCountReportOnSearch
-- Flight segments sold by agency.
SELECT AgencyId, AgencyName, COUNT(*) AS Bookings, SUM(Segments) AS Segment, SUM(TotalAmount) AS Total
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@BookedBy, 'All') = 'All' OR BookedBy = @BookedBy)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@APITypeId, 0) <= 0 OR TransactionTypeId = @APITypeId) AND (IFNULL(@APIId, 0) <= 0 OR ApiId = @APIId)
  AND (IFNULL(@IATABranchID, 0) <= 0 OR IATABranchId = @IATABranchID)
GROUP BY AgencyId, AgencyName
ORDER BY AgencyId;

-- procedure: REPORT_GetCargoDetails
-- The Cargo services sold in the range.
SELECT Id, TransactionId, ServiceDate, CustomerName, Details, Quantity, Price, Quantity * Price AS Amount
FROM ReportServiceBookings
WHERE ServiceType = 'Cargo' AND date(ServiceDate) BETWEEN date(@DateStart) AND date(@DateEnd)
ORDER BY ServiceDate, Id;

-- procedure: REPORT_GetSpaDetails
-- The Spa services sold in the range.
SELECT Id, TransactionId, ServiceDate, CustomerName, Details, Quantity, Price, Quantity * Price AS Amount
FROM ReportServiceBookings
WHERE ServiceType = 'Spa' AND date(ServiceDate) BETWEEN date(@DateStart) AND date(@DateEnd)
ORDER BY ServiceDate, Id;

-- procedure: REPORT_GetOfflinemeetDetails
-- The Meet services sold in the range.
SELECT Id, TransactionId, ServiceDate, CustomerName, Details, Quantity, Price, Quantity * Price AS Amount
FROM ReportServiceBookings
WHERE ServiceType = 'Meet' AND date(ServiceDate) BETWEEN date(@DateStart) AND date(@DateEnd)
ORDER BY ServiceDate, Id;

-- procedure: GetBaggageInsuranceReports
-- The BaggageInsurance services sold in the range.
SELECT Id, TransactionId, ServiceDate, CustomerName, Details, Quantity, Price, Quantity * Price AS Amount
FROM ReportServiceBookings
WHERE ServiceType = 'BaggageInsurance' AND date(ServiceDate) BETWEEN date(@startDate) AND date(@endDate)
ORDER BY ServiceDate, Id;

-- procedure: GetEmailReport
SELECT Id, TransactionId, Recipient, Subject, SourceName, SourceUrl, SendStatus, SentDate
FROM ReportMessageLog
WHERE Channel = 'Email' AND date(SentDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@Status, -1) = -1 OR SendStatus = @Status) AND (IFNULL(@SourceName, '') = '' OR SourceName = @SourceName)
  AND (IFNULL(@SourceUrl, '') = '' OR SourceUrl = @SourceUrl)
  AND (IFNULL(@Transactionid, 0) <= 0 OR TransactionId = @Transactionid)
ORDER BY SentDate, Id;

-- procedure: GetWhatsappDetailsReport
SELECT Id, TransactionId, Recipient, Subject, SendStatus, SentDate
FROM ReportMessageLog
WHERE Channel = 'WhatsApp' AND date(SentDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@transactionid, 0) <= 0 OR TransactionId = @transactionid)
  AND (IFNULL(@sendStatus, -1) = -1 OR SendStatus = @sendStatus)
ORDER BY SentDate, Id;

-- procedure: sp_SelectTraacsReport
-- Bookings and their push to Traacs (TraacsStatus 0 pending, 1 pushed, 2 failed), the first @Ranking of them.
SELECT TransactionId, UserTransactionId, BookingDate, AgencyName, TransactionTypeId, TraacsStatus, TotalAmount AS Amount
FROM ReportBookingsView
WHERE date(BookingDate) BETWEEN date(@FromDate) AND date(@ToDate)
  AND (IFNULL(@Propertytype, 0) <= 0 OR TransactionTypeId = @Propertytype)
  AND (IFNULL(@RefNo, '') = '' OR UserTransactionId = @RefNo) AND (IFNULL(@Status, -1) = -1 OR TraacsStatus = @Status)
ORDER BY BookingDate, TransactionId
LIMIT CASE WHEN IFNULL(@Ranking, 0) > 0 THEN @Ranking ELSE -1 END;

-- procedure: GetIBMWatsonReport_Flight
-- Searches and what came of them; each flag set narrows to booked, dropped off, registered or guest.
SELECT SearchDate, UserName, CASE WHEN IsRegistered = 1 THEN 'Registered' ELSE 'Guest' END AS Visitor, StartPoint AS Origin,
       EndPoint AS Destination, CASE WHEN TransactionId IS NULL THEN 'Dropped off' ELSE 'Booked' END AS Outcome, Price
FROM ReportSearchLog
WHERE TransactionTypeId = 1 AND date(SearchDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@IsBooked, 0) = 0 OR TransactionId IS NOT NULL) AND (IFNULL(@IsDropOff, 0) = 0 OR TransactionId IS NULL)
  AND (IFNULL(@IsRegistered, 0) = 0 OR IsRegistered = 1) AND (IFNULL(@IsGuest, 0) = 0 OR IsRegistered = 0)
ORDER BY SearchDate, Id;

-- procedure: GetIBMWatsonReport_Hotel
SELECT SearchDate, UserName, CASE WHEN IsRegistered = 1 THEN 'Registered' ELSE 'Guest' END AS Visitor, StartPoint AS Origin,
       EndPoint AS Destination, CASE WHEN TransactionId IS NULL THEN 'Dropped off' ELSE 'Booked' END AS Outcome, Price
FROM ReportSearchLog
WHERE TransactionTypeId = 3 AND date(SearchDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@IsBooked, 0) = 0 OR TransactionId IS NOT NULL) AND (IFNULL(@IsDropOff, 0) = 0 OR TransactionId IS NULL)
  AND (IFNULL(@IsRegistered, 0) = 0 OR IsRegistered = 1) AND (IFNULL(@IsGuest, 0) = 0 OR IsRegistered = 0)
ORDER BY SearchDate, Id;

-- procedure: GetPackageBookingDetailsForBookingManifest
-- The package bookings travelling in the range.
SELECT TransactionId, UserTransactionId, PackageId, PackageName, TripDate, AgencyName, PassengerName, Tickets AS Pax,
       TotalAmount
FROM ReportBookingsView
WHERE PackageId > 0 AND date(TripDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
  AND (IFNULL(@AgencyIDAll, '') IN ('', '-1') OR ',' || @AgencyIDAll || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@SupplierManagementId, 0) <= 0 OR SupplierManagementId = @SupplierManagementId)
  AND (IFNULL(@ReferenceNo, '') = '' OR UserTransactionId = @ReferenceNo)
  AND (IFNULL(@PackageId, 0) <= 0 OR PackageId = @PackageId)
ORDER BY TripDate, TransactionId;

-- procedure: GetSuplierManifestReportForFlight, GetSuplierManifestReportForHotel, GetSuplierManifestReportForActivity, GetSuplierManifestReportForBus, GetSuplierManifestReportForTransfer, GetSuplierManifestReportForVisa, GetSuplierManifestReportForInsurance
-- The offline-inventory (supplier) bookings of one product travelling in the range.
SELECT TransactionId, UserTransactionId, BookingDate, TripDate, AgencyName, PassengerName, SupplierManagementId,
       TransactionStatus, BaseFare AS Base_Fare, Tax, SupplierTotal AS Supplier_Total, TotalAmount AS Txn_Total,
       NetProfit AS Net_Profit
FROM ReportBookingsView
WHERE TransactionTypeId = CASE @ProcedureName WHEN 'GetSuplierManifestReportForFlight' THEN 1 WHEN 'GetSuplierManifestReportForHotel' THEN 3 WHEN 'GetSuplierManifestReportForActivity' THEN 15 WHEN 'GetSuplierManifestReportForBus' THEN 25 WHEN 'GetSuplierManifestReportForTransfer' THEN 14 WHEN 'GetSuplierManifestReportForVisa' THEN 24 WHEN 'GetSuplierManifestReportForInsurance' THEN 9 END
  AND SupplierManagementId > 0 AND date(TripDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@IATABranchId, 0) <= 0 OR IATABranchId = @IATABranchId)
  AND (IFNULL(@AgencyIDAll, '') IN ('', '-1') OR ',' || @AgencyIDAll || ',' LIKE '%,' || AgencyId || ',%')
  AND (IFNULL(@SupplierManagementId, 0) <= 0 OR SupplierManagementId = @SupplierManagementId)
  AND (IFNULL(@TransactionIdStatus, '') IN ('', '-1') OR ',' || @TransactionIdStatus || ',' LIKE '%,' || TransactionStatus || ',%')
  AND (IFNULL(@ReferenceNo, '') = '' OR UserTransactionId = @ReferenceNo)
ORDER BY TripDate, TransactionId;

-- procedure: GetInventoryFlightStockReport, GetInventoryHotelStockReport, GetInventoryActivityStockReport, GetInventoryBusStockReport, GetInventoryTransferStockReport
-- Stock a day of one product's contracts.
SELECT InventoryName, StockDate, SupplierId, ContractInventoryId, DetailId, Stock, SoldStock, Stock - SoldStock AS AvailableStock
FROM ReportInventoryStock
WHERE ProductType = CASE @ProcedureName WHEN 'GetInventoryFlightStockReport' THEN 1 WHEN 'GetInventoryHotelStockReport' THEN 3 WHEN 'GetInventoryActivityStockReport' THEN 15 WHEN 'GetInventoryBusStockReport' THEN 25 WHEN 'GetInventoryTransferStockReport' THEN 14 END
  AND date(StockDate) BETWEEN date(@StartDate) AND date(@EndDate)
  AND (IFNULL(@SupplierId, 0) <= 0 OR SupplierId = @SupplierId)
  AND (IFNULL(@ContractInventoryId, 0) <= 0 OR ContractInventoryId = @ContractInventoryId)
  AND (IFNULL(@DetailId, 0) <= 0 OR DetailId = @DetailId)
ORDER BY StockDate, Id;

-- procedure: GetInventoryPackageStockReport
SELECT PackageId, InventoryName, StockDate, SupplierId, ContractInventoryId, DetailId, Stock, SoldStock, Stock - SoldStock AS AvailableStock
FROM ReportInventoryStock
WHERE ProductType = 18 AND date(StockDate) BETWEEN date(@StartDate) AND date(@EndDate) AND PackageId = @PackageId
ORDER BY StockDate, Id;

-- procedure: GetAllInventoryFlightStockReport
SELECT InventoryName, StockDate, SupplierId, ContractInventoryId, DetailId, Stock, SoldStock, Stock - SoldStock AS AvailableStock
FROM ReportInventoryStock
WHERE ProductType = 1 AND date(StockDate) BETWEEN date(@StartDate) AND date(@EndDate)
ORDER BY StockDate, Id;
