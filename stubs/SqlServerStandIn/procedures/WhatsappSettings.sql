-- SQL Server stand-in: the procedure of 009 WhatsappSettings, whose @Flag picks the operation:
-- 0 save (insert when @WhatsappSettingsID is 0), 1 delete, 2 list, 3 read one, 4 set IsActive. The reads
-- name the agency, transaction type and branch.
CREATE TABLE IF NOT EXISTS WhatsappSettings (
  WhatsappSettingsID INTEGER PRIMARY KEY AUTOINCREMENT, IATABranchId, AgencyId, TransactionType, ServiceCharge, IsPercentage, IsActive,
  ModifiedDate);

-- procedure: UpdateWhatsappSettings
INSERT INTO WhatsappSettings (IATABranchId, AgencyId, TransactionType, ServiceCharge, IsPercentage, IsActive, ModifiedDate)
SELECT @IATABranchId, @AgencyId, @TransactionType, @ServiceCharge, @IsPercentage, @IsActive, @ModifiedDate
WHERE @Flag = 0 AND IFNULL(@WhatsappSettingsID, 0) = 0;
UPDATE WhatsappSettings SET IATABranchId = @IATABranchId, AgencyId = @AgencyId, TransactionType = @TransactionType,
  ServiceCharge = @ServiceCharge, IsPercentage = @IsPercentage, IsActive = @IsActive, ModifiedDate = @ModifiedDate
WHERE @Flag = 0 AND WhatsappSettingsID = @WhatsappSettingsID;
DELETE FROM WhatsappSettings WHERE @Flag = 1 AND WhatsappSettingsID = @WhatsappSettingsID;
UPDATE WhatsappSettings SET IsActive = @IsActive, ModifiedDate = strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')
WHERE @Flag = 4 AND WhatsappSettingsID = @WhatsappSettingsID;
SELECT w.*, a.AgencyName, t.TransactionType AS TransactionName, b.BranchName AS IATABName
FROM WhatsappSettings w
LEFT JOIN AgencyDetails a ON a.AgencyId = w.AgencyId
LEFT JOIN TransactionType t ON t.TransactionTypeId = w.TransactionType
LEFT JOIN IATABranches b ON b.IATABranchId = w.IATABranchId
WHERE @Flag = 2 OR (@Flag = 3 AND w.WhatsappSettingsID = @WhatsappSettingsID)
ORDER BY w.WhatsappSettingsID;
