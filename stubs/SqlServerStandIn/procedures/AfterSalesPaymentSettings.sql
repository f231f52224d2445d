-- SQL Server stand-in: the procedures of 009 AfterSalesPaymentSettings. Settings live in
-- AfterSalesPaymentSettings, keyed by AfterSalePId. The list filters on the agency and API when set
-- (0 = any); EditAfterSalesPaymentSettings reads one setting (its generic answer would be a save); the
-- save updates the given id or adds a setting. Reads name the API, branch and agency.
CREATE TABLE IF NOT EXISTS AfterSalesPaymentSettings (AfterSalePId INTEGER PRIMARY KEY, IATABranchId, AgencyId, IsActive,
  APIId, SalesType, CompanyCharge, SupplierCharge, SIsPercentage, CIsPercentage);

-- procedure: GetAfterSalesPaymentSettings
SELECT s.*, a.APIName, b.BranchName, g.AgencyName FROM AfterSalesPaymentSettings s
LEFT JOIN APIMaster a ON a.APIId = s.APIId LEFT JOIN IATABranches b ON b.IATABranchId = s.IATABranchId
LEFT JOIN AgencyDetails g ON g.AgencyId = s.AgencyId
WHERE (IFNULL(@AgencyId, 0) = 0 OR s.AgencyId = @AgencyId) AND (IFNULL(@APIId, 0) = 0 OR s.APIId = @APIId)
ORDER BY s.AfterSalePId;

-- procedure: EditAfterSalesPaymentSettings
SELECT s.*, a.APIName, b.BranchName, g.AgencyName FROM AfterSalesPaymentSettings s
LEFT JOIN APIMaster a ON a.APIId = s.APIId LEFT JOIN IATABranches b ON b.IATABranchId = s.IATABranchId
LEFT JOIN AgencyDetails g ON g.AgencyId = s.AgencyId
WHERE s.AfterSalePId = @AfterSalePId;

-- procedure: SaveAfterSalesPaymentSettings
UPDATE AfterSalesPaymentSettings SET IATABranchId = @IATABranchId, AgencyId = @AgencyId, IsActive = @IsActive, APIId = @APIId,
  SalesType = @SalesType, CompanyCharge = @CompanyCharge, SupplierCharge = @SupplierCharge, SIsPercentage = @SIsPercentage,
  CIsPercentage = @CIsPercentage
WHERE AfterSalePId = @AfterSalePId AND @AfterSalePId > 0;
INSERT INTO AfterSalesPaymentSettings (IATABranchId, AgencyId, IsActive, APIId, SalesType, CompanyCharge, SupplierCharge,
  SIsPercentage, CIsPercentage)
SELECT @IATABranchId, @AgencyId, @IsActive, @APIId, @SalesType, @CompanyCharge, @SupplierCharge, @SIsPercentage, @CIsPercentage
WHERE @AfterSalePId <= 0;

-- procedure: DeleteAfterSalesPaymentSettings
DELETE FROM AfterSalesPaymentSettings WHERE AfterSalePId = @AfterSalePId;
