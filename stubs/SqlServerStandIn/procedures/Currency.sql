-- SQL Server stand-in: the procedures of 009 Currency (exchange rates), whose generic answer would be
-- wrong: reads filter on the display and active flags and take the currency's name from the currency
-- master and the branch's name from IATABranches, a save is keyed by currency code and branch, and the
-- display toggle flips IsDisplay.
-- CurrencyMaster holds the names of the currency codes; nothing in the API writes it.
CREATE TABLE IF NOT EXISTS CurrencyRateDetail (Currency_MainId INTEGER PRIMARY KEY, CurrencyCode, IATABranchCurrency,
  CurrencyRatio, IsOnlineRate, DecimalPoints, UserName, DeviationLimit, CurrentDate, IATABranchId, SupplierConversionRatio,
  isSupplierCurrencyRatio, Commission, IsPerCommission, IsActive DEFAULT 1, IsDisplay DEFAULT 1);
CREATE TABLE IF NOT EXISTS CurrencyMaster (CurrencyCode PRIMARY KEY, Currency, Currency_ar, CountryCode);

-- procedure: SelectCurrencyRatesInfo
-- @Isdisplay 1 = displayed rates, 0 = hidden ones, 2 = all.
SELECT c.*, m.Currency, m.Currency_ar, m.CountryCode, b.BranchName AS IATABranchName
FROM CurrencyRateDetail c LEFT JOIN CurrencyMaster m ON m.CurrencyCode = c.CurrencyCode
  LEFT JOIN IATABranches b ON b.IATABranchId = c.IATABranchId
WHERE @Isdisplay = 2 OR c.IsDisplay = @Isdisplay ORDER BY c.Currency_MainId;

-- procedure: SelectCurrencyRates
SELECT c.*, m.Currency, m.Currency_ar, m.CountryCode, b.BranchName AS IATABranchName
FROM CurrencyRateDetail c LEFT JOIN CurrencyMaster m ON m.CurrencyCode = c.CurrencyCode
  LEFT JOIN IATABranches b ON b.IATABranchId = c.IATABranchId
WHERE @IsActive IS NULL OR c.IsActive = @IsActive ORDER BY c.Currency_MainId;

-- procedure: SelectCurrencyDetailById
SELECT c.*, m.Currency, m.Currency_ar, m.CountryCode, b.BranchName AS IATABranchName
FROM CurrencyRateDetail c LEFT JOIN CurrencyMaster m ON m.CurrencyCode = c.CurrencyCode
  LEFT JOIN IATABranches b ON b.IATABranchId = c.IATABranchId
WHERE c.Currency_MainId = @id;

-- procedure: SaveCurrencyDetailNew
-- One rate per currency code and branch: an existing one is updated, else a new one is added.
UPDATE CurrencyRateDetail SET IATABranchCurrency = @IATABranchCurrency, CurrencyRatio = @CurrencyRatio,
  IsOnlineRate = @IsOnlineRate, DecimalPoints = @DecimalPoints, UserName = @UpdatedUser, DeviationLimit = @DeviationLimit,
  CurrentDate = @paramGetDate, SupplierConversionRatio = @SupplierConversionRatio,
  isSupplierCurrencyRatio = @isSupplierCurrencyRatio, Commission = @Commision, IsPerCommission = @IsPerCommission
WHERE CurrencyCode = @CurrencyCode AND IATABranchId = @IATABranchId;
INSERT INTO CurrencyRateDetail (CurrencyCode, IATABranchCurrency, CurrencyRatio, IsOnlineRate, DecimalPoints, UserName,
  DeviationLimit, CurrentDate, IATABranchId, SupplierConversionRatio, isSupplierCurrencyRatio, Commission, IsPerCommission)
SELECT @CurrencyCode, @IATABranchCurrency, @CurrencyRatio, @IsOnlineRate, @DecimalPoints, @UpdatedUser, @DeviationLimit,
  @paramGetDate, @IATABranchId, @SupplierConversionRatio, @isSupplierCurrencyRatio, @Commision, @IsPerCommission
WHERE NOT EXISTS (SELECT 1 FROM CurrencyRateDetail WHERE CurrencyCode = @CurrencyCode AND IATABranchId = @IATABranchId);

-- procedure: ChangeCurrencyDisplayStatusNew
UPDATE CurrencyRateDetail SET IsDisplay = CASE WHEN IsDisplay = 1 THEN 0 ELSE 1 END WHERE Currency_MainId = @Currency_MainId;
