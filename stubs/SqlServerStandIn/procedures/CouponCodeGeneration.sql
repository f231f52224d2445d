-- SQL Server stand-in: the procedures of 009 CouponCodeGeneration. Coupons live in Billing_Coupon_Header;
-- Flag 2 marks a disabled coupon, which only the disabled-only list shows. The list names the creating
-- user from UserDetails and the property type from TransactionType.
CREATE TABLE IF NOT EXISTS Billing_Coupon_Header (CouponHeaderId INTEGER PRIMARY KEY, CouponHeaderCode,
  CouponHeaderPropertyType, isActive, IsAvailableInDisplayList, DescriptionEnglish, DescriptionArabic, TermsandConditionsEn,
  TermsandConditionsAr, fromdate, todate, discount, isPercentage, reusableTime, isBasefareInclude, isTaxInclude,
  MainCouponCodeType, CouponcodeType, CreatedBy, CreatedDate, Flag DEFAULT 1);

-- procedure: GetCouponCode
-- A random code of 8 letters and digits that no coupon has yet.
WITH RECURSIVE candidate(n, code) AS (
  SELECT 1, upper(hex(randomblob(4))) UNION ALL SELECT n + 1, upper(hex(randomblob(4))) FROM candidate WHERE n < 20)
SELECT code FROM candidate
WHERE code NOT IN (SELECT CouponHeaderCode FROM Billing_Coupon_Header WHERE CouponHeaderCode IS NOT NULL) LIMIT 1;

-- procedure: SelectCouponCodeDetails
SELECT h.CouponHeaderId, h.CouponHeaderId AS codeid, h.CouponHeaderCode, h.CouponHeaderPropertyType, h.fromdate, h.todate,
  h.discount, h.isPercentage, h.reusableTime, h.isActive, h.IsAvailableInDisplayList, h.DescriptionEnglish,
  h.DescriptionArabic, u.UserName, h.CreatedDate, t.TransactionType AS PropertyTypeText
FROM Billing_Coupon_Header h LEFT JOIN UserDetails u ON u.UserId = h.CreatedBy
  LEFT JOIN TransactionType t ON t.TransactionTypeId = h.CouponHeaderPropertyType
WHERE (@CouponHeaderId = 0 OR h.CouponHeaderId = @CouponHeaderId)
  AND (CASE WHEN @isOnlyDisable THEN h.Flag = 2 ELSE h.Flag <> 2 END)
  AND (@filterCode IS NULL OR @filterCode = '' OR h.CouponHeaderCode LIKE '%' || @filterCode || '%')
ORDER BY h.CouponHeaderId;

-- procedure: SelectCouponCodeDetailsByCouponId
SELECT * FROM Billing_Coupon_Header WHERE CouponHeaderId = @codeid;

-- procedure: SaveCouponDetailswithPaymentGateway
UPDATE Billing_Coupon_Header SET CouponHeaderCode = @CouponHeaderCode, CouponHeaderPropertyType = @CouponHeaderPropertyType,
  isActive = @isActive, IsAvailableInDisplayList = @IsAvailableInDisplayList, DescriptionEnglish = @DescriptionEnglish,
  DescriptionArabic = @DescriptionArabic, TermsandConditionsEn = @TermsandConditionsEn, TermsandConditionsAr = @TermsandConditionsAr,
  fromdate = @fromdate, todate = @todate, discount = @discount, isPercentage = @isPercentage, reusableTime = @reusableTime,
  isBasefareInclude = @isBasefareInclude, isTaxInclude = @isTaxInclude, MainCouponCodeType = @MainCouponCodeType,
  CouponcodeType = @CouponcodeType
WHERE CouponHeaderId = @CouponHeaderId AND @CouponHeaderId > 0;
INSERT INTO Billing_Coupon_Header (CouponHeaderCode, CouponHeaderPropertyType, isActive, IsAvailableInDisplayList,
  DescriptionEnglish, DescriptionArabic, TermsandConditionsEn, TermsandConditionsAr, fromdate, todate, discount, isPercentage,
  reusableTime, isBasefareInclude, isTaxInclude, MainCouponCodeType, CouponcodeType, CreatedBy, CreatedDate)
SELECT @CouponHeaderCode, @CouponHeaderPropertyType, @isActive, @IsAvailableInDisplayList, @DescriptionEnglish,
  @DescriptionArabic, @TermsandConditionsEn, @TermsandConditionsAr, @fromdate, @todate, @discount, @isPercentage,
  @reusableTime, @isBasefareInclude, @isTaxInclude, @MainCouponCodeType, @CouponcodeType, @CreatedBy, datetime('now')
WHERE @CouponHeaderId <= 0;
SELECT CouponHeaderId FROM Billing_Coupon_Header
WHERE CouponHeaderId = CASE WHEN @CouponHeaderId > 0 THEN @CouponHeaderId ELSE last_insert_rowid() END;

-- procedure: DeleteCouponHeader
-- @isOnlyDisable: set Flag 2 (disabled); else remove the coupon.
UPDATE Billing_Coupon_Header SET Flag = 2, isActive = 0 WHERE CouponHeaderId = @CouponHeaderId AND @isOnlyDisable;
DELETE FROM Billing_Coupon_Header WHERE CouponHeaderId = @CouponHeaderId AND NOT @isOnlyDisable;

-- procedure: CheckCouponCodeExists
SELECT CASE WHEN EXISTS (SELECT 1 FROM Billing_Coupon_Header WHERE CouponHeaderCode = @code) THEN 1 ELSE 0 END;
