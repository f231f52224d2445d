-- SQL Server stand-in: the procedures of 009 DestinationMarkup. Markups live in DestinationWiseMarkup,
-- keyed by DiscountID; the save inserts (@IsEdit 0) or updates (@IsEdit 1) and returns the id, the toggle
-- flips IsActive, the delete is soft (IsDelete) and hides the row from reads. A markup's criteria are
-- rows of DestinationWiseMarkupCriteriaReln and come back with it as LsCriterias (comma-separated ids).
-- The list filters on the ids that are set (0 = any) and on a part of the name; @Mode is not used here.
-- Reads name the branch (and give its currency), agency, API and, in the list, transaction type and
-- credential set (HAP, by its Credential Name row in APICredentials).
-- DiscountCriteria and SearchModuleType are the criteria and search module options; nothing in the API
-- writes them.
CREATE TABLE IF NOT EXISTS DestinationWiseMarkup (DiscountID INTEGER PRIMARY KEY, Name, Discount, APIID, AgencyID, DestinationCode, Date, IsActive, TransactionTypeId,
  BookingClass, CabinType, ExcludeSupplierwiseDiscount, ExcludeGeneralDiscount, OriginCode, SearchType, IsMetaSearch,
  IATABranchId, HapId, MetaType, TotalDiscount, Disable, AirlineCode, SourceCountry, DestCountry, IsSourceExcluded,
  IsDestExcluded, IsSourceAllAirport, IsDestAllAirport, PreferredAirlines, ApplyTotalAmount, SubTransactionTypeId,
  IsAllCountrySource, IsAllCountryDestination, RBDUsageType, RBDApplyOn, DiscountApplicableFrom, DiscountApplicableTo,
  TravelDateFrom, TravelDateTo, TravelBookingDateDiffinMins, FlightNumDiscountApplyOn, MaxApplicableDiscount,
  MaxApplicablePerPersonDiscount, MinTransactionAmount, MinTransactionPerRoomNightAmount, UserName, IsDelete DEFAULT 0,
  SalesChanel, SalesGroup, IsDomesticOrIn, PaxType, IsPromotion, PromotionText, DestAirport);
CREATE TABLE IF NOT EXISTS DestinationWiseMarkupCriteriaReln (DiscountID, CriteriaID);
CREATE TABLE IF NOT EXISTS DiscountCriteria (CriteriaID INTEGER PRIMARY KEY, CriteriaName, TransactionTypeId);
CREATE TABLE IF NOT EXISTS SearchModuleType (SearchModuleTypeId INTEGER PRIMARY KEY, SearchModuleTypeName);

-- procedure: SelectAllMarkupByDestination
SELECT m.DiscountID AS MarkupIdText, m.*, b.BranchName, b.CurrencyCode, ag.AgencyName, api.APIName, tt.TransactionType,
  hc.Value AS HapCredentialName
FROM DestinationWiseMarkup m LEFT JOIN IATABranches b ON b.IATABranchId = m.IATABranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = m.AgencyID LEFT JOIN APIMaster api ON api.APIId = m.APIID
LEFT JOIN TransactionType tt ON tt.TransactionTypeId = m.TransactionTypeId
LEFT JOIN APICredentials hc ON hc.HapId = m.HapId AND hc.Key = 'Credential Name'
WHERE m.IsDelete = 0 AND (@AgencyId = 0 OR m.AgencyID = @AgencyId) AND (@IATABranchId = 0 OR m.IATABranchId = @IATABranchId)
  AND (@APIId = 0 OR m.APIID = @APIId) AND (@TransactionTypeId = 0 OR m.TransactionTypeId = @TransactionTypeId)
  AND (@filterName IS NULL OR m.Name LIKE '%' || @filterName || '%')
ORDER BY m.DiscountID;

-- procedure: SelectAllMarkupByDestinationByID
SELECT m.*, m.IsDomesticOrIn AS IsDomestic,
  (SELECT group_concat(CriteriaID, ',') FROM (SELECT CriteriaID FROM DestinationWiseMarkupCriteriaReln r
     WHERE r.DiscountID = m.DiscountID ORDER BY rowid)) AS LsCriterias,
  b.BranchName, ag.AgencyName, api.APIName
FROM DestinationWiseMarkup m LEFT JOIN IATABranches b ON b.IATABranchId = m.IATABranchId
LEFT JOIN AgencyDetails ag ON ag.AgencyId = m.AgencyID LEFT JOIN APIMaster api ON api.APIId = m.APIID
WHERE m.DiscountID = @DiscountID AND m.IsDelete = 0;

-- procedure: DestinationWiseMarkup_INSERT
UPDATE DestinationWiseMarkup SET Name = @Name, AgencyID = @AgencyID, Discount = @Discount, APIID = @APIID,
  Date = @Date, DestinationCode = @DestinationCode, IsActive = @IsActive, TransactionTypeId =
  @TransactionTypeId, BookingClass = @BookingClass, CabinType = @CabinType, ExcludeGeneralDiscount =
  @ExcludeGeneralDiscount, ExcludeSupplierwiseDiscount = @ExcludeSupplierwiseDiscount, OriginCode =
  @OriginCode, SearchType = @SearchType, IsMetaSearch = @IsMetaSearch, IATABranchId = @IATABranchId, HapId =
  @HapId, MetaType = @MetaType, Disable = @Disable, TotalDiscount = @TotalDiscount, AirlineCode =
  @AirlineCode, SourceCountry = @SourceCountry, DestCountry = @DestCountry, IsSourceExcluded =
  @IsSourceExcluded, IsDestExcluded = @IsDestExcluded, IsSourceAllAirport = @IsSourceAllAirport,
  IsDestAllAirport = @IsDestAllAirport, PreferredAirlines = @PreferredAirlines, ApplyTotalAmount =
  @ApplyTotalAmount, SubTransactionTypeId = @SubTransactionTypeId, IsAllCountrySource = @IsAllCountrySource,
  IsAllCountryDestination = @IsAllCountryDestination, RBDUsageType = @RBDUsageType, RBDApplyOn = @RBDApplyOn,
  DiscountApplicableFrom = @DiscountApplicableFrom, DiscountApplicableTo = @DiscountApplicableTo,
  TravelDateFrom = @TravelDateFrom, TravelDateTo = @TravelDateTo, TravelBookingDateDiffinMins =
  @TravelBookingDateDiffinMins, FlightNumDiscountApplyOn = @FlightNumDiscountApplyOn, MaxApplicableDiscount =
  @MaxApplicableDiscount, MaxApplicablePerPersonDiscount = @MaxApplicablePerPersonDiscount,
  MinTransactionAmount = @MinTransactionAmount, MinTransactionPerRoomNightAmount =
  @MinTransactionPerRoomNightAmount, UserName = @UserName, IsDelete = @IsDelete, SalesChanel = @SalesChanel,
  SalesGroup = @SalesGroup, IsDomesticOrIn = @IsDomesticOrIn, PaxType = @PaxType, IsPromotion = @IsPromotion,
  PromotionText = @PromotionText, DestAirport = @DestAirport WHERE DiscountID = @DiscountID AND @IsEdit = 1;
INSERT INTO DestinationWiseMarkup (Name, AgencyID, Discount, APIID, Date, DestinationCode, IsActive,
  TransactionTypeId, BookingClass, CabinType, ExcludeGeneralDiscount, ExcludeSupplierwiseDiscount, OriginCode,
  SearchType, IsMetaSearch, IATABranchId, HapId, MetaType, Disable, TotalDiscount, AirlineCode, SourceCountry,
  DestCountry, IsSourceExcluded, IsDestExcluded, IsSourceAllAirport, IsDestAllAirport, PreferredAirlines,
  ApplyTotalAmount, SubTransactionTypeId, IsAllCountrySource, IsAllCountryDestination, RBDUsageType,
  RBDApplyOn, DiscountApplicableFrom, DiscountApplicableTo, TravelDateFrom, TravelDateTo,
  TravelBookingDateDiffinMins, FlightNumDiscountApplyOn, MaxApplicableDiscount,
  MaxApplicablePerPersonDiscount, MinTransactionAmount, MinTransactionPerRoomNightAmount, UserName, IsDelete,
  SalesChanel, SalesGroup, IsDomesticOrIn, PaxType, IsPromotion, PromotionText, DestAirport) SELECT @Name,
  @AgencyID, @Discount, @APIID, @Date, @DestinationCode, @IsActive, @TransactionTypeId, @BookingClass,
  @CabinType, @ExcludeGeneralDiscount, @ExcludeSupplierwiseDiscount, @OriginCode, @SearchType, @IsMetaSearch,
  @IATABranchId, @HapId, @MetaType, @Disable, @TotalDiscount, @AirlineCode, @SourceCountry, @DestCountry,
  @IsSourceExcluded, @IsDestExcluded, @IsSourceAllAirport, @IsDestAllAirport, @PreferredAirlines,
  @ApplyTotalAmount, @SubTransactionTypeId, @IsAllCountrySource, @IsAllCountryDestination, @RBDUsageType,
  @RBDApplyOn, @DiscountApplicableFrom, @DiscountApplicableTo, @TravelDateFrom, @TravelDateTo,
  @TravelBookingDateDiffinMins, @FlightNumDiscountApplyOn, @MaxApplicableDiscount,
  @MaxApplicablePerPersonDiscount, @MinTransactionAmount, @MinTransactionPerRoomNightAmount, @UserName,
  @IsDelete, @SalesChanel, @SalesGroup, @IsDomesticOrIn, @PaxType, @IsPromotion, @PromotionText, @DestAirport WHERE @IsEdit = 0;
SELECT DiscountID FROM DestinationWiseMarkup
WHERE DiscountID = CASE WHEN @IsEdit = 1 THEN @DiscountID ELSE last_insert_rowid() END;

-- procedure: ToggleDestinationMarkupActive
UPDATE DestinationWiseMarkup SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END WHERE DiscountID = @id AND IsDelete = 0;

-- procedure: SoftDeleteDestinationMarkup
UPDATE DestinationWiseMarkup SET IsDelete = 1 WHERE DiscountID = @id AND IsDelete = 0;

-- procedure: DiscountCriteria_Select
SELECT CriteriaID, CriteriaName FROM DiscountCriteria WHERE TransactionTypeId = @TransactionTypeId ORDER BY CriteriaID;

-- procedure: GetSearchModuleTypeData
SELECT SearchModuleTypeId, SearchModuleTypeName FROM SearchModuleType ORDER BY SearchModuleTypeId;

-- procedure: DestinationWiseMarkupCriteriaReln_INSERT
-- @RemoveExisting (the first id of a save) clears the markup's criteria before adding this one.
DELETE FROM DestinationWiseMarkupCriteriaReln WHERE DiscountID = @DiscountID AND @RemoveExisting;
INSERT INTO DestinationWiseMarkupCriteriaReln (DiscountID, CriteriaID) VALUES (@DiscountID, @CriteriaID);
