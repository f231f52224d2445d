-- SQL Server stand-in: the procedures of 009 TaxManagementCustomer. Customer and supplier tax rules live
-- in TaxCustomer, keyed by Id. Reads name the property (a transaction type) from TransactionType, the place
-- of supply and supplier location from TaxRegion and the applicable tax from TaxDefinition (see
-- TaxRegion.sql, TaxDefinition.sql), and give HapId as HapIds, as the mapping reads it. The save updates
-- the given id or adds a rule and returns the id; the delete returns the count of rows it removed.
CREATE TABLE IF NOT EXISTS TaxCustomer (Id INTEGER PRIMARY KEY, PropertyId, PlaceOfSupply, SupplierLocation, ApplyTax,
  ValidityFrom, ValidityTo, PriceFrom, PriceTo, ExcludeSupplierCommission, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate,
  Markup, PaymentGateWayCharge, ApplicableTax, TaxAppliedOn, TaxType, HapId);

-- procedure: GetAllTaxCustomer
SELECT c.*, c.HapId AS HapIds, tt.TransactionType AS PropertyName, p.RegionName AS PlaceOfSupplyName,
  s.RegionName AS SupplierLocationName, d.Title AS ApplicableTaxName
FROM TaxCustomer c LEFT JOIN TaxRegion p ON p.RegionId = c.PlaceOfSupply LEFT JOIN TaxRegion s ON s.RegionId = c.SupplierLocation
LEFT JOIN TaxDefinition d ON d.Id = c.ApplicableTax LEFT JOIN TransactionType tt ON tt.TransactionTypeId = c.PropertyId
WHERE c.TaxType = @TaxType ORDER BY c.Id;

-- procedure: GetTaxCustomer
SELECT c.*, c.HapId AS HapIds, tt.TransactionType AS PropertyName, p.RegionName AS PlaceOfSupplyName,
  s.RegionName AS SupplierLocationName, d.Title AS ApplicableTaxName
FROM TaxCustomer c LEFT JOIN TaxRegion p ON p.RegionId = c.PlaceOfSupply LEFT JOIN TaxRegion s ON s.RegionId = c.SupplierLocation
LEFT JOIN TaxDefinition d ON d.Id = c.ApplicableTax LEFT JOIN TransactionType tt ON tt.TransactionTypeId = c.PropertyId
WHERE c.Id = @ID;

-- procedure: SaveTaxCustomerData
UPDATE TaxCustomer SET PropertyId = @PropertyId, PlaceOfSupply = @PlaceOfSupply, SupplierLocation = @SupplierLocation,
  ApplyTax = @ApplyTax, ValidityFrom = @ValidityFrom, ValidityTo = @ValidityTo, PriceFrom = @PriceFrom, PriceTo = @PriceTo,
  ExcludeSupplierCommission = @ExcludeSupplierCommission, ModifiedBy = @CreatedBy, ModifiedDate = datetime('now'),
  Markup = @Markup, PaymentGateWayCharge = @PaymentGateWayCharge, ApplicableTax = @ApplicableTax,
  TaxAppliedOn = @TaxAppliedOn, TaxType = @TaxType, HapId = @HapId
WHERE Id = @Id AND @Id > 0;
INSERT INTO TaxCustomer (PropertyId, PlaceOfSupply, SupplierLocation, ApplyTax, ValidityFrom, ValidityTo, PriceFrom, PriceTo,
  ExcludeSupplierCommission, CreatedBy, CreatedDate, Markup, PaymentGateWayCharge, ApplicableTax, TaxAppliedOn, TaxType, HapId)
SELECT @PropertyId, @PlaceOfSupply, @SupplierLocation, @ApplyTax, @ValidityFrom, @ValidityTo, @PriceFrom, @PriceTo,
  @ExcludeSupplierCommission, @CreatedBy, datetime('now'), @Markup, @PaymentGateWayCharge, @ApplicableTax, @TaxAppliedOn,
  @TaxType, @HapId
WHERE @Id <= 0;
SELECT Id FROM TaxCustomer WHERE Id = CASE WHEN @Id > 0 THEN @Id ELSE last_insert_rowid() END;

-- procedure: DeleteTaxCustomer
DELETE FROM TaxCustomer WHERE Id = @Id;
SELECT changes();
