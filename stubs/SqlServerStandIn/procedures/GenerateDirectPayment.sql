-- SQL Server stand-in: the direct payment links of 009 GenerateDirectPayment. A deleted payment is kept,
-- marked IsDeleted; a paid one (IsPaid, set by the site) leaves the unpaid list.
CREATE TABLE IF NOT EXISTS DirectPayments (PaymentId INTEGER PRIMARY KEY, CustomerName, Email, PhoneNumber, Amount, Currency,
  ConvertionRate, ServiceType, TransactionID, Details, IsAmountVisible, Languages, EmployeeName, CreatedDate, ModifiedDate,
  PurchasePrice, VenderName, TicketNo, ExpiryTime, IsFilled, PaymentUrl, IsPaid DEFAULT 0, IsDeleted DEFAULT 0);

-- procedure: InsertDirectPaymentDetails
-- Id 0 adds the payment; the scalar is the payment's id.
INSERT INTO DirectPayments (CustomerName, Email, PhoneNumber, Amount, Currency, ConvertionRate, ServiceType, TransactionID, Details,
  IsAmountVisible, Languages, EmployeeName, CreatedDate, ModifiedDate, PurchasePrice, VenderName, TicketNo, ExpiryTime, IsFilled)
SELECT @CustomerName, @Email, @PhoneNumber, @Amount, @Currency, @ConvertionRate, @ServiceType, @TransactionID, @Details,
  @IsAmountVisible, @Languages, @EmployeeName, @CreatedDate, @ModifiedDate, @PurchasePrice, @VenderName, @TicketNo, @ExpiryTime, @IsFilled
WHERE IFNULL(@PaymentId, 0) = 0;
SELECT CASE WHEN IFNULL(@PaymentId, 0) = 0 THEN last_insert_rowid()
       ELSE IFNULL((SELECT PaymentId FROM DirectPayments WHERE PaymentId = @PaymentId), 0) END AS PaymentId;
UPDATE DirectPayments SET CustomerName = @CustomerName, Email = @Email, PhoneNumber = @PhoneNumber, Amount = @Amount,
  Currency = @Currency, ConvertionRate = @ConvertionRate, ServiceType = @ServiceType, TransactionID = @TransactionID,
  Details = @Details, Languages = @Languages, ModifiedDate = @ModifiedDate, PurchasePrice = @PurchasePrice,
  VenderName = @VenderName, TicketNo = @TicketNo, ExpiryTime = @ExpiryTime, IsFilled = @IsFilled
WHERE IFNULL(@PaymentId, 0) > 0 AND PaymentId = @PaymentId;

-- procedure: UpdateDirectPaymentUrl
UPDATE DirectPayments SET PaymentUrl = @PaymentUrl WHERE PaymentId = @PaymentId;
SELECT changes() AS Count;

-- procedure: UpdateDirectPayments
-- Deletes the payment (marks it IsDeleted).
UPDATE DirectPayments SET IsDeleted = 1 WHERE PaymentId = @PaymentID AND IFNULL(IsDeleted, 0) = 0;

-- procedure: SelectAllDirectPayments
-- Null filters are no filter.
SELECT PaymentId, CustomerName, Email, PhoneNumber, Amount, Currency, ServiceType, TransactionID, PaymentUrl, EmployeeName, CreatedDate,
       IFNULL(IsFilled, 0) AS IsFilled
FROM DirectPayments
WHERE IFNULL(IsDeleted, 0) = 0 AND IFNULL(IsPaid, 0) = IFNULL(@IsPaid, 0)
  AND (@CustomerName IS NULL OR CustomerName LIKE '%' || @CustomerName || '%')
  AND (@EmployeeName IS NULL OR EmployeeName LIKE '%' || @EmployeeName || '%')
  AND (@Email IS NULL OR Email LIKE '%' || @Email || '%')
  AND (@FromDate IS NULL OR CreatedDate >= @FromDate) AND (@ToDate IS NULL OR CreatedDate <= @ToDate)
ORDER BY PaymentId DESC;
