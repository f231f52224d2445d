-- SQL Server stand-in: 009 Package procedures (holiday packages kept as the JSON of the item plus columns). Reads give
-- IsActive as 'True'/'False' (the repository parses its text as SQL Server's bit reads) and the names of the package's
-- categories (CategoryNames of PackageMasters.sql); the save returns the id; activate flips the flag and delete removes
-- the package, each returning the count.
CREATE TABLE IF NOT EXISTS NdPackageItem (PackageId INTEGER PRIMARY KEY, Item, CountryId, CityId, IsActive, Culture,
  IataBranchIDs, Currency, CategoryID, RegionId, ThemeId, StyleId, IsRecommended, IsDeal, IsBasedOnPackageTotalPrice,
  IsPackageBasedOnPlanner, IsEnquiry);

-- procedure: InsertNdPackageItem
INSERT INTO NdPackageItem (PackageId, Item, CountryId, CityId, IsActive, Culture, IataBranchIDs, Currency, CategoryID, RegionId,
  ThemeId, StyleId, IsRecommended, IsDeal, IsBasedOnPackageTotalPrice, IsPackageBasedOnPlanner, IsEnquiry)
VALUES (NULLIF(@PackageId, 0), @item, @CountryId, @CityId, @IsActive, @Culture, @IataBranchIDs, @Currency, @CategoryID, @RegionId,
  @ThemeId, @StyleId, @IsRecommended, @IsDeal, @IsBasedOnPackageTotalPrice, @IsPackageBasedOnPlanner, @IsEnquiry)
ON CONFLICT (PackageId) DO UPDATE SET Item = excluded.Item, CountryId = excluded.CountryId, CityId = excluded.CityId,
  IsActive = excluded.IsActive, Culture = excluded.Culture, IataBranchIDs = excluded.IataBranchIDs, Currency = excluded.Currency,
  CategoryID = excluded.CategoryID, RegionId = excluded.RegionId, ThemeId = excluded.ThemeId, StyleId = excluded.StyleId,
  IsRecommended = excluded.IsRecommended, IsDeal = excluded.IsDeal, IsBasedOnPackageTotalPrice = excluded.IsBasedOnPackageTotalPrice,
  IsPackageBasedOnPlanner = excluded.IsPackageBasedOnPlanner, IsEnquiry = excluded.IsEnquiry;
SELECT IIF(IFNULL(@PackageId, 0) > 0, @PackageId, last_insert_rowid()) AS PackageId;

-- procedure: GetPackage
SELECT p.PackageId, p.Item, CASE WHEN p.IsActive = 1 THEN 'True' ELSE 'False' END AS IsActive, p.Culture, p.Currency,
  p.IataBranchIDs,
  (SELECT GROUP_CONCAT(c.Name, ', ') FROM CategoryNames c WHERE ',' || p.CategoryID || ',' LIKE '%,' || c.CategoryID || ',%') AS CategoryName
FROM NdPackageItem p ORDER BY p.PackageId DESC;

-- procedure: SelectPackage
SELECT p.PackageId, p.Item, CASE WHEN p.IsActive = 1 THEN 'True' ELSE 'False' END AS IsActive, p.Culture, p.Currency,
  p.IataBranchIDs, p.CountryId, p.CityId, p.CategoryID, p.RegionId, p.ThemeId, p.StyleId,
  (SELECT GROUP_CONCAT(c.Name, ', ') FROM CategoryNames c WHERE ',' || p.CategoryID || ',' LIKE '%,' || c.CategoryID || ',%') AS CategoryName
FROM NdPackageItem p WHERE p.PackageId = @PackageId;

-- procedure: ActivatePackageItem
UPDATE NdPackageItem SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END WHERE PackageId = @PackageId;
SELECT changes();

-- procedure: DeletePackageItem
DELETE FROM NdPackageItem WHERE PackageId = @PackageId;
SELECT changes();
