-- SQL Server stand-in: the procedures of 009 DestinationWiseDiscount. Discounts live in
-- DestinationWiseDiscount, keyed by DiscountID; the save inserts (@IsEdit 0) or updates (@IsEdit 1) and
-- returns the id, the toggle flips IsActive, the delete is soft (IsDelete) and hides the row from reads.
-- The list filters on the ids that are set (0 = any) and on a part of the name; @Mode is not used here.
-- Reads name the branch, agency, API and property; the list adds the branch's currency and the name of
-- the credential set (HapId).
CREATE TABLE IF NOT EXISTS DestinationWiseDiscount (DiscountID INTEGER PRIMARY KEY, Name, Discount, APIID, AgencyID, DestinationCode, Date, IsActive, TransactionTypeId,
  BookingClass, CabinType, ExcludeSupplierwiseDiscount, ExcludeGeneralDiscount, OriginCode, SearchType, IsMetaSearch,
  IATABranchId, HapId, MetaType, TotalDiscount, Disable, AirlineCode, SourceCountry, DestCountry, IsSourceExcluded,
  IsDestExcluded, IsSourceAllAirport, IsDestAllAirport, PreferredAirlines, ApplyTotalAmount, SubTransactionTypeId,
  IsAllCountrySource, IsAllCountryDestination, RBDUsageType, RBDApplyOn, DiscountApplicableFrom, DiscountApplicableTo,
  TravelDateFrom, TravelDateTo, TravelBookingDateDiffinMins, FlightNumDiscountApplyOn, MaxApplicableDiscount,
  MaxApplicablePerPersonDiscount, MinTransactionAmount, MinTransactionPerRoomNightAmount, UserName, IsDelete DEFAULT 0,
  SalesChanel, SalesGroup, IsDomesticOrIn, PaxType, IsPromotion, PromotionText, DestAirport);

-- procedure: SelectAllActiveDestinationWiseDiscounts
SELECT d.DiscountID AS MarkupIdText, d.*, b.BranchName, b.CurrencyCode, g.AgencyName, a.APIName, t.TransactionType,
  c.Value AS HapCredentialName
FROM DestinationWiseDiscount d
LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = d.AgencyID
LEFT JOIN APIMaster a ON a.APIId = d.APIID LEFT JOIN TransactionType t ON t.TransactionTypeId = d.TransactionTypeId
LEFT JOIN APICredentials c ON c.HapId = d.HapId AND c.Key = 'Credential Name'
WHERE d.IsDelete = 0 AND (@AgencyId = 0 OR d.AgencyID = @AgencyId) AND (@IATABranchId = 0 OR d.IATABranchId = @IATABranchId)
  AND (@APIId = 0 OR d.APIID = @APIId) AND (@TransactionTypeId = 0 OR d.TransactionTypeId = @TransactionTypeId)
  AND (@filterName IS NULL OR d.Name LIKE '%' || @filterName || '%')
ORDER BY d.DiscountID;

-- procedure: SelectAllDiscountByDestinationByID
SELECT d.*, d.IsDomesticOrIn AS IsDomestic, b.BranchName, g.AgencyName, a.APIName FROM DestinationWiseDiscount d
LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = d.AgencyID
LEFT JOIN APIMaster a ON a.APIId = d.APIID
WHERE d.DiscountID = @DiscountID AND d.IsDelete = 0;

-- procedure: SaveDestinationByDiscount
UPDATE DestinationWiseDiscount SET Name = @Name, Discount = @Discount, APIID = @APIID, AgencyID = @AgencyID,
  DestinationCode = @DestinationCode, Date = @Date, IsActive = @IsActive, TransactionTypeId =
  @TransactionTypeId, BookingClass = @BookingClass, CabinType = @CabinType, ExcludeSupplierwiseDiscount =
  @ExcludeSupplierwiseDiscount, ExcludeGeneralDiscount = @ExcludeGeneralDiscount, OriginCode = @OriginCode,
  SearchType = @SearchType, IsMetaSearch = @IsMetaSearch, IATABranchId = @IATABranchId, HapId = @HapId,
  MetaType = @MetaType, TotalDiscount = @TotalDiscount, Disable = @Disable, AirlineCode = @AirlineCode,
  SourceCountry = @SourceCountry, DestCountry = @DestCountry, IsSourceExcluded = @IsSourceExcluded,
  IsDestExcluded = @IsDestExcluded, IsSourceAllAirport = @IsSourceAllAirport, IsDestAllAirport =
  @IsDestAllAirport, PreferredAirlines = @PreferredAirlines, ApplyTotalAmount = @ApplyTotalAmount,
  SubTransactionTypeId = @SubTransactionTypeId, IsAllCountrySource = @IsAllCountrySource,
  IsAllCountryDestination = @IsAllCountryDestination, RBDUsageType = @RBDUsageType, RBDApplyOn = @RBDApplyOn,
  DiscountApplicableFrom = @DiscountApplicableFrom, DiscountApplicableTo = @DiscountApplicableTo,
  TravelDateFrom = @TravelDateFrom, TravelDateTo = @TravelDateTo, TravelBookingDateDiffinMins =
  @TravelBookingDateDiffinMins, FlightNumDiscountApplyOn = @FlightNumDiscountApplyOn, MaxApplicableDiscount =
  @MaxApplicableDiscount, MaxApplicablePerPersonDiscount = @MaxApplicablePerPersonDiscount,
  MinTransactionAmount = @MinTransactionAmount, MinTransactionPerRoomNightAmount =
  @MinTransactionPerRoomNightAmount, UserName = @UserName, IsDelete = @IsDelete, SalesChanel = @SalesChanel,
  SalesGroup = @SalesGroup, IsDomesticOrIn = @IsDomesticOrIn, PaxType = @PaxType, IsPromotion = @IsPromotion,
  PromotionText = @PromotionText, DestAirport = @DestAirport WHERE DiscountID = @DiscountID AND @IsEdit = 1;
INSERT INTO DestinationWiseDiscount (Name, Discount, APIID, AgencyID, DestinationCode, Date, IsActive,
  TransactionTypeId, BookingClass, CabinType, ExcludeSupplierwiseDiscount, ExcludeGeneralDiscount, OriginCode,
  SearchType, IsMetaSearch, IATABranchId, HapId, MetaType, TotalDiscount, Disable, AirlineCode, SourceCountry,
  DestCountry, IsSourceExcluded, IsDestExcluded, IsSourceAllAirport, IsDestAllAirport, PreferredAirlines,
  ApplyTotalAmount, SubTransactionTypeId, IsAllCountrySource, IsAllCountryDestination, RBDUsageType,
  RBDApplyOn, DiscountApplicableFrom, DiscountApplicableTo, TravelDateFrom, TravelDateTo,
  TravelBookingDateDiffinMins, FlightNumDiscountApplyOn, MaxApplicableDiscount,
  MaxApplicablePerPersonDiscount, MinTransactionAmount, MinTransactionPerRoomNightAmount, UserName, IsDelete,
  SalesChanel, SalesGroup, IsDomesticOrIn, PaxType, IsPromotion, PromotionText, DestAirport) SELECT @Name,
  @Discount, @APIID, @AgencyID, @DestinationCode, @Date, @IsActive, @TransactionTypeId, @BookingClass,
  @CabinType, @ExcludeSupplierwiseDiscount, @ExcludeGeneralDiscount, @OriginCode, @SearchType, @IsMetaSearch,
  @IATABranchId, @HapId, @MetaType, @TotalDiscount, @Disable, @AirlineCode, @SourceCountry, @DestCountry,
  @IsSourceExcluded, @IsDestExcluded, @IsSourceAllAirport, @IsDestAllAirport, @PreferredAirlines,
  @ApplyTotalAmount, @SubTransactionTypeId, @IsAllCountrySource, @IsAllCountryDestination, @RBDUsageType,
  @RBDApplyOn, @DiscountApplicableFrom, @DiscountApplicableTo, @TravelDateFrom, @TravelDateTo,
  @TravelBookingDateDiffinMins, @FlightNumDiscountApplyOn, @MaxApplicableDiscount,
  @MaxApplicablePerPersonDiscount, @MinTransactionAmount, @MinTransactionPerRoomNightAmount, @UserName,
  @IsDelete, @SalesChanel, @SalesGroup, @IsDomesticOrIn, @PaxType, @IsPromotion, @PromotionText, @DestAirport WHERE @IsEdit = 0;
SELECT DiscountID FROM DestinationWiseDiscount
WHERE DiscountID = CASE WHEN @IsEdit = 1 THEN @DiscountID ELSE last_insert_rowid() END;

-- procedure: ToggleDestinationWiseDiscountActive
UPDATE DestinationWiseDiscount SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END WHERE DiscountID = @id AND IsDelete = 0;

-- procedure: SoftDeleteDestinationWiseDiscount
UPDATE DestinationWiseDiscount SET IsDelete = 1 WHERE DiscountID = @id AND IsDelete = 0;
