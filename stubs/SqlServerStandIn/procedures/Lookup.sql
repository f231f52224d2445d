-- SQL Server stand-in: the lookup lists of 009 Lookup (companies, currencies, countries, sales groups, branch units
-- of a company). Nothing in the API writes companies, countries or sales groups: seed rows. The branches of a
-- company (SelectIATABranchesForCompany) are in IATABranch.sql; the APIs of a transaction type and the
-- transaction types are in ApiBalanceCheck.sql; the currencies are those that have a rate (Currency.sql).
CREATE TABLE IF NOT EXISTS Organisation (CompanyId INTEGER PRIMARY KEY, CompanyName, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS Country (Id INTEGER PRIMARY KEY, CountryCode, CountryName);
CREATE TABLE IF NOT EXISTS SalesGroup (SalesGroupId INTEGER PRIMARY KEY, SalesGroup, IsActive DEFAULT 1);

-- procedure: SelectOrganisationIsActive
SELECT CompanyId, CompanyName FROM Organisation WHERE IFNULL(IsActive, 1) IN (1, '1') ORDER BY CompanyName;

-- procedure: SelectAllCurrencyConvertionDetails
SELECT c.CurrencyCode, IFNULL(m.Currency, c.CurrencyCode) AS Currency
FROM CurrencyRateDetail c LEFT JOIN CurrencyMaster m ON m.CurrencyCode = c.CurrencyCode
WHERE IFNULL(c.IsActive, 1) IN (1, '1')
GROUP BY c.CurrencyCode ORDER BY c.CurrencyCode;

-- procedure: SelectAllCountries
SELECT CountryCode, CountryName FROM Country ORDER BY CountryName;

-- procedure: GetAllSalesGroup
SELECT SalesGroupId, SalesGroup FROM SalesGroup WHERE IFNULL(IsActive, 1) IN (1, '1') ORDER BY SalesGroup;

-- procedure: SelectBranchUnitsForCompany
SELECT BranchUnitId, BranchUnit FROM BranchUnits
WHERE CompanyId = @CompanyID AND IFNULL(IsActive, 1) IN (1, '1') ORDER BY BranchUnit;
