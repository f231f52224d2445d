-- SQL Server stand-in: the agency top-ups (bank payments) of 009 AgencyTopup. Status 1 is pending, 2
-- authorized, 3 rejected; authorizing a top-up credits its amount to the agency's deposit balance
-- (AgencyAccounts, Agency.sql).
CREATE TABLE IF NOT EXISTS BankPayments (BankPaymentID INTEGER PRIMARY KEY, AgencyId, BankInfoId, ReceiptURL, Amount, Currency,
  Status, Remark, AmountInBaseCurrency, ApprovedBy, PaymentMode, IATABranchId, BranchUnitId, DepositId, CreatedDate, ModifiedDate);

-- procedure: UpdateAgencyTopupBankPayments
-- Id 0 adds the top-up; else the top-up takes the given status and the fields that are set.
INSERT INTO AgencyAccounts (AgencyId)
SELECT p.AgencyId FROM BankPayments p
WHERE @BankPaymentId > 0 AND @Status = 2 AND p.BankPaymentID = @BankPaymentId AND IFNULL(p.Status, 1) <> 2
  AND NOT EXISTS (SELECT 1 FROM AgencyAccounts WHERE AgencyId = p.AgencyId);
UPDATE AgencyAccounts
SET AvailableDepositBalance = IFNULL(AvailableDepositBalance, 0) + (SELECT Amount FROM BankPayments WHERE BankPaymentID = @BankPaymentId)
WHERE AgencyAccountsID = (SELECT MIN(a.AgencyAccountsID) FROM AgencyAccounts a JOIN BankPayments p ON p.AgencyId = a.AgencyId
                          WHERE @BankPaymentId > 0 AND @Status = 2 AND p.BankPaymentID = @BankPaymentId AND IFNULL(p.Status, 1) <> 2);
UPDATE BankPayments SET Status = CASE WHEN @Status > 0 THEN @Status ELSE Status END,
  AgencyId = CASE WHEN @AgencyId > 0 THEN @AgencyId ELSE AgencyId END,
  BankInfoId = CASE WHEN @BankInfoId > 0 THEN @BankInfoId ELSE BankInfoId END,
  Amount = CASE WHEN @Amount > 0 THEN @Amount ELSE Amount END,
  AmountInBaseCurrency = CASE WHEN @AmountInBaseCurrency > 0 THEN @AmountInBaseCurrency ELSE AmountInBaseCurrency END,
  Currency = IFNULL(NULLIF(@Currency, ''), Currency), ReceiptURL = IFNULL(NULLIF(@ReceiptURL, ''), ReceiptURL),
  Remark = IFNULL(NULLIF(@Remark, ''), Remark), ApprovedBy = @ApprovedBy,
  ModifiedDate = strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')
WHERE @BankPaymentId > 0 AND BankPaymentID = @BankPaymentId;
INSERT INTO BankPayments (AgencyId, BankInfoId, ReceiptURL, Amount, Currency, Status, Remark, AmountInBaseCurrency, ApprovedBy,
  PaymentMode, IATABranchId, BranchUnitId, DepositId, CreatedDate)
SELECT @AgencyId, @BankInfoId, @ReceiptURL, @Amount, @Currency, @Status, @Remark, @AmountInBaseCurrency, @ApprovedBy, @PaymentMode,
  @IATABranchId, @BranchUnitId, @DepositId, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')
WHERE IFNULL(@BankPaymentId, 0) = 0;

-- procedure: GetBankTransferDetailsByAgencies
-- @AgencyInfo is a list of agency ids ('0' is every agency); a status of 0 is every status; the dates bound CreatedDate.
SELECT p.BankPaymentID, p.AgencyId, a.AgencyName, a.AccountCode, a.Accountnumber AS AccountNumber, bb.BankName, p.Amount, p.Currency,
       p.Status, p.ReceiptURL, p.Remark, p.CreatedDate, p.IATABranchId, p.BranchUnitId
FROM BankPayments p LEFT JOIN AgencyDetails a ON a.AgencyId = p.AgencyId LEFT JOIN BranchBankDetails bb ON bb.BankInfoId = p.BankInfoId
WHERE (IFNULL(@AgencyInfo, '0') = '0' OR ',' || REPLACE(@AgencyInfo, ' ', '') || ',' LIKE '%,' || p.AgencyId || ',%')
  AND (IFNULL(@Status, 0) = 0 OR p.Status = @Status)
  AND (@FromDate IS NULL OR p.CreatedDate >= @FromDate) AND (@ToDate IS NULL OR p.CreatedDate <= @ToDate)
ORDER BY p.BankPaymentID DESC;

-- procedure: GetBankTransferDetailsById
SELECT p.BankPaymentID, p.AgencyId, a.AgencyName, a.AccountCode, a.Accountnumber AS AccountNumber, bb.BankName, p.Amount, p.Currency,
       p.Status, p.ReceiptURL, p.Remark, p.CreatedDate, p.IATABranchId, p.BranchUnitId
FROM BankPayments p LEFT JOIN AgencyDetails a ON a.AgencyId = p.AgencyId LEFT JOIN BranchBankDetails bb ON bb.BankInfoId = p.BankInfoId
WHERE p.BankPaymentID = @PaymentId;
