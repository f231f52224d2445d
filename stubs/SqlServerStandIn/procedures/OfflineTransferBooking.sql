-- SQL Server stand-in: the procedures of 009 OfflineTransferBooking (the list, contact and passenger
-- inserts are in OfflineFlightBooking.sql). @Flag true updates the TransfersBookingId given.
CREATE TABLE IF NOT EXISTS TransfersBookingDetails (
    TransfersBookingId INTEGER PRIMARY KEY, PaymentDetailId, PickUpPoint, DropOffPoint, TransferDate, VehicleName,
    ClientBookingReference, ApiBookingReference, BookingPrice, CurrencyCode, ModifiedBy, ModifiedDate, Remarks, PaxCount,
    PaymentDate, SupplierTelephoneNumber, ArrivingFlightNo, DepartingFlightNo, Aotnumber, Driverlanguage, BookingStatus,
    TransferCity, NoOfAdult, NoOfChild, SupplierNotes, ReqType, IsOffline, CustomerCode, ApiId, UserProvider,
    UserProviderCode, ArrTravelCompany, DepTravelCompany,
    -- the transaction columns that the transfer booking detail (TransferBooking.sql) reads
    TransactionId, UserTransactionId, TransactionStatus, TransactionName, HapId, AgencyId, IATABranchId,
    GuestEmail, MobileNumber, TransactionDate, TotalAmount);
CREATE TABLE IF NOT EXISTS TransfersPassengerDetails (
    PassengerId INTEGER PRIMARY KEY, Email, Title, FirstName, LastName, MobileNumber, ContactId, CountryCode,
    MobileCountryCode, Age, IsLeadPassenger, paxtype);
CREATE TABLE IF NOT EXISTS ItemMoreInformationForTransfers (
    Id INTEGER PRIMARY KEY, description, meetingpoint, transfercondition, ttype, Itemcode, Location);

-- procedure: InsertTransfersBookingDetails
UPDATE TransfersBookingDetails SET PaymentDetailId = @PaymentDetailId, PickUpPoint = @PickUpPoint,
    DropOffPoint = @DropOffPoint, TransferDate = @TransferDate, VehicleName = @VehicleName,
    ClientBookingReference = @ClientBookingReference, ApiBookingReference = @ApiBookingReference,
    BookingPrice = @BookingPrice, CurrencyCode = @CurrencyCode, ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate,
    Remarks = @Remarks, PaxCount = @PaxCount, PaymentDate = @PaymentDate, SupplierTelephoneNumber = @SupplierTelephoneNumber,
    ArrivingFlightNo = @ArrivingFlightNo, DepartingFlightNo = @DepartingFlightNo, Aotnumber = @Aotnumber,
    Driverlanguage = @Driverlanguage, BookingStatus = @BookingStatus, TransferCity = @TransferCity,
    NoOfAdult = @NoOfAdult, NoOfChild = @NoOfChild, SupplierNotes = @SupplierNotes, ReqType = @ReqType,
    CustomerCode = @CustomerCode, ApiId = @ApiId, ArrTravelCompany = @ArrTravelCompany, DepTravelCompany = @DepTravelCompany
WHERE @Flag AND TransfersBookingId = @TransfersBookingId;
INSERT INTO TransfersBookingDetails (PaymentDetailId, PickUpPoint, DropOffPoint, TransferDate, VehicleName,
    ClientBookingReference, ApiBookingReference, BookingPrice, CurrencyCode, ModifiedBy, ModifiedDate, Remarks, PaxCount,
    PaymentDate, SupplierTelephoneNumber, ArrivingFlightNo, DepartingFlightNo, Aotnumber, Driverlanguage, BookingStatus,
    TransferCity, NoOfAdult, NoOfChild, SupplierNotes, ReqType, IsOffline, CustomerCode, ApiId, UserProvider,
    UserProviderCode, ArrTravelCompany, DepTravelCompany)
SELECT @PaymentDetailId, @PickUpPoint, @DropOffPoint, @TransferDate, @VehicleName, @ClientBookingReference,
    @ApiBookingReference, @BookingPrice, @CurrencyCode, @ModifiedBy, @ModifiedDate, @Remarks, @PaxCount, @PaymentDate,
    @SupplierTelephoneNumber, @ArrivingFlightNo, @DepartingFlightNo, @Aotnumber, @Driverlanguage, @BookingStatus,
    @TransferCity, @NoOfAdult, @NoOfChild, @SupplierNotes, @ReqType, @IsOffline, @CustomerCode, @ApiId, @UserProvider,
    @UserProviderCode, @ArrTravelCompany, @DepTravelCompany
WHERE NOT IFNULL(@Flag, 0);
SELECT CASE WHEN @Flag THEN @TransfersBookingId ELSE last_insert_rowid() END
WHERE NOT IFNULL(@Flag, 0) OR EXISTS (SELECT 1 FROM TransfersBookingDetails WHERE TransfersBookingId = @TransfersBookingId);

-- procedure: InsertTransfersPassengerDetails
INSERT INTO TransfersPassengerDetails (Email, Title, FirstName, LastName, MobileNumber, ContactId, CountryCode,
    MobileCountryCode, Age, IsLeadPassenger, paxtype)
VALUES (@Email, @Title, @FirstName, @LastName, @MobileNumber, @ContactId, @CountryCode, @MobileCountryCode, @Age,
    @IsLeadPassenger, @paxtype);
SELECT last_insert_rowid();

-- procedure: Insert_ItemMoreInformationForTransfers
INSERT INTO ItemMoreInformationForTransfers (description, meetingpoint, transfercondition, ttype, Itemcode, Location)
VALUES (@description, @meetingpoint, @transfercondition, @ttype, @Itemcode, @Location);
