-- SQL Server stand-in: InsertPackageBookingDetail of 009 OfflinePackageBooking (the list is in
-- OfflineFlightBooking.sql). A PackageBookingId above 0 updates that header; the id is selected back.
CREATE TABLE IF NOT EXISTS PackageBookingDetail (
    PackageBookingId INTEGER PRIMARY KEY, PackageId, PackageName, Destination, SupplierReference, ConfirmationNumber,
    StartDate, EndDate, NoOfNights, NoOfAdult, NoOfChild, NoOfInfant, PackagePrice, Extras, TotalAmount, CurrencyCode,
    BookingStatus, ApiId, CustomerCode, CustomerName, CustomerEmail, CustomerPhone, Remarks, ModifiedBy, ModifiedDate,
    IsOfflineEntry);

-- procedure: InsertPackageBookingDetail
UPDATE PackageBookingDetail SET PackageId = @PackageId, PackageName = @PackageName, Destination = @Destination,
    SupplierReference = @SupplierReference, ConfirmationNumber = @ConfirmationNumber, StartDate = @StartDate,
    EndDate = @EndDate, NoOfNights = @NoOfNights, NoOfAdult = @NoOfAdult, NoOfChild = @NoOfChild,
    NoOfInfant = @NoOfInfant, PackagePrice = @PackagePrice, Extras = @Extras, TotalAmount = @TotalAmount,
    CurrencyCode = @CurrencyCode, BookingStatus = @BookingStatus, ApiId = @ApiId, CustomerCode = @CustomerCode,
    CustomerName = @CustomerName, CustomerEmail = @CustomerEmail, CustomerPhone = @CustomerPhone, Remarks = @Remarks,
    ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate
WHERE PackageBookingId = @PackageBookingId AND IFNULL(@PackageBookingId, 0) > 0;
INSERT INTO PackageBookingDetail (PackageId, PackageName, Destination, SupplierReference, ConfirmationNumber,
    StartDate, EndDate, NoOfNights, NoOfAdult, NoOfChild, NoOfInfant, PackagePrice, Extras, TotalAmount, CurrencyCode,
    BookingStatus, ApiId, CustomerCode, CustomerName, CustomerEmail, CustomerPhone, Remarks, ModifiedBy, ModifiedDate,
    IsOfflineEntry)
SELECT @PackageId, @PackageName, @Destination, @SupplierReference, @ConfirmationNumber, @StartDate, @EndDate,
    @NoOfNights, @NoOfAdult, @NoOfChild, @NoOfInfant, @PackagePrice, @Extras, @TotalAmount, @CurrencyCode,
    @BookingStatus, @ApiId, @CustomerCode, @CustomerName, @CustomerEmail, @CustomerPhone, @Remarks, @ModifiedBy,
    @ModifiedDate, @IsOfflineEntry
WHERE IFNULL(@PackageBookingId, 0) <= 0;
SELECT CASE WHEN IFNULL(@PackageBookingId, 0) > 0 THEN @PackageBookingId ELSE last_insert_rowid() END
WHERE IFNULL(@PackageBookingId, 0) <= 0 OR EXISTS (SELECT 1 FROM PackageBookingDetail WHERE PackageBookingId = @PackageBookingId);
