-- SQL Server stand-in: the agencies' balances and their unpaid transactions for 009 PendingPayment (also
-- the balance that 009 WalletDeduction checks). Transactions come from bookings: seed rows. An allocation
-- is kept in PendingPaymentAllocations and brings the transaction's outstanding balance toward zero.
CREATE TABLE IF NOT EXISTS PendingPaymentTransactions (TransactionId INTEGER PRIMARY KEY, AgencyId, BookingRefNumber,
  OutstandingBalance DEFAULT 0, TripDate, EndPoint, TransactionDate, TransactionStatus, TotalAmount, Currency, DecimalPoints DEFAULT 3,
  BookedCurrency, BookedConvertionRate DEFAULT 1, ServiceType, SupplierPNR);
CREATE TABLE IF NOT EXISTS PendingPaymentAllocations (Id INTEGER PRIMARY KEY, AgencyId, TransactionId, AllocatedAmount, PayCurrency,
  ReferenceNumber, UserName, Remarks, Date);

-- procedure: SelectPendingPaymentDetails
-- An agency of null (or 0) is every agency.
SELECT a.AgencyId, a.AgencyName, a.Accountnumber AS AccountNumber, IFNULL(acc.AvailableCreditBalance, 0) AS AvailableCreditBalance,
       IFNULL(acc.AvailableDepositBalance, 0) AS AvailableDepositBalance,
       IFNULL(acc.AvailableOutstandingBalance, 0) AS AvailableOutstandingBalance,
       IFNULL(acc.IsActiveCreditLimit, 0) AS IsActiveCreditLimit, IFNULL(acc.IsActiveDebitLimit, 0) AS IsActiveDebitLimit
FROM AgencyDetails a
LEFT JOIN AgencyAccounts acc ON acc.AgencyAccountsID = (SELECT MIN(AgencyAccountsID) FROM AgencyAccounts WHERE AgencyId = a.AgencyId)
WHERE IFNULL(@AgencyId, 0) = 0 OR a.AgencyId = @AgencyId
ORDER BY a.AgencyId;

-- procedure: SelectPendingPaymentTransactionDetails
-- By agency: its transactions still outstanding; by transaction id: that transaction.
SELECT t.TransactionId, t.BookingRefNumber, t.OutstandingBalance, t.TripDate, t.EndPoint, t.TransactionDate, t.TransactionStatus,
       t.TotalAmount, t.Currency, t.DecimalPoints, t.BookedCurrency, t.BookedConvertionRate, t.ServiceType, t.SupplierPNR,
       IFNULL(acc.AvailableDepositBalance, 0) AS AvailableDepositBalance
FROM PendingPaymentTransactions t
LEFT JOIN AgencyAccounts acc ON acc.AgencyAccountsID = (SELECT MIN(AgencyAccountsID) FROM AgencyAccounts WHERE AgencyId = t.AgencyId)
WHERE (@AgencyId IS NOT NULL AND t.AgencyId = @AgencyId AND IFNULL(t.OutstandingBalance, 0) <> 0)
   OR (@TransactionId IS NOT NULL AND t.TransactionId = @TransactionId)
ORDER BY t.TransactionId;

-- procedure: UpdatePendingPayments
INSERT INTO PendingPaymentAllocations (AgencyId, TransactionId, AllocatedAmount, PayCurrency, ReferenceNumber, UserName, Remarks, Date)
SELECT @AgencyId, @TransactionId, @AllocatedAmount, @PayCurrency, @ReferenceNumber, @UserName, @Remarks, @Date
WHERE EXISTS (SELECT 1 FROM PendingPaymentTransactions WHERE TransactionId = @TransactionId AND AgencyId = @AgencyId);
UPDATE PendingPaymentTransactions
SET OutstandingBalance = CASE WHEN OutstandingBalance < 0 THEN MIN(0, OutstandingBalance + @AllocatedAmount)
                              ELSE MAX(0, OutstandingBalance - @AllocatedAmount) END
WHERE TransactionId = @TransactionId AND AgencyId = @AgencyId;
