-- SQL Server stand-in: the procedures of 009 TaxConfiguration. Tax rules live in TaxConfigDetails, keyed by
-- TaxId. The list filters on the ids that are set (0 = any) and on the country; reads give the country as
-- Country. The save inserts (@EditFlag 0) or updates (@EditFlag 1, also the active toggle) and returns
-- the id.
CREATE TABLE IF NOT EXISTS TaxConfigDetails (TaxId INTEGER PRIMARY KEY, TaxRate, Date, IsPercentage, IsActive, IATABranchId,
  TransactionTypeId, SubTransaction, AgencyId, CountryName, Disable, CreatedBy, UpdatedDate, UpdatedBy, IsGST, IsVAT, StateId,
  IGST, IsIGSTType, CGST, IsCGSTType, SGST, IsSGSTType, ExtraTaxDesc, ExtraTax, IsExtraTaxType, BookingType);

-- procedure: SelectAllTaxConfigDetails
SELECT t.*, CountryName AS Country FROM TaxConfigDetails t
WHERE (@IATABranchId = 0 OR IATABranchId = @IATABranchId) AND (@AgencyId = 0 OR AgencyId = @AgencyId)
  AND (@TransactionTypeId = 0 OR TransactionTypeId = @TransactionTypeId) AND (@SubTransaction = 0 OR SubTransaction = @SubTransaction)
  AND (@CountryName IS NULL OR CountryName = @CountryName)
ORDER BY TaxId;

-- procedure: SelectTaxConfigById
SELECT t.*, CountryName AS Country FROM TaxConfigDetails t WHERE TaxId = @TaxId;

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
