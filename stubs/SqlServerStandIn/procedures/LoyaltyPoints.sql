-- SQL Server stand-in: the procedures of 009 LoyaltyPoints. Loyalty rules live in Loyalties. A save adds a
-- new current rule (isNewRecord 1) and makes the current rule of the same branch, agency, property and
-- loyalty type a previous one (isNewRecord 0); it returns the new id. The list shows current and/or
-- previous rules as asked, filtered on the ids that are set (0 = any), with the branch, agency and
-- property names. Disable makes a rule inactive and no longer current; delete removes it.
CREATE TABLE IF NOT EXISTS Loyalties (loyaltyId INTEGER PRIMARY KEY, IATABranchId, AgencyId, TransactionTypeId, IsActive,
  LoyaltyPrice, LoyaltyPoint, LoyaltyValue, LoyaltyDate, ExpiryDate, LoyaltyType, ValidDays, isNewRecord DEFAULT 1);

-- procedure: GetLoyaltyPoints
SELECT l.loyaltyId, l.IATABranchId, b.BranchName AS IATABranchName, l.AgencyId, g.AgencyName, l.TransactionTypeId,
  t.TransactionType AS transactionTypeName, l.LoyaltyPrice, l.LoyaltyPoint AS LoyaltyPoints, l.LoyaltyValue, l.LoyaltyDate,
  l.ExpiryDate, l.LoyaltyType, l.ValidDays, l.isNewRecord, l.IsActive
FROM Loyalties l LEFT JOIN IATABranches b ON b.IATABranchId = l.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = l.AgencyId
  LEFT JOIN TransactionType t ON t.TransactionTypeId = l.TransactionTypeId
WHERE (@IataBranchId = 0 OR l.IATABranchId = @IataBranchId) AND (@agencyId = 0 OR l.AgencyId = @agencyId)
  AND (@propertyTypeId = 0 OR l.TransactionTypeId = @propertyTypeId) AND (@loyaltyType = 0 OR l.LoyaltyType = @loyaltyType)
  AND ((@isOnlyNewRecord AND l.isNewRecord = 1) OR (@isOnlyPreviousRecord AND l.isNewRecord = 0))
ORDER BY l.loyaltyId;

-- procedure: GetLoyaltyPointsbyId
SELECT l.loyaltyId, l.IATABranchId, b.BranchName AS IATABranchName, l.AgencyId, g.AgencyName, l.TransactionTypeId,
  t.TransactionType AS transactionTypeName, l.LoyaltyPrice, l.LoyaltyPoint AS LoyaltyPoints, l.LoyaltyValue, l.LoyaltyDate,
  l.ExpiryDate, l.LoyaltyType, l.ValidDays, l.isNewRecord, l.IsActive
FROM Loyalties l LEFT JOIN IATABranches b ON b.IATABranchId = l.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = l.AgencyId
  LEFT JOIN TransactionType t ON t.TransactionTypeId = l.TransactionTypeId
WHERE l.loyaltyId = @loyaltyId;

-- procedure: InsertLoyalties
UPDATE Loyalties SET isNewRecord = 0
WHERE isNewRecord = 1 AND IATABranchId = @IATABranchId AND AgencyId = @AgencyId AND TransactionTypeId = @TransactionTypeId
  AND LoyaltyType = @LoyaltyType;
INSERT INTO Loyalties (IATABranchId, AgencyId, TransactionTypeId, IsActive, LoyaltyPrice, LoyaltyPoint, LoyaltyValue,
  LoyaltyDate, ExpiryDate, LoyaltyType, ValidDays)
VALUES (@IATABranchId, @AgencyId, @TransactionTypeId, @IsActive, @LoyaltyPrice, @LoyaltyPoint, @LoyaltyValue, @paramGetDate,
  @ExpiryDate, @LoyaltyType, @ValidDays);
SELECT last_insert_rowid();

-- procedure: DeleteLoyalityPoint
UPDATE Loyalties SET IsActive = 0, isNewRecord = 0 WHERE loyaltyId = @LoyalityId AND @IsOnlyDisable;
DELETE FROM Loyalties WHERE loyaltyId = @LoyalityId AND NOT @IsOnlyDisable;
