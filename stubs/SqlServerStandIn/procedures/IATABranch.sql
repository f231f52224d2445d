-- SQL Server stand-in: the branches of 009 IATABranch with their contacts, bank details, certificates and
-- credit accounts (AgencyAccounts, Agency.sql). Sign-in reads a user's branch (SelectIATABranchWithId).
CREATE TABLE IF NOT EXISTS IATABranches (IATABranchId INTEGER PRIMARY KEY, BranchName, CompanyId, BranchUnitId, IsActive DEFAULT 1,
  CityCode, PhonefieldText, CurrencyCode, DecimalPoints DEFAULT 0, Email, NotficationEmail, AddressLine1, AddressLine2, AddressLine3,
  CountryCode, CountryCodes, CustomerTypes, Partner_id DEFAULT 0, CreatedDate);
CREATE TABLE IF NOT EXISTS BranchContacts (BranchContactId INTEGER PRIMARY KEY, BranchId, BranchContactName, BranchContactPhone,
  BranchContactMobile, BranchContactEmail, BranchFlag);
CREATE TABLE IF NOT EXISTS BranchBankDetails (BankInfoId INTEGER PRIMARY KEY, BranchId, BankName, AccountNumber, IFC_Swift_Code, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS BranchCertificates (BranchCertificateId INTEGER PRIMARY KEY, IATABranchId, BranchCertificateName,
  CertificateURL, ExpiryDate, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS AccountWalletHistory (Id INTEGER PRIMARY KEY, AgencyAccountsID, AccountWalletType, ModifiedDate, Remarks,
  MaxCreditLimit, AvailableCreditBalance, Deposit, AvailableDepositBalance, CreditStartDate, CreditEndDate, NotificationLimit,
  IsActiveCreditLimit, IsActiveDebit, UserName, IpAddress, Currency);

-- procedure: SelectIATABranchWithId
SELECT b.IATABranchId, b.CompanyId, c.CompanyName, b.BranchUnitId, u.BranchUnit, IFNULL(u.BranchUnitType, 0) AS BranchUnitType,
       b.BranchName, b.AddressLine1, b.AddressLine2, b.AddressLine3, b.CityCode, b.CurrencyCode, IFNULL(b.DecimalPoints, 0) AS DecimalPoints,
       b.PhonefieldText, b.Email, b.NotficationEmail, b.CountryCode, b.CountryCodes, b.CustomerTypes, IFNULL(b.Partner_id, 0) AS Partner_id,
       IFNULL(b.IsActive, 1) AS IsActive
FROM IATABranches b LEFT JOIN Organisation c ON c.CompanyId = b.CompanyId LEFT JOIN BranchUnits u ON u.BranchUnitId = b.BranchUnitId
WHERE b.IATABranchId = @IATABranchId;

-- procedure: SelectIATABranchesForCompany
-- Read as BranchDTO (009 Lookup, Agency) and as IATABranchDTO (009 IATABranch).
SELECT b.IATABranchId, b.BranchName, b.CompanyId, c.CompanyName, b.BranchUnitId, u.BranchUnit, IFNULL(u.BranchUnitType, 0) AS BranchUnitType,
       b.AddressLine1, b.AddressLine2, b.AddressLine3, b.CityCode, b.CurrencyCode, IFNULL(b.DecimalPoints, 0) AS DecimalPoints,
       b.PhonefieldText, b.Email, b.NotficationEmail, b.CountryCode, b.CountryCodes, b.CustomerTypes, IFNULL(b.Partner_id, 0) AS Partner_id,
       IFNULL(b.IsActive, 1) AS IsActive
FROM IATABranches b LEFT JOIN Organisation c ON c.CompanyId = b.CompanyId LEFT JOIN BranchUnits u ON u.BranchUnitId = b.BranchUnitId
WHERE b.CompanyId = @CompanyID
ORDER BY b.BranchName;

-- procedure: UpdateIATABranches
-- Flag 0 adds, 1 edits; the scalar is the branch id, or 0 when the company already has a branch of that name.
INSERT INTO IATABranches (BranchName, CompanyId, BranchUnitId, IsActive, CityCode, PhonefieldText, CurrencyCode, DecimalPoints, Email,
  NotficationEmail, AddressLine1, AddressLine2, AddressLine3, CountryCode, CountryCodes, CustomerTypes, Partner_id, CreatedDate)
SELECT @BranchName, @CompanyId, @BranchUnitId, @IsActive, @CityCode, @PhonefieldText, @CurrencyCode, @DecimalPoints, @Email,
  @OptionalEmail, @AddressLines1, @AddressLines2, @AddressLines3, @CountryCode, @CountryCodes, @CustomerTypes, @Partner_id, @paramGetDate
WHERE @Flag = 0 AND NOT EXISTS (SELECT 1 FROM IATABranches WHERE CompanyId = @CompanyId AND BranchName = @BranchName);
SELECT CASE WHEN @Flag = 0 THEN CASE WHEN changes() > 0 THEN last_insert_rowid() ELSE 0 END
       ELSE IFNULL((SELECT IATABranchId FROM IATABranches WHERE IATABranchId = @IATABranchId
              AND NOT EXISTS (SELECT 1 FROM IATABranches WHERE CompanyId = @CompanyId AND BranchName = @BranchName
                              AND IATABranchId <> @IATABranchId)), 0) END AS IATABranchId;
UPDATE IATABranches SET BranchName = @BranchName, CompanyId = @CompanyId, BranchUnitId = @BranchUnitId, IsActive = @IsActive,
  CityCode = @CityCode, PhonefieldText = @PhonefieldText, CurrencyCode = @CurrencyCode, DecimalPoints = @DecimalPoints, Email = @Email,
  NotficationEmail = @OptionalEmail, AddressLine1 = @AddressLines1, AddressLine2 = @AddressLines2, AddressLine3 = @AddressLines3,
  CountryCode = @CountryCode, CountryCodes = @CountryCodes, CustomerTypes = @CustomerTypes, Partner_id = @Partner_id
WHERE @Flag = 1 AND IATABranchId = @IATABranchId
  AND NOT EXISTS (SELECT 1 FROM IATABranches WHERE CompanyId = @CompanyId AND BranchName = @BranchName AND IATABranchId <> @IATABranchId);

-- procedure: BranchDisableActivateById
-- Flips the branch's status; the scalar is the number of branches changed.
UPDATE IATABranches SET IsActive = CASE WHEN IFNULL(IsActive, 1) IN (1, '1') THEN 0 ELSE 1 END WHERE IATABranchId = @BranchId;
SELECT changes() AS Count;

-- procedure: UpdateBranchContactDetails
UPDATE BranchContacts SET BranchContactName = @BranchContactName, BranchContactPhone = @BranchContactPhone,
  BranchContactMobile = @BranchContactMobile, BranchContactEmail = @BranchContactEmail, BranchFlag = @Flag
WHERE IFNULL(@BranchContactId, 0) > 0 AND BranchContactId = @BranchContactId AND BranchId = @BranchId;
INSERT INTO BranchContacts (BranchId, BranchContactName, BranchContactPhone, BranchContactMobile, BranchContactEmail, BranchFlag)
SELECT @BranchId, @BranchContactName, @BranchContactPhone, @BranchContactMobile, @BranchContactEmail, @Flag
WHERE IFNULL(@BranchContactId, 0) = 0;

-- procedure: UpdateBranchBankDetails
UPDATE BranchBankDetails SET BankName = @BankName, AccountNumber = @AccountNumber, IFC_Swift_Code = @IFC_Swift, IsActive = @IsActive
WHERE IFNULL(@BankInfoId, 0) > 0 AND BankInfoId = @BankInfoId AND BranchId = @BranchId;
INSERT INTO BranchBankDetails (BranchId, BankName, AccountNumber, IFC_Swift_Code, IsActive)
SELECT @BranchId, @BankName, @AccountNumber, @IFC_Swift, @IsActive WHERE IFNULL(@BankInfoId, 0) = 0;

-- procedure: InsertBranchCertificates
UPDATE BranchCertificates SET BranchCertificateName = @CertificateDocumentName, CertificateURL = @CertificateDocumentURL, ExpiryDate = @ExpiryDate
WHERE IFNULL(@BranchCertificateId, 0) > 0 AND BranchCertificateId = @BranchCertificateId AND IATABranchId = @IATABranchId;
INSERT INTO BranchCertificates (IATABranchId, BranchCertificateName, CertificateURL, ExpiryDate, IsActive)
SELECT @IATABranchId, @CertificateDocumentName, @CertificateDocumentURL, @ExpiryDate, 1 WHERE IFNULL(@BranchCertificateId, 0) = 0;
SELECT CASE WHEN IFNULL(@BranchCertificateId, 0) = 0 THEN last_insert_rowid() ELSE @BranchCertificateId END AS BranchCertificateId;

-- procedure: SelectBranchContactDetailsByBranchId
SELECT BranchContactId, BranchContactName, BranchContactPhone, BranchContactMobile, BranchContactEmail, IFNULL(BranchFlag, 0) AS BranchFlag
FROM BranchContacts WHERE BranchId = @BranchId ORDER BY BranchContactId;

-- procedure: SelectBranchBankDetailsByBranchId
SELECT BankInfoId, BankName, AccountNumber, IFC_Swift_Code, IFNULL(IsActive, 1) AS IsActive
FROM BranchBankDetails WHERE BranchId = @BranchId ORDER BY BankInfoId;

-- procedure: GetBranchCertificateDetails
SELECT BranchCertificateId, BranchCertificateName, CertificateURL, ExpiryDate, IFNULL(IsActive, 1) AS IsActive
FROM BranchCertificates WHERE IATABranchId = @BranchId ORDER BY BranchCertificateId;

-- procedure: InsertAgencyAccounts
-- A branch's credit or deposit account (AccountId = the branch id); the scalar is the new account id.
INSERT INTO AgencyAccounts (AccountId, MaxCreditLimit, AvailableCreditBalance, Deposit, AvailableDepositBalance, CreditStartDate,
  CreditEndDate, NotificationLimit, IsActiveCreditLimit, IsActiveDebitLimit, WalletAccountType, Currency, ReserveAmountType, ReserveAmount,
  ReservePercentageValue, CreditPeriodDays, BranchUnitAllocatedAmnt)
VALUES (@AccountId, @MaxCreditLimit, @AvailableCreditBalance, @Deposit, @AvailableDepositBalance, @CreditStartDate, @CreditEndDate,
  @NotificationLimit, @IsActiveCreditLimit, @IsActiveDebit, @WalletAccountType, @Currency, @ReserveAmountType, @ReserveAmount,
  @ReservePercentageValue, @CreditPeriodDays, @BranchUnitAllocatedAmnt);
SELECT last_insert_rowid() AS AgencyAccountId;

-- procedure: InsertAccountWalletHistory
INSERT INTO AccountWalletHistory (AgencyAccountsID, AccountWalletType, ModifiedDate, Remarks, MaxCreditLimit, AvailableCreditBalance,
  Deposit, AvailableDepositBalance, CreditStartDate, CreditEndDate, NotificationLimit, IsActiveCreditLimit, IsActiveDebit, UserName,
  IpAddress, Currency)
VALUES (@AgencyAccountsID, @AccountWalletType, @ModifiedDate, @Remarks, @MaxCreditLimit, @AvailableCreditBalance, @Deposit,
  @AvailableDepositBalance, @CreditStartDate, @CreditEndDate, @NotificationLimit, @IsActiveCreditLimit, @IsActiveDebit, @UserName,
  @IpAddress, @Currency);
