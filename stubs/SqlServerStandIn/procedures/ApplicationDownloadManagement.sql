-- SQL Server stand-in: the procedures of 009 ApplicationDownloadManagement. Loyalty points and discount
-- codes for app downloads; the selects read all rows (Id 0) or one, with the ids under the names the
-- mapping reads.
CREATE TABLE IF NOT EXISTS AppDownloadLoyalty (AppDownloadLoyaltyId INTEGER PRIMARY KEY, LoyaltyPoint, FromDate, ToDate, IsActive);
CREATE TABLE IF NOT EXISTS AppDownloadDiscount (AppCoponDiscountId INTEGER PRIMARY KEY, Code, Discount, NoOfBookings, FromDate,
  ToDate, IsActive);

-- procedure: SaveAppDownloadLoyalty
INSERT INTO AppDownloadLoyalty (LoyaltyPoint, FromDate, ToDate, IsActive)
SELECT @LoyaltyPoint, @FromDate, @ToDate, @IsActive WHERE IFNULL(@LoyaltyId, 0) <= 0;
UPDATE AppDownloadLoyalty SET LoyaltyPoint = @LoyaltyPoint, FromDate = @FromDate, ToDate = @ToDate, IsActive = @IsActive
WHERE AppDownloadLoyaltyId = @LoyaltyId;

-- procedure: SelectLoyaltyPointsSettings
SELECT * FROM AppDownloadLoyalty WHERE IFNULL(@Id, 0) = 0 OR AppDownloadLoyaltyId = @Id ORDER BY AppDownloadLoyaltyId;

-- procedure: DeleteLoyaltyPointsSettingById
DELETE FROM AppDownloadLoyalty WHERE AppDownloadLoyaltyId = @Id;

-- procedure: SaveAppDownloadDiscount
INSERT INTO AppDownloadDiscount (Code, Discount, NoOfBookings, FromDate, ToDate, IsActive)
SELECT @Code, @Discount, @NoOfBookings, @FromDate, @ToDate, @IsActive WHERE IFNULL(@DiscountId, 0) <= 0;
UPDATE AppDownloadDiscount SET Code = @Code, Discount = @Discount, NoOfBookings = @NoOfBookings, FromDate = @FromDate,
  ToDate = @ToDate, IsActive = @IsActive
WHERE AppCoponDiscountId = @DiscountId;

-- procedure: SelectAppDownloadDiscounts
SELECT * FROM AppDownloadDiscount WHERE IFNULL(@Id, 0) = 0 OR AppCoponDiscountId = @Id ORDER BY AppCoponDiscountId;

-- procedure: DeleteAppDownloadDiscountById
DELETE FROM AppDownloadDiscount WHERE AppCoponDiscountId = @Id;
