-- SQL Server stand-in: the procedures of 009 SupplierMarkup. A markup is one AirlineMarkupSettings row
-- per supplier code, the rows of one markup sharing a UniqueId. The save updates the row @MarkupID
-- (@EditFlag 1), else the row of the same UniqueId and supplier code, else adds one, and returns the
-- row's id. The list gives one row per UniqueId with its row ids (MarkupIds), supplier codes (Code) and
-- the names of its agency, branch, transaction type, API and credential set (HAP, by its Credential Name
-- row in APICredentials); the read by id gives every row of the markup's UniqueId, the supplier code as
-- SupplierIncluded. Reads give the net markup as MarkUp and the per-person part of the total markup as
-- PerPersonMarkup. Toggle and delete take the ids as a table (JSON here); the delete is soft (IsDelete)
-- and hides the rows.
CREATE TABLE IF NOT EXISTS AirlineMarkupSettings (MarkupID INTEGER PRIMARY KEY, Name, MarkUp, APIID, AirLineCode, AgencyId,
  Date, TransactionTypeId, Bookingclass, Cabintype, IsGeneralmarkupExcluded, IsDestinationwisemarkupExcluded, IsMetaSearch,
  IATABranchId, TotalMarkup, HapId, IsActive, Disable, MetaType, CityCode, SearchType, UserName, UniqueId,
  IsDelete DEFAULT 0);

-- procedure: SelectAllAirlineMarkupSettingsByAgency
SELECT min(a.MarkupID) AS MarkupIdText, min(a.MarkupID) AS MarkupID, a.UniqueId, group_concat(a.MarkupID, ',') AS MarkupIds,
  a.Name, a.Date, a.AgencyId, ag.AgencyName, a.IATABranchId, b.BranchName AS IATABranchName, a.TransactionTypeId,
  tt.TransactionType, a.APIID, api.APIName, a.HapId, hc.Value AS HapCredentialName, group_concat(a.AirLineCode, ',') AS Code, a.MarkUp,
  substr(a.TotalMarkup, 1, instr(a.TotalMarkup || ',', ',') - 1) AS PerPersonMarkup, a.Bookingclass AS BookingClass,
  a.Cabintype AS CabinType, CAST(a.IsGeneralmarkupExcluded AS INTEGER) AS IsGeneralMarkupExcluded,
  CAST(a.IsDestinationwisemarkupExcluded AS INTEGER) AS IsDestinationWiseMarkupExcluded, a.IsActive, a.IsMetaSearch,
  a.MetaType, a.UserName
FROM (SELECT * FROM AirlineMarkupSettings ORDER BY MarkupID) a LEFT JOIN AgencyDetails ag ON ag.AgencyId = a.AgencyId
LEFT JOIN IATABranches b ON b.IATABranchId = a.IATABranchId LEFT JOIN APIMaster api ON api.APIId = a.APIID
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = a.TransactionTypeId
LEFT JOIN APICredentials hc ON hc.HapId = a.HapId AND hc.Key = 'Credential Name'
WHERE a.IsDelete = 0 AND (@AgencyId = 0 OR a.AgencyId = @AgencyId) AND (@IATABranchId = 0 OR a.IATABranchId = @IATABranchId)
  AND (@APIId = 0 OR a.APIID = @APIId) AND (@TransactionTypeId = 0 OR a.TransactionTypeId = @TransactionTypeId)
  AND (@filterName IS NULL OR a.Name LIKE '%' || @filterName || '%')
GROUP BY a.UniqueId ORDER BY min(a.MarkupID);

-- procedure: SelectAllAirlineMarkupSettingsByMarkupID
SELECT MarkupID, UniqueId, (SELECT group_concat(MarkupID, ',') FROM AirlineMarkupSettings g
    WHERE g.UniqueId = a.UniqueId AND g.IsDelete = 0) AS MarkupIds,
  Name, IATABranchId, AgencyId, TransactionTypeId, APIID, HapId, IsMetaSearch, MetaType, Cabintype AS CabinType,
  Bookingclass AS BookingClass, AirLineCode AS SupplierIncluded, MarkUp,
  substr(TotalMarkup, 1, instr(TotalMarkup || ',', ',') - 1) AS PerPersonMarkup,
  CAST(IsGeneralmarkupExcluded AS INTEGER) AS IsGeneralMarkupExcluded,
  CAST(IsDestinationwisemarkupExcluded AS INTEGER) AS IsDestinationWiseMarkupExcluded, IsActive
FROM AirlineMarkupSettings a
WHERE IsDelete = 0 AND UniqueId = COALESCE(NULLIF(@UniqueId, ''),
  (SELECT UniqueId FROM AirlineMarkupSettings WHERE MarkupID = @MarkupID AND IsDelete = 0))
ORDER BY MarkupID;

-- procedure: UpdateAirlineMarkupSettingsByAgencyByID
UPDATE AirlineMarkupSettings SET Name = @Name, MarkUp = @MarkUp, APIID = @APIID, AirLineCode = @AirLineCode,
  AgencyId = @AgencyId, Date = @Date, TransactionTypeId = @TransactionTypeId, Bookingclass = @Bookingclass,
  Cabintype = @Cabintype, IsGeneralmarkupExcluded = @IsGeneralmarkupExcluded,
  IsDestinationwisemarkupExcluded = @IsDestinationwisemarkupExcluded, IsMetaSearch = @IsMetaSearch,
  IATABranchId = @IATABranchId, TotalMarkup = @TotalMarkup, HapId = @HapId, IsActive = @IsActive, Disable = @Disable,
  MetaType = @MetaType, CityCode = @CityCode, SearchType = @SearchType, UserName = @UserName, UniqueId = @UniqueId,
  IsDelete = @IsDelete
WHERE MarkupID = CASE WHEN @EditFlag = 1 THEN @MarkupID ELSE
  (SELECT MarkupID FROM AirlineMarkupSettings WHERE UniqueId = @UniqueId AND AirLineCode = @AirLineCode AND IsDelete = 0) END;
INSERT INTO AirlineMarkupSettings (Name, MarkUp, APIID, AirLineCode, AgencyId, Date, TransactionTypeId, Bookingclass,
  Cabintype, IsGeneralmarkupExcluded, IsDestinationwisemarkupExcluded, IsMetaSearch, IATABranchId, TotalMarkup, HapId,
  IsActive, Disable, MetaType, CityCode, SearchType, UserName, UniqueId, IsDelete)
SELECT @Name, @MarkUp, @APIID, @AirLineCode, @AgencyId, @Date, @TransactionTypeId, @Bookingclass, @Cabintype,
  @IsGeneralmarkupExcluded, @IsDestinationwisemarkupExcluded, @IsMetaSearch, @IATABranchId, @TotalMarkup, @HapId,
  @IsActive, @Disable, @MetaType, @CityCode, @SearchType, @UserName, @UniqueId, @IsDelete
WHERE @EditFlag = 0 AND changes() = 0;
SELECT MarkupID FROM AirlineMarkupSettings
WHERE MarkupID = CASE WHEN @EditFlag = 1 THEN @MarkupID ELSE
  (SELECT MarkupID FROM AirlineMarkupSettings WHERE UniqueId = @UniqueId AND AirLineCode = @AirLineCode AND IsDelete = 0) END;

-- procedure: ToggleSupplierMarkupActive
UPDATE AirlineMarkupSettings SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END
WHERE IsDelete = 0 AND MarkupID IN (SELECT json_extract(value, '$.Id') FROM json_each(@ids));

-- procedure: SoftDeleteSupplierMarkup
UPDATE AirlineMarkupSettings SET IsDelete = 1
WHERE IsDelete = 0 AND MarkupID IN (SELECT json_extract(value, '$.Id') FROM json_each(@ids));
