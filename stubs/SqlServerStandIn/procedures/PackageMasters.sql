-- SQL Server stand-in: 009 PackageMasters procedures (package categories, cities, styles and themes). Reads name their
-- columns as the DTOs do; the city save refuses a name another city holds (-1) and returns the id; the city toggle sets
-- the given flag and returns the count; style and theme deletes flip the active flag when @isOnlyDisable, else remove.
CREATE TABLE IF NOT EXISTS CategoryNames (CategoryID INTEGER PRIMARY KEY, Name, ArabicName, ImageUrl, IataBranchID, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS PackageCity (CityId INTEGER PRIMARY KEY, CityName, CityNameArabic, ImageUrl, IataBranchID, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS StaticPackageStyles (StaticPackageStyleId INTEGER PRIMARY KEY, StaticPackageStyleCategoryId,
  StaticPackageStyleName, StaticPackageStyleNameAr, ImageUrl, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS StaticPackageThemes (StaticPackageThemeId INTEGER PRIMARY KEY, StaticPackThemeName,
  StaticPackThemeArabicName, IsActive DEFAULT 1);

-- procedure: GetCategoryNames
SELECT * FROM CategoryNames WHERE IFNULL(@CategoryNameID, 0) = 0 OR CategoryID = @CategoryNameID ORDER BY Name;

-- procedure: InsertCategoryName
IF EXISTS (SELECT 1 FROM CategoryNames WHERE Name = @name COLLATE NOCASE AND CategoryID <> IFNULL(@CategoryID, 0))
BEGIN SELECT 1 WHERE 0 END
ELSE BEGIN
INSERT INTO CategoryNames (CategoryID, Name, ArabicName, ImageUrl, IataBranchID, IsActive)
VALUES (NULLIF(@CategoryID, 0), @name, @ArabicName, @imageUrl, @IataBranchID, @IsActive)
ON CONFLICT (CategoryID) DO UPDATE SET Name = excluded.Name, ArabicName = excluded.ArabicName, ImageUrl = excluded.ImageUrl,
  IataBranchID = excluded.IataBranchID, IsActive = excluded.IsActive;
END

-- procedure: GetPackgeCities
SELECT CAST(CityId AS TEXT) AS CityId, CityName, CityNameArabic, ImageUrl, IataBranchID, IsActive FROM PackageCity ORDER BY CityName;

-- procedure: AddCityPackge
INSERT INTO PackageCity (CityId, CityName, CityNameArabic, ImageUrl, IataBranchID)
SELECT NULLIF(@CityId, 0), @CityName, @CityNameArabic, @ImageUrl, @IataBranchID
WHERE NOT EXISTS (SELECT 1 FROM PackageCity WHERE CityName = @CityName AND CityId <> IFNULL(@CityId, 0))
ON CONFLICT (CityId) DO UPDATE SET CityName = excluded.CityName, CityNameArabic = excluded.CityNameArabic,
  ImageUrl = excluded.ImageUrl, IataBranchID = excluded.IataBranchID;
-- changes() is 0 when the name was taken, so nothing was written.
SELECT CASE WHEN changes() = 0 THEN -1 WHEN IFNULL(@CityId, 0) > 0 THEN @CityId ELSE last_insert_rowid() END;

-- procedure: DisablePackageCity
UPDATE PackageCity SET IsActive = @IsActive WHERE CityId = @CityID;
SELECT changes();

-- procedure: GetStaticPackageStyles
SELECT * FROM StaticPackageStyles
WHERE (IFNULL(@StyleId, 0) = 0 OR StaticPackageStyleId = @StyleId) AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY StaticPackageStyleName;

-- procedure: SaveStaticPackageStyles
IF EXISTS (SELECT 1 FROM StaticPackageStyles WHERE StaticPackageStyleName = @StaticPackStyleName COLLATE NOCASE AND StaticPackageStyleId <> IFNULL(@StaticPackStyleId, 0))
BEGIN SELECT 1 WHERE 0 END
ELSE BEGIN
INSERT INTO StaticPackageStyles (StaticPackageStyleId, StaticPackageStyleCategoryId, StaticPackageStyleName,
  StaticPackageStyleNameAr, ImageUrl)
VALUES (NULLIF(@StaticPackStyleId, 0), @StaticPackStyleCatId, @StaticPackStyleName, @StaticPackStyleNameAr, @ImageUrl)
ON CONFLICT (StaticPackageStyleId) DO UPDATE SET StaticPackageStyleCategoryId = excluded.StaticPackageStyleCategoryId,
  StaticPackageStyleName = excluded.StaticPackageStyleName, StaticPackageStyleNameAr = excluded.StaticPackageStyleNameAr,
  ImageUrl = excluded.ImageUrl;
END

-- procedure: DeleteStaticPackageStyle
UPDATE StaticPackageStyles SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE StaticPackageStyleId = @StaticPackageStyleId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM StaticPackageStyles WHERE StaticPackageStyleId = @StaticPackageStyleId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetStaticPackageThemes
SELECT * FROM StaticPackageThemes
WHERE (IFNULL(@StaticPackageThemeId, 0) = 0 OR StaticPackageThemeId = @StaticPackageThemeId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY StaticPackThemeName;

-- procedure: SaveStaticPackageThemes
IF EXISTS (SELECT 1 FROM StaticPackageThemes WHERE StaticPackThemeName = @ThemeName COLLATE NOCASE AND StaticPackageThemeId <> IFNULL(@ThemeId, 0))
BEGIN SELECT 1 WHERE 0 END
ELSE BEGIN
INSERT INTO StaticPackageThemes (StaticPackageThemeId, StaticPackThemeName, StaticPackThemeArabicName)
VALUES (NULLIF(@ThemeId, 0), @ThemeName, @ThemeArabicName)
ON CONFLICT (StaticPackageThemeId) DO UPDATE SET StaticPackThemeName = excluded.StaticPackThemeName,
  StaticPackThemeArabicName = excluded.StaticPackThemeArabicName;
END

-- procedure: DeleteStaticPackageTheme
UPDATE StaticPackageThemes SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE StaticPackageThemeId = @StaticPackageThemeId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM StaticPackageThemes WHERE StaticPackageThemeId = @StaticPackageThemeId AND IFNULL(@isOnlyDisable, 0) = 0;
