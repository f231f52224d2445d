-- SQL Server stand-in: the procedures of 009 Dashboard. They read the bookings of Reports.sql
-- (ReportBookings, ReportBookingsView), which are seeded; the supplier names come from APIDetails, the
-- product names from TransactionType.

-- procedure: DashBoardBookingCount_ReportData
-- One row of counts per product and status (column names as the legacy procedure spells them). The
-- access flags narrow to the user's branch, agency or own bookings; a type id above 0 to that product.
-- Statuses (005 TransactionStatus): payment done 0, booked 1, ticketed/vouchered 3, cancelled 8/38/65,
-- refunded 6/7/9/59, cancel request 15/62, amend request 12/47, amended 13, failed 20/24, cash on
-- delivery 18, verified 25, queued for ticketing (not pushed) 42, payment initiated 73, void 74.
WITH b AS (
  SELECT TransactionTypeId AS t, TransactionStatus AS s, UserType, ApiId FROM ReportBookings
  WHERE (IFNULL(@AccessOnlyOwnBranch, 0) = 0 OR IATABranchId = @IATABranchID)
    AND (IFNULL(@AccessOnlyOwnAgency, 0) = 0 OR AgencyId = @AgencyId)
    AND (IFNULL(@AccessOnlyOwnData, 0) = 0 OR BookedBy = @UserName)
    AND (IFNULL(@TransactionTypeId, 0) <= 0 OR TransactionTypeId = @TransactionTypeId))
SELECT TOTAL(t = 1) AS FlightAll, TOTAL(t = 1 AND s = 3) AS FlightTicketed, TOTAL(t = 1 AND s = 1) AS FlightBooked,
  TOTAL(t = 1 AND s = 0) AS Flightpaymentdone, TOTAL(t = 1 AND s IN (20, 24)) AS FlightFailed,
  TOTAL(t = 1 AND s IN (8, 38, 65)) AS FlightCancelled, TOTAL(t = 1 AND s IN (6, 7, 9, 59)) AS FlightRefunded,
  TOTAL(t = 1 AND s IN (15, 62)) AS FlightCancelRequest, TOTAL(t = 1 AND s = 13) AS FlightAmend,
  TOTAL(t = 1 AND s IN (12, 47)) AS FlightAmentRequest, TOTAL(t = 1 AND s = 74) AS FlightVoid,
  TOTAL(t = 1 AND s = 18) AS FlightCashOnDelivery, TOTAL(t = 1 AND s = 25) AS FlightVerified,
  TOTAL(t = 1 AND s = 42) AS FlightNotPushedforTicketing, TOTAL(t = 35) AS TotalPassCount,
  TOTAL(t = 3) AS HotelAll, TOTAL(t = 3 AND s = 3) AS HotelVouchered, TOTAL(t = 3 AND s = 1) AS HotelBooked,
  TOTAL(t = 3 AND s = 73) AS HotelPaymentInitaited, TOTAL(t = 3 AND s IN (20, 24)) AS HotelFailed,
  TOTAL(t = 3 AND s IN (8, 38, 65)) AS HotelCancelled, TOTAL(t = 3 AND s IN (6, 7, 9, 59)) AS HotelRefunded,
  TOTAL(t = 3 AND s = 13) AS HotelAmend, TOTAL(t = 3 AND s IN (12, 47)) AS HotelAmentRequest,
  TOTAL(t = 5) AS Fh_all, TOTAL(t = 5 AND s = 3) AS FlightTicketed_FH, TOTAL(t = 5 AND s = 1) AS FlightBooked_FH,
  TOTAL(t = 5 AND s IN (20, 24)) AS FlightFailed_FH, TOTAL(t = 5 AND s IN (8, 38, 65)) AS FlightCancelled_FH,
  TOTAL(t = 5 AND s = 3) AS HotelVouchered_FH, TOTAL(t = 5 AND s = 1) AS HotelBooked_FH,
  TOTAL(t = 12) AS SportsAll, TOTAL(t = 12 AND s = 1) AS SportsBooked, TOTAL(t = 12 AND s IN (20, 24)) AS SportsFailed,
  TOTAL(t = 12 AND s IN (8, 38, 65)) AS SportsCancelled, TOTAL(t = 12 AND s IN (6, 7, 9, 59)) AS SportsRefunded,
  TOTAL(t = 14) AS TransfersAll, TOTAL(t = 14 AND s = 1) AS TransfersBooked, TOTAL(t = 14 AND s IN (20, 24)) AS TransfersFailed,
  TOTAL(t = 14 AND s IN (8, 38, 65)) AS TransfersCancelled, TOTAL(t = 14 AND s IN (6, 7, 9, 59)) AS TransfersRefunded,
  TOTAL(t = 14 AND s = 13) AS TransfersAmend,
  TOTAL(t = 9) AS InsuranceAll, TOTAL(t = 9 AND s = 1) AS InsuranceBooked, TOTAL(t = 9 AND s IN (20, 24)) AS InsuranceFailed,
  TOTAL(t = 9 AND s IN (8, 38, 65)) AS InsuranceCancelled, TOTAL(t = 9 AND s IN (6, 7, 9, 59)) AS InsuranceRefunded,
  TOTAL(t = 11) AS CarAll, TOTAL(t = 11 AND s = 1) AS CarBooked, TOTAL(t = 11 AND s IN (20, 24)) AS CarFailed,
  TOTAL(t = 11 AND s IN (8, 38, 65)) AS CarCancelled, TOTAL(t = 11 AND s IN (6, 7, 9, 59)) AS CarRefunded,
  TOTAL(t = 15) AS ActivityAll, TOTAL(t = 15 AND s = 1) AS ActivityBooked, TOTAL(t = 15 AND s IN (20, 24)) AS ActivityFailed,
  TOTAL(t = 15 AND s IN (8, 38, 65)) AS ActivityCancelled, TOTAL(t = 15 AND s IN (6, 7, 9, 59)) AS ActivityRefunded,
  TOTAL(t = 15 AND s = 13) AS ActivityAmended,
  TOTAL(t = 13) AS TrainAll, TOTAL(t = 13 AND s = 3) AS TrainTicketed, TOTAL(t = 13 AND s = 1) AS TrainBooked,
  TOTAL(t = 13 AND s IN (20, 24)) AS TrainFailed, TOTAL(t = 13 AND s IN (6, 7, 9, 59)) AS TrainRefunded,
  TOTAL(t = 25) AS BusAll, TOTAL(t = 25 AND s = 1) AS BusBooked, TOTAL(t = 25 AND s IN (20, 24)) AS BusFailed,
  TOTAL(t = 25 AND s IN (8, 38, 65)) AS BusCancelled, TOTAL(t = 25 AND s IN (6, 7, 9, 59)) AS BusRefunded,
  TOTAL(t = 35) AS PassAll, TOTAL(t = 35 AND s = 3) AS PassTicketed, TOTAL(t = 35 AND s = 1) AS PassBooked,
  TOTAL(t = 35 AND s IN (20, 24)) AS PassFailed, TOTAL(t = 35 AND s IN (6, 7, 9, 59)) AS PassRefunded,
  TOTAL(t = 18 AND s = 1) AS PackageBooked, TOTAL(t = 18 AND s = 3) AS PackageTicketed,
  TOTAL(t = 18 AND s IN (20, 24)) AS PackageFailed, TOTAL(t = 18 AND s IN (15, 62)) AS PackageCancelRequest,
  TOTAL(t = 18 AND s IN (6, 7, 9, 59)) AS PackageRefunded,
  TOTAL(t = 18 AND IFNULL(ApiId, 0) = 0) AS OfflinePackageCount, TOTAL(s = 32) AS OfflineEnquiryCount,
  TOTAL(UserType = 3 AND s = 0) AS PaidGuestCount
FROM b;

-- procedure: SelectRetrieveBookingDetails
-- The bookings whose reference, booking number, PNR or id is the searched text, of the listed agencies
-- (an empty list: all).
SELECT TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionTypeId, TransactionStatus, BookingNo, AirlinePNR,
       SupplierPNR, AirlineCode, ApiId AS APIId, PassengerName, FirstName, LastName, StartPoint || '-' || EndPoint AS Sector,
       StartPoint, EndPoint, BookingDate AS DateOfBooking, TripDate, AgencyName, AgencyId, IATABranchId, BookedBy, TicketedBy,
       TotalAmount, BookingRelease, CancellationDate,
       (SELECT t.TransactionType FROM TransactionType t WHERE t.TransactionTypeId = b.TransactionTypeId) AS TransactionType
FROM ReportBookingsView b
WHERE @BookedDetail IN (UserTransactionId, BookingNo, AirlinePNR, SupplierPNR, CAST(TransactionId AS TEXT))
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
ORDER BY TransactionId;

-- procedure: usp_SelectRetrieveAllBookingDetailForTransactionType_ReportData
-- The bookings of one product and status; -1 branch or agency: all; booked within the dates when given.
SELECT TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionTypeId, TransactionStatus, BookingNo, AirlinePNR,
       SupplierPNR, AirlineCode, ApiId AS APIId, PassengerName, FirstName, LastName, StartPoint || '-' || EndPoint AS Sector,
       StartPoint, EndPoint, BookingDate AS DateOfBooking, TripDate, AgencyName, AgencyId, IATABranchId, BookedBy, TicketedBy,
       TotalAmount, BookingRelease, CancellationDate,
       (SELECT t.TransactionType FROM TransactionType t WHERE t.TransactionTypeId = b.TransactionTypeId) AS TransactionType
FROM ReportBookingsView b
WHERE TransactionTypeId = @TransactionType AND TransactionStatus = @TransactionStatus
  AND (IFNULL(@IATABranchID, -1) <= 0 OR IATABranchId = @IATABranchID)
  AND (IFNULL(@AgencyID, -1) <= 0 OR AgencyId = @AgencyID)
  AND (@FromDate IS NULL OR BookingDate >= @FromDate) AND (@Todate IS NULL OR BookingDate <= @Todate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
ORDER BY BookingDate DESC, TransactionId DESC;

-- procedure: usp_SelectRetrieveAllBookingDetailForTransactionType
-- The base procedure that the repository falls back to: the same rows.
SELECT TransactionId, TransactionTypeDetailId, UserTransactionId, TransactionTypeId, TransactionStatus, BookingNo, AirlinePNR,
       SupplierPNR, AirlineCode, ApiId AS APIId, PassengerName, FirstName, LastName, StartPoint || '-' || EndPoint AS Sector,
       StartPoint, EndPoint, BookingDate AS DateOfBooking, TripDate, AgencyName, AgencyId, IATABranchId, BookedBy, TicketedBy,
       TotalAmount, BookingRelease, CancellationDate,
       (SELECT t.TransactionType FROM TransactionType t WHERE t.TransactionTypeId = b.TransactionTypeId) AS TransactionType
FROM ReportBookingsView b
WHERE TransactionTypeId = @TransactionType AND TransactionStatus = @TransactionStatus
  AND (IFNULL(@IATABranchID, -1) <= 0 OR IATABranchId = @IATABranchID)
  AND (IFNULL(@AgencyID, -1) <= 0 OR AgencyId = @AgencyID)
  AND (@FromDate IS NULL OR BookingDate >= @FromDate) AND (@Todate IS NULL OR BookingDate <= @Todate)
  AND (IFNULL(@AgencyList, '') IN ('', '-1') OR ',' || @AgencyList || ',' LIKE '%,' || AgencyId || ',%')
ORDER BY BookingDate DESC, TransactionId DESC;
