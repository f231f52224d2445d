-- SQL Server stand-in: the procedures of 009 TaxConfiguration. Tax rules live in TaxConfigDetails, keyed by
-- TaxId. The list filters on the ids that are set (0 = any) and on the country; reads give the country as
-- Country and name the branch, agency and transaction type. The save inserts (@EditFlag 0) or updates
-- (@EditFlag 1, also the active toggle) and returns the id.
CREATE TABLE IF NOT EXISTS TaxConfigDetails (TaxId INTEGER PRIMARY KEY, TaxRate, Date, IsPercentage, IsActive, IATABranchId,
  TransactionTypeId, SubTransaction, AgencyId, CountryName, Disable, CreatedBy, UpdatedDate, UpdatedBy, IsGST, IsVAT, StateId,
  IGST, IsIGSTType, CGST, IsCGSTType, SGST, IsSGSTType, ExtraTaxDesc, ExtraTax, IsExtraTaxType, BookingType);

-- procedure: SelectAllTaxConfigDetails
SELECT t.*, t.CountryName AS Country, b.BranchName AS IATABranchName, ag.AgencyName, tt.TransactionType
FROM TaxConfigDetails t LEFT JOIN IATABranches b ON b.IATABranchId = t.IATABranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = t.AgencyId LEFT JOIN TransactionType tt ON tt.TransactionTypeId = t.TransactionTypeId
WHERE (@IATABranchId = 0 OR t.IATABranchId = @IATABranchId) AND (@AgencyId = 0 OR t.AgencyId = @AgencyId)
  AND (@TransactionTypeId = 0 OR t.TransactionTypeId = @TransactionTypeId)
  AND (@SubTransaction = 0 OR t.SubTransaction = @SubTransaction) AND (@CountryName IS NULL OR t.CountryName = @CountryName)
ORDER BY t.TaxId;

-- procedure: SelectTaxConfigById
SELECT t.*, t.CountryName AS Country, b.BranchName AS IATABranchName, ag.AgencyName, tt.TransactionType
FROM TaxConfigDetails t LEFT JOIN IATABranches b ON b.IATABranchId = t.IATABranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = t.AgencyId LEFT JOIN TransactionType tt ON tt.TransactionTypeId = t.TransactionTypeId
WHERE t.TaxId = @TaxId;

-- procedure: UpdateTaxConfigDetails
UPDATE TaxConfigDetails SET TaxRate = @TaxRate, Date = @Date, IsPercentage = @IsPercentage, IsActive = @IsActive,
  IATABranchId = @IATABranchId, TransactionTypeId = @TransactionTypeId, SubTransaction = @SubTransaction, AgencyId = @AgencyId,
  CountryName = @CountryName, Disable = @Disable, UpdatedDate = @UpdatedDate, UpdatedBy = @UpdatedBy, IsGST = @IsGST,
  IsVAT = @IsVAT, StateId = @StateId, IGST = @IGST, IsIGSTType = @IsIGSTType, CGST = @CGST, IsCGSTType = @IsCGSTType,
  SGST = @SGST, IsSGSTType = @IsSGSTType, ExtraTaxDesc = @ExtraTaxDesc, ExtraTax = @ExtraTax,
  IsExtraTaxType = @IsExtraTaxType, BookingType = @BookingType
WHERE TaxId = @TaxId AND @EditFlag = 1;
INSERT INTO TaxConfigDetails (TaxRate, Date, IsPercentage, IsActive, IATABranchId, TransactionTypeId, SubTransaction, AgencyId,
  CountryName, Disable, CreatedBy, UpdatedDate, UpdatedBy, IsGST, IsVAT, StateId, IGST, IsIGSTType, CGST, IsCGSTType, SGST,
  IsSGSTType, ExtraTaxDesc, ExtraTax, IsExtraTaxType, BookingType)
SELECT @TaxRate, @Date, @IsPercentage, @IsActive, @IATABranchId, @TransactionTypeId, @SubTransaction, @AgencyId, @CountryName,
  @Disable, @CreatedBy, @UpdatedDate, @UpdatedBy, @IsGST, @IsVAT, @StateId, @IGST, @IsIGSTType, @CGST, @IsCGSTType, @SGST,
  @IsSGSTType, @ExtraTaxDesc, @ExtraTax, @IsExtraTaxType, @BookingType
WHERE @EditFlag = 0;
SELECT TaxId FROM TaxConfigDetails WHERE TaxId = CASE WHEN @EditFlag = 1 THEN @TaxId ELSE last_insert_rowid() END;

-- procedure: DeleteTaxConfigDetails
DELETE FROM TaxConfigDetails WHERE TaxId = @TaxId;
