-- SQL Server stand-in: InsertActivityBookingDetail of 009 OfflineActivityBooking (the list is in
-- OfflineFlightBooking.sql). An ActivityBookingId above 0 updates that header; the id is selected back.
CREATE TABLE IF NOT EXISTS ActivityBookingDetail (
    ActivityBookingId INTEGER PRIMARY KEY, ActivityId, ActivityName, SupplierReference, ConfirmationNumber,
    ActivityDate, City, NoOfAdult, NoOfChild, NoOfInfant, AdultPrice, ChildPrice, TotalAmount, CurrencyCode,
    BookingStatus, ApiId, CustomerCode, CustomerName, CustomerEmail, CustomerPhone, Remarks, ModifiedBy,
    ModifiedDate, IsOfflineEntry);

-- procedure: InsertActivityBookingDetail
UPDATE ActivityBookingDetail SET ActivityId = @ActivityId, ActivityName = @ActivityName,
    SupplierReference = @SupplierReference, ConfirmationNumber = @ConfirmationNumber, ActivityDate = @ActivityDate,
    City = @City, NoOfAdult = @NoOfAdult, NoOfChild = @NoOfChild, NoOfInfant = @NoOfInfant, AdultPrice = @AdultPrice,
    ChildPrice = @ChildPrice, TotalAmount = @TotalAmount, CurrencyCode = @CurrencyCode, BookingStatus = @BookingStatus,
    ApiId = @ApiId, CustomerCode = @CustomerCode, CustomerName = @CustomerName, CustomerEmail = @CustomerEmail,
    CustomerPhone = @CustomerPhone, Remarks = @Remarks, ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate
WHERE ActivityBookingId = @ActivityBookingId AND IFNULL(@ActivityBookingId, 0) > 0;
INSERT INTO ActivityBookingDetail (ActivityId, ActivityName, SupplierReference, ConfirmationNumber, ActivityDate, City,
    NoOfAdult, NoOfChild, NoOfInfant, AdultPrice, ChildPrice, TotalAmount, CurrencyCode, BookingStatus, ApiId,
    CustomerCode, CustomerName, CustomerEmail, CustomerPhone, Remarks, ModifiedBy, ModifiedDate, IsOfflineEntry)
SELECT @ActivityId, @ActivityName, @SupplierReference, @ConfirmationNumber, @ActivityDate, @City, @NoOfAdult,
    @NoOfChild, @NoOfInfant, @AdultPrice, @ChildPrice, @TotalAmount, @CurrencyCode, @BookingStatus, @ApiId,
    @CustomerCode, @CustomerName, @CustomerEmail, @CustomerPhone, @Remarks, @ModifiedBy, @ModifiedDate, @IsOfflineEntry
WHERE IFNULL(@ActivityBookingId, 0) <= 0;
SELECT CASE WHEN IFNULL(@ActivityBookingId, 0) > 0 THEN @ActivityBookingId ELSE last_insert_rowid() END
WHERE IFNULL(@ActivityBookingId, 0) <= 0 OR EXISTS (SELECT 1 FROM ActivityBookingDetail WHERE ActivityBookingId = @ActivityBookingId);
