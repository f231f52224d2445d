-- SQL Server stand-in: an agency's deposit movements (009 CreditDeposit, and 009 WalletDeduction with Type
-- 'Deduction' and a negative amount): each is kept in AgencyDepositHistory and moves the agency's deposit
-- balance (AgencyAccounts, Agency.sql).
CREATE TABLE IF NOT EXISTS AgencyDepositHistory (Id INTEGER PRIMARY KEY, AgencyId, Type, Date, TransactionType, Amount, Details,
  SupplierPNR, TransactionId, OutStandingAmount, UserName, Remarks);

-- procedure: UpdateAgencyDeposit
INSERT INTO AgencyDepositHistory (AgencyId, Type, Date, TransactionType, Amount, Details, SupplierPNR, TransactionId, OutStandingAmount,
  UserName, Remarks)
SELECT @AgencyId, @Type, @Date, @TransactionType, @Amount, @Details, @SupplierPNR, @TransactionId, @OutStandingAmount, @UserName, @Remarks
WHERE EXISTS (SELECT 1 FROM AgencyDetails WHERE AgencyId = @AgencyId);
INSERT INTO AgencyAccounts (AgencyId)
SELECT @AgencyId WHERE EXISTS (SELECT 1 FROM AgencyDetails WHERE AgencyId = @AgencyId)
  AND NOT EXISTS (SELECT 1 FROM AgencyAccounts WHERE AgencyId = @AgencyId);
UPDATE AgencyAccounts SET AvailableDepositBalance = IFNULL(AvailableDepositBalance, 0) + @Amount
WHERE AgencyAccountsID = (SELECT MIN(AgencyAccountsID) FROM AgencyAccounts WHERE AgencyId = @AgencyId);
