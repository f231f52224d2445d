-- SQL Server stand-in: the agencies of 009 Agency (AgencyDetails, written by its inline SQL) with their
-- account limits and balances (AgencyAccounts, also moved by top-ups, deposits and deductions), and the
-- HAP picker's tables as views over the API credential sets of ApiManagement.sql and ApiBalanceCheck.sql.
CREATE TABLE IF NOT EXISTS AgencyDetails (AgencyId INTEGER PRIMARY KEY, AgencyName, AgencyNameNew, ParentId DEFAULT 0,
  IATABranchId, CustomerType, IsActive DEFAULT 1, AccessURL, [Address], AddressLine2, AddressLine3, City, State, ZIPCode, Country,
  DefaultCurrency, Email, PhoneNo, Mobile, Accountnumber, AccountCode, ContactPerson, ContactPhone, ContactMobile, ContactEmail,
  GeneralNotificationTo, GeneralNotificationBcc, BookingNotification, GatewayNotification, PaymentNotification, TicketNotification,
  IsShowAgencyContact, VoucherNumber, VoucherEmail, HapId, lstAllHotelHap, PaymentGatewayId, AgencyLogo, InvoiceLogo,
  BranchUnitId DEFAULT 0, SalesGroupId DEFAULT 0, ModificationDate);
CREATE TABLE IF NOT EXISTS AgencyAccounts (AgencyAccountsID INTEGER PRIMARY KEY, AgencyId, AccountId, MaxCreditLimit,
  AvailableCreditBalance DEFAULT 0, Deposit DEFAULT 0, AvailableDepositBalance DEFAULT 0, AvailableOutstandingBalance DEFAULT 0,
  CreditStartDate, CreditEndDate, IsActiveCreditLimit DEFAULT 0, IsActiveDebitLimit DEFAULT 0, NotificationLimit, WalletAccountType,
  Currency, ReserveAmountType, ReserveAmount, ReservePercentageValue, CreditPeriodDays, BranchUnitAllocatedAmnt);
CREATE VIEW IF NOT EXISTS APIDetails AS SELECT APIId, APIName, TransactionTypeId FROM APIMaster;
CREATE VIEW IF NOT EXISTS Hap AS
  SELECT HapId AS HapID, APIId AS APIID, Value AS CredentialName, IFNULL(Active, 1) AS IsActive FROM APICredentials WHERE Key = 'Credential Name';
CREATE VIEW IF NOT EXISTS HAPOwnerDetails AS SELECT HapId, IATABranchId FROM APIBranchHap;

-- procedure: SelectAllAgencyDetails
-- Every agency (009 Agency filters and caps the list itself; 009 Lookup reads id, name and branch).
SELECT a.AgencyId, a.AgencyName, a.AgencyNameNew, b.CompanyId, c.CompanyName, a.IATABranchId, b.BranchName, a.CustomerType,
       a.DefaultCurrency AS Currencycode, a.Email, IFNULL(a.IsActive, 1) AS IsActive
FROM AgencyDetails a LEFT JOIN IATABranches b ON b.IATABranchId = a.IATABranchId LEFT JOIN Organisation c ON c.CompanyId = b.CompanyId
ORDER BY a.AgencyId;

-- procedure: SelectAgencyFullDetailsByAgencyId
SELECT a.AgencyId, a.ParentId, b.CompanyId, c.CompanyName, a.IATABranchId, b.BranchName, a.BranchUnitId, u.BranchUnit,
       a.SalesGroupId, s.SalesGroup, a.AgencyName, a.AgencyNameNew, a.CustomerType, a.AccessURL, a.[Address] AS AddressLine1,
       a.AddressLine2, a.AddressLine3, a.ZIPCode AS ZipCode, a.State, a.City, a.Country AS CountryCode, co.CountryName,
       a.DefaultCurrency AS Currency, b.CurrencyCode AS IATACurrencyCode, a.Email, a.PhoneNo AS Phone, a.Mobile, a.Accountnumber,
       a.ContactPerson, a.ContactPhone, a.ContactMobile, a.ContactEmail, IFNULL(a.IsActive, 1) AS IsActive,
       acc.IsActiveCreditLimit, acc.MaxCreditLimit, acc.AvailableCreditBalance, acc.Deposit, acc.AvailableDepositBalance,
       acc.CreditStartDate, acc.CreditEndDate, acc.NotificationLimit, a.GeneralNotificationTo, a.GeneralNotificationBcc,
       a.BookingNotification, a.GatewayNotification, a.PaymentNotification, a.TicketNotification, a.IsShowAgencyContact,
       a.VoucherNumber, a.VoucherEmail, a.AgencyLogo, a.InvoiceLogo, a.HapId, a.lstAllHotelHap, a.PaymentGatewayId
FROM AgencyDetails a
LEFT JOIN IATABranches b ON b.IATABranchId = a.IATABranchId
LEFT JOIN Organisation c ON c.CompanyId = b.CompanyId
LEFT JOIN BranchUnits u ON u.BranchUnitId = a.BranchUnitId
LEFT JOIN SalesGroup s ON s.SalesGroupId = a.SalesGroupId
LEFT JOIN Country co ON co.CountryCode = a.Country
LEFT JOIN AgencyAccounts acc ON acc.AgencyAccountsID = (SELECT MIN(AgencyAccountsID) FROM AgencyAccounts WHERE AgencyId = a.AgencyId)
WHERE a.AgencyId = @AgencyId;
