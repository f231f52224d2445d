-- SQL Server stand-in: the procedures of 009 AccountCodeSettings. The key parameter is @ACID, the save
-- returns the row's id, and the disable procedure sets IsActive to the value it is given. Reads name the
-- branch and the agency.
CREATE TABLE IF NOT EXISTS AccountCodeSettings (ACID INTEGER PRIMARY KEY, IATABranchId, AgencyId, UserName, ServiceCharge,
  IsPercentage, IsActive, ModifiedDate, AccountCode);

-- procedure: GetAllAccountCodeSettingsList
SELECT a.*, b.BranchName, g.AgencyName FROM AccountCodeSettings a
LEFT JOIN IATABranches b ON b.IATABranchId = a.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = a.AgencyId
ORDER BY a.ACID;

-- procedure: GetAccountCodeSettingsByID
SELECT a.*, b.BranchName, g.AgencyName FROM AccountCodeSettings a
LEFT JOIN IATABranches b ON b.IATABranchId = a.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = a.AgencyId
WHERE a.ACID = @ACID;

-- procedure: SaveAccountCodeSettings
UPDATE AccountCodeSettings SET IATABranchId = @IATABranchId, AgencyId = @AgencyId, UserName = @UserName,
  ServiceCharge = @ServiceCharge, IsPercentage = @IsPercentage, IsActive = @IsActive, ModifiedDate = @ModifiedDate,
  AccountCode = @AccountCode
WHERE ACID = @ACID AND @ACID > 0;
INSERT INTO AccountCodeSettings (IATABranchId, AgencyId, UserName, ServiceCharge, IsPercentage, IsActive, ModifiedDate, AccountCode)
SELECT @IATABranchId, @AgencyId, @UserName, @ServiceCharge, @IsPercentage, @IsActive, @ModifiedDate, @AccountCode WHERE @ACID <= 0;
SELECT ACID FROM AccountCodeSettings WHERE ACID = CASE WHEN @ACID > 0 THEN @ACID ELSE last_insert_rowid() END;

-- procedure: DisableAccountCodeSetting
UPDATE AccountCodeSettings SET IsActive = @IsActive, ModifiedDate = @ModifiedDate WHERE ACID = @ACID;

-- procedure: DeleteAccountCodesettings
DELETE FROM AccountCodeSettings WHERE ACID = @ACID;
