-- SQL Server stand-in: InsertOfflineHotelBookingDetail of 009 OfflineHotelBooking. The header is a
-- HotelBookingDetail row (table in HotelBooking.sql), so the hotel booking detail reads it; a
-- HotelBookingDetailId above 0 updates it. The list and passenger inserts are in OfflineFlightBooking.sql.

-- procedure: InsertOfflineHotelBookingDetail
UPDATE HotelBookingDetail SET PropertyName = @PropertyName, VoucherNo = @VoucherNo, ConfirmationNumber = @VoucherNo, StaffName = @StaffName,
    HotelAddress = @HotelAddress, Destination = @Destination, CheckInDate = @CheckInDate, CheckOutDate = @CheckOutDate,
    BookingStatus = @BookingStatus, TransactionStatus = @BookingStatus, DateOfIssue = @DateOfIssue,
    CancellationDate = @CancellationDate, NoOfRoom = @NoOfRoom, NoOfNights = @NoOfNights, NoOfAdult = @NoOfAdult,
    NoOfChild = @NoOfChild, HotelEmail = @HotelEmail, HotelPhoneNumber = @HotelPhoneNumber, HotelImage = @HotelImage,
    StarRating = @StarRating, ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate,
    SupplierReference = @SupplierReference, Pnr = @Pnr, BookingRelease = @BookingRelease, CustomerCode = @CustomerCode
WHERE HotelBookingDetailId = @HotelBookingDetailId AND IFNULL(@HotelBookingDetailId, 0) > 0;
INSERT INTO HotelBookingDetail (PropertyName, VoucherNo, ConfirmationNumber, StaffName, HotelAddress, Destination, CheckInDate,
    CheckOutDate, BookingStatus, TransactionStatus, DateOfIssue, CancellationDate, NoOfRoom, NoOfNights, NoOfAdult,
    NoOfChild, HotelEmail, HotelPhoneNumber, HotelImage, StarRating, ModifiedBy, ModifiedDate, SupplierReference, Pnr,
    BookingRelease, CustomerCode, IsOfflineEntry)
SELECT @PropertyName, @VoucherNo, @VoucherNo, @StaffName, @HotelAddress, @Destination, @CheckInDate, @CheckOutDate,
    @BookingStatus, @BookingStatus, @DateOfIssue, @CancellationDate, @NoOfRoom, @NoOfNights, @NoOfAdult, @NoOfChild,
    @HotelEmail, @HotelPhoneNumber, @HotelImage, @StarRating, @ModifiedBy, @ModifiedDate, @SupplierReference, @Pnr,
    @BookingRelease, @CustomerCode, 1
WHERE IFNULL(@HotelBookingDetailId, 0) <= 0;
SELECT CASE WHEN IFNULL(@HotelBookingDetailId, 0) > 0 THEN @HotelBookingDetailId ELSE last_insert_rowid() END
WHERE IFNULL(@HotelBookingDetailId, 0) <= 0
   OR EXISTS (SELECT 1 FROM HotelBookingDetail WHERE HotelBookingDetailId = @HotelBookingDetailId);
