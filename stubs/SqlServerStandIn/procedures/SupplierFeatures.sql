-- SQL Server stand-in: the procedures of 009 SupplierFeatures. A save carries no id: the row of its
-- transaction type and API is updated, else inserted; the read names the type and API.
CREATE TABLE IF NOT EXISTS SupplierFeatureConfiguration (SupplierFeatureID INTEGER PRIMARY KEY, TransactionTypeId, APIId,
  SearchTicket, SupplierSync, SupplierVoid, SupplierCancel, Brandedfare, Farerule, PaidBaggage, PaidMeal, PaidSeat);

-- procedure: SaveSupplierFeatureConfiguration
UPDATE SupplierFeatureConfiguration SET SearchTicket = @SearchTicket, SupplierSync = @SupplierSync,
  SupplierVoid = @SupplierVoid, SupplierCancel = @SupplierCancel, Brandedfare = @Brandedfare, Farerule = @Farerule,
  PaidBaggage = @PaidBaggage, PaidMeal = @PaidMeal, PaidSeat = @PaidSeat
WHERE TransactionTypeId = @TransactionTypeId AND APIId = @APIId;
INSERT INTO SupplierFeatureConfiguration (TransactionTypeId, APIId, SearchTicket, SupplierSync, SupplierVoid, SupplierCancel,
  Brandedfare, Farerule, PaidBaggage, PaidMeal, PaidSeat)
SELECT @TransactionTypeId, @APIId, @SearchTicket, @SupplierSync, @SupplierVoid, @SupplierCancel, @Brandedfare, @Farerule,
  @PaidBaggage, @PaidMeal, @PaidSeat
WHERE NOT EXISTS (SELECT 1 FROM SupplierFeatureConfiguration WHERE TransactionTypeId = @TransactionTypeId AND APIId = @APIId);

-- procedure: GetSupplierFeatures
-- @SupplierFeatureID 0 = all rows.
SELECT f.*, t.TransactionType, a.APIName FROM SupplierFeatureConfiguration f
LEFT JOIN TransactionType t ON t.TransactionTypeId = f.TransactionTypeId
LEFT JOIN APIMaster a ON a.APIId = f.APIId
WHERE IFNULL(@SupplierFeatureID, 0) = 0 OR f.SupplierFeatureID = @SupplierFeatureID
ORDER BY f.SupplierFeatureID;
