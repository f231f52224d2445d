-- SQL Server stand-in: the procedures of 009 DealManagement. Deals live in Deal, keyed by DealId; the
-- toggle flips IsActive and the delete removes the deal. Reads name the branch, agency and API.
CREATE TABLE IF NOT EXISTS Deal (DealId INTEGER PRIMARY KEY, ContractType, AccountCode, AirlineCode, DealCode, FlightNo,
  BookingFrom, BookingTo, TravelFrom, TravelTo, BookingClass, DealDescription, IsActive, DealName, Origin, Destination,
  AgencyId, IATABranchId, Adult, Child, Infant, ValueIndicator, RoundTrip, OneWay, ValueCode, IsEconomy, IsPremiumEconomy,
  IsFirstClass, IsBusinessClass, FOP, OSI, Discount, DiscountChild, DiscountInfant, Markup, MarkupChild, MarkupInfant,
  ExcludeOtherMarkups, ExcludeOtherMarkupsChild, ExcludeOtherMarkupsInfant, ExcludeOtherDiscounts, ExcludeOtherDiscountsChild,
  ExcludeOtherDiscountsInfant, AirlineDiscount, IsMetaSearch, HapId, MetaType, APIID, SourceIncluded, DestinationIncluded,
  DealAmount, UserName, CabinType, CreatedDate, DisabledByUser, DisabledDate, disable, PassengerTypeValue, SaleChanel,
  ITcombinable, FareType);

-- procedure: SelectAllDeals
SELECT d.*, b.BranchName AS IATABranchName, g.AgencyName, a.APIName FROM Deal d
LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = d.AgencyId
LEFT JOIN APIMaster a ON a.APIId = d.APIID
ORDER BY d.DealId;

-- procedure: SelectDealByID
SELECT d.*, b.BranchName AS IATABranchName, g.AgencyName, a.APIName FROM Deal d
LEFT JOIN IATABranches b ON b.IATABranchId = d.IATABranchId LEFT JOIN AgencyDetails g ON g.AgencyId = d.AgencyId
LEFT JOIN APIMaster a ON a.APIId = d.APIID
WHERE d.DealId = @DealId;

-- procedure: InsertDeal
INSERT INTO Deal (ContractType, AccountCode, AirlineCode, DealCode, FlightNo, BookingFrom, BookingTo,
  TravelFrom, TravelTo, BookingClass, DealDescription, IsActive, DealName, Origin, Destination, AgencyId,
  IATABranchId, Adult, Child, Infant, ValueIndicator, RoundTrip, OneWay, ValueCode, IsEconomy,
  IsPremiumEconomy, IsFirstClass, IsBusinessClass, FOP, OSI, Discount, DiscountChild, DiscountInfant, Markup,
  MarkupChild, MarkupInfant, ExcludeOtherMarkups, ExcludeOtherMarkupsChild, ExcludeOtherMarkupsInfant,
  ExcludeOtherDiscounts, ExcludeOtherDiscountsChild, ExcludeOtherDiscountsInfant, AirlineDiscount,
  IsMetaSearch, HapId, MetaType, APIID, SourceIncluded, DestinationIncluded, DealAmount, UserName, CabinType,
  CreatedDate, DisabledByUser, DisabledDate, disable, PassengerTypeValue, SaleChanel, ITcombinable, FareType)
  SELECT @ContractType, @AccountCode, @AirlineCode, @DealCode, @FlightNo, @BookingFrom, @BookingTo,
  @TravelFrom, @TravelTo, @BookingClass, @DealDescription, @IsActive, @DealName, @Origin, @Destination,
  @AgencyId, @IATABranchId, @Adult, @Child, @Infant, @ValueIndicator, @RoundTrip, @OneWay, @ValueCode,
  @IsEconomy, @IsPremiumEconomy, @IsFirstClass, @IsBusinessClass, @FOP, @OSI, @Discount, @DiscountChild,
  @DiscountInfant, @Markup, @MarkupChild, @MarkupInfant, @ExcludeOtherMarkups, @ExcludeOtherMarkupsChild,
  @ExcludeOtherMarkupsInfant, @ExcludeOtherDiscounts, @ExcludeOtherDiscountsChild,
  @ExcludeOtherDiscountsInfant, @AirlineDiscount, @IsMetaSearch, @HapId, @MetaType, @APIID, @SourceIncluded,
  @DestinationIncluded, @DealAmount, @UserName, @CabinType, @CreatedDate, @DisabledByUser, @DisabledDate,
  @disable, @PassengerTypeValue, @SaleChanel, @ITcombinable, @FareType;

-- procedure: UpdateDeal
UPDATE Deal SET ContractType = @ContractType, AccountCode = @AccountCode, AirlineCode = @AirlineCode, DealCode
  = @DealCode, FlightNo = @FlightNo, BookingFrom = @BookingFrom, BookingTo = @BookingTo, TravelFrom =
  @TravelFrom, TravelTo = @TravelTo, BookingClass = @BookingClass, DealDescription = @DealDescription,
  IsActive = @IsActive, DealName = @DealName, Origin = @Origin, Destination = @Destination, AgencyId =
  @AgencyId, IATABranchId = @IATABranchId, Adult = @Adult, Child = @Child, Infant = @Infant, ValueIndicator =
  @ValueIndicator, RoundTrip = @RoundTrip, OneWay = @OneWay, ValueCode = @ValueCode, IsEconomy = @IsEconomy,
  IsPremiumEconomy = @IsPremiumEconomy, IsFirstClass = @IsFirstClass, IsBusinessClass = @IsBusinessClass, FOP
  = @FOP, OSI = @OSI, Discount = @Discount, DiscountChild = @DiscountChild, DiscountInfant = @DiscountInfant,
  Markup = @Markup, MarkupChild = @MarkupChild, MarkupInfant = @MarkupInfant, ExcludeOtherMarkups =
  @ExcludeOtherMarkups, ExcludeOtherMarkupsChild = @ExcludeOtherMarkupsChild, ExcludeOtherMarkupsInfant =
  @ExcludeOtherMarkupsInfant, ExcludeOtherDiscounts = @ExcludeOtherDiscounts, ExcludeOtherDiscountsChild =
  @ExcludeOtherDiscountsChild, ExcludeOtherDiscountsInfant = @ExcludeOtherDiscountsInfant, AirlineDiscount =
  @AirlineDiscount, IsMetaSearch = @IsMetaSearch, HapId = @HapId, MetaType = @MetaType, APIID = @APIID,
  SourceIncluded = @SourceIncluded, DestinationIncluded = @DestinationIncluded, DealAmount = @DealAmount,
  UserName = @UserName, CabinType = @CabinType, CreatedDate = @CreatedDate, DisabledByUser = @DisabledByUser,
  DisabledDate = @DisabledDate, disable = @disable, PassengerTypeValue = @PassengerTypeValue, SaleChanel =
  @SaleChanel, ITcombinable = @ITcombinable, FareType = @FareType WHERE DealId = @DealId;

-- procedure: DisableEnableDealByDealID
UPDATE Deal SET IsActive = CASE WHEN IsActive THEN 0 ELSE 1 END, disable = CASE WHEN IsActive THEN 1 ELSE 0 END
WHERE DealId = @DealId;

-- procedure: DeleteDealByDealID
DELETE FROM Deal WHERE DealId = @DealId;
