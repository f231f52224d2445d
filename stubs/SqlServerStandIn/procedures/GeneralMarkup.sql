-- SQL Server stand-in: the procedures of 009 GeneralMarkup. Markups live in MarkupDetails, keyed by
-- MarkupId; the save inserts (@EditFlag 0) or updates (@EditFlag 1) and returns the id. Reads give the
-- net markup (@PersonMarkup) as PerPersonMarkup, the sub-transaction as SubPropertyId and the names of the
-- branch, agency, API, transaction type (PropType) and credential set (HAP, by its Credential Name row in
-- APICredentials). The list filters on the ids that are set (0 = any) and on a part of the name; @Mode and
-- @CompanyID are not used here.
CREATE TABLE IF NOT EXISTS MarkupDetails (MarkupId INTEGER PRIMARY KEY, Name, APIId, Markup, Date, IsDomestic, IsActive,
  IATABranchId, TransactionTypeId, BookingClass, CabinType, AgencyId, IsMetaSearch, HapId, PersonMarkup, MetaType,
  ApplyTotalAmount, Disable, SubTransaction, SearchType, UserName, IsDelete DEFAULT 0);

-- procedure: SelectMarkupHistoryCommon
SELECT m.MarkupId AS MarkupIdText, m.*, m.PersonMarkup AS PerPersonMarkup, m.SubTransaction AS SubPropertyId, b.BranchName,
  ag.AgencyName, tt.TransactionType AS PropType, api.APIName, hc.Value AS HapCredentialName
FROM MarkupDetails m LEFT JOIN IATABranches b ON b.IATABranchId = m.IATABranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = m.AgencyId LEFT JOIN APIMaster api ON api.APIId = m.APIId
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = m.TransactionTypeId
LEFT JOIN APICredentials hc ON hc.HapId = m.HapId AND hc.Key = 'Credential Name'
WHERE m.IsDelete = 0 AND (@AgencyId = 0 OR m.AgencyId = @AgencyId) AND (@IATABranchId = 0 OR m.IATABranchId = @IATABranchId)
  AND (@APIId = 0 OR m.APIId = @APIId) AND (@TransactionTypeId = 0 OR m.TransactionTypeId = @TransactionTypeId)
  AND (@filterName IS NULL OR m.Name LIKE '%' || @filterName || '%')
ORDER BY m.MarkupId;

-- procedure: SelectMarkupById
SELECT m.*, m.PersonMarkup AS PerPersonMarkup, m.SubTransaction AS SubPropertyId, b.BranchName, ag.AgencyName,
  tt.TransactionType AS PropType, api.APIName, hc.Value AS HapCredentialName
FROM MarkupDetails m LEFT JOIN IATABranches b ON b.IATABranchId = m.IATABranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = m.AgencyId LEFT JOIN APIMaster api ON api.APIId = m.APIId
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = m.TransactionTypeId
LEFT JOIN APICredentials hc ON hc.HapId = m.HapId AND hc.Key = 'Credential Name'
WHERE m.MarkupId = @MarkupId AND m.IsDelete = 0;

-- procedure: InsertMarkupDetails
UPDATE MarkupDetails SET Name = @Name, APIId = @APIId, Markup = @Markup, Date = @Date, IsDomestic = @IsDomestic,
  IsActive = @IsActive, IATABranchId = @IATABranchId, TransactionTypeId = @TransactionTypeId, BookingClass = @BookingClass,
  CabinType = @CabinType, AgencyId = @AgencyId, IsMetaSearch = @IsMetaSearch, HapId = @HapId, PersonMarkup = @PersonMarkup,
  MetaType = @MetaType, ApplyTotalAmount = @ApplyTotalAmount, Disable = @Disable, SubTransaction = @SubTransaction,
  SearchType = @SearchType, UserName = @UserName, IsDelete = @IsDelete
WHERE MarkupId = @MarkupId AND @EditFlag = 1;
INSERT INTO MarkupDetails (Name, APIId, Markup, Date, IsDomestic, IsActive, IATABranchId, TransactionTypeId, BookingClass,
  CabinType, AgencyId, IsMetaSearch, HapId, PersonMarkup, MetaType, ApplyTotalAmount, Disable, SubTransaction, SearchType,
  UserName, IsDelete)
SELECT @Name, @APIId, @Markup, @Date, @IsDomestic, @IsActive, @IATABranchId, @TransactionTypeId, @BookingClass, @CabinType,
  @AgencyId, @IsMetaSearch, @HapId, @PersonMarkup, @MetaType, @ApplyTotalAmount, @Disable, @SubTransaction, @SearchType,
  @UserName, @IsDelete
WHERE @EditFlag = 0;
SELECT MarkupId FROM MarkupDetails WHERE MarkupId = CASE WHEN @EditFlag = 1 THEN @MarkupId ELSE last_insert_rowid() END;

-- procedure: SetGeneralMarkupActive
UPDATE MarkupDetails SET IsActive = @IsActive WHERE MarkupId = @id AND IsDelete = 0;

-- procedure: DeleteMarkupByMarkupId
DELETE FROM MarkupDetails WHERE MarkupId = @MarkupId;
