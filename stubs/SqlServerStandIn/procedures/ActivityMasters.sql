-- SQL Server stand-in: 009 ActivityMasters procedures (activity feature, age range, tour category/type/theme/city/region
-- and theme category masters). Reads filter on the active flag and join the parent's name; saves upsert by id
-- (the scalar ones return it); deletes flip the active flag when @isOnlyDisable, else remove the row.
CREATE TABLE IF NOT EXISTS FeatureMaster (IActivityFeatureMasterId INTEGER PRIMARY KEY, IActivityFeatureName, IActivityFeatureNameAr, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS AgeRangeMaster (AgeRangeId INTEGER PRIMARY KEY, PaxTypeId, MinAge, MaxAge, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITourCategory (TourCategoryId INTEGER PRIMARY KEY, TourCategoryName, TourCategoryNameAr, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITourTypeMaster (TourTypeMasterId INTEGER PRIMARY KEY, TourCategoryId, TourTypeName, TourTypeNameAr, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS TourThemeMaster (TourThemeId INTEGER PRIMARY KEY, ThemeCategoryId, TourThemeName, TourThemeNameAr, IsActive DEFAULT 1, ThemeImage);
CREATE TABLE IF NOT EXISTS ITourCityMaster (TourCityMasterId INTEGER PRIMARY KEY, Name, NameAr, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ITourRegionMaster (TourRegionMasterId INTEGER PRIMARY KEY, Name, NameAr, IsActive DEFAULT 1);
CREATE TABLE IF NOT EXISTS ThemeCategoryMaster (ThemeCategoryId INTEGER PRIMARY KEY, ThemeCategoryName, ThemeCategoryNameAr, IsActive DEFAULT 1);

-- procedure: GetFeatureMaster
SELECT * FROM FeatureMaster
WHERE (IFNULL(@IActivityFeatureMasterId, 0) = 0 OR IActivityFeatureMasterId = @IActivityFeatureMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY IActivityFeatureMasterId;

-- procedure: SaveFeatureMaster
INSERT INTO FeatureMaster (IActivityFeatureMasterId, IActivityFeatureName, IActivityFeatureNameAr, IsActive)
VALUES (NULLIF(@IActivityFeatureMasterId, 0), @IActivityFeatureName, @IActivityFeatureNameAr, @IsActive)
ON CONFLICT (IActivityFeatureMasterId) DO UPDATE SET IActivityFeatureName = excluded.IActivityFeatureName, IActivityFeatureNameAr = excluded.IActivityFeatureNameAr, IsActive = excluded.IsActive;

-- procedure: DeleteFeatureMaster
UPDATE FeatureMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE IActivityFeatureMasterId = @IActivityFeatureMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM FeatureMaster WHERE IActivityFeatureMasterId = @IActivityFeatureMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetAgeRangeMaster
SELECT * FROM AgeRangeMaster
WHERE (IFNULL(@AgeRangeMasterId, 0) = 0 OR AgeRangeId = @AgeRangeMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY AgeRangeId;

-- procedure: SaveAgeRangeMaster
INSERT INTO AgeRangeMaster (AgeRangeId, PaxTypeId, MinAge, MaxAge)
VALUES (NULLIF(@AgeRangeMasterId, 0), @PaxTypeId, @MinAge, @MaxAge)
ON CONFLICT (AgeRangeId) DO UPDATE SET PaxTypeId = excluded.PaxTypeId, MinAge = excluded.MinAge, MaxAge = excluded.MaxAge;

-- procedure: GetITourCategory
SELECT * FROM ITourCategory
WHERE (IFNULL(@TourCategoryId, 0) = 0 OR TourCategoryId = @TourCategoryId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY TourCategoryId;

-- procedure: SaveTourCategoryMaster
INSERT INTO ITourCategory (TourCategoryId, TourCategoryName, TourCategoryNameAr)
VALUES (NULLIF(@TourCategoryId, 0), @TourCategoryName, @TourCategoryNameAr)
ON CONFLICT (TourCategoryId) DO UPDATE SET TourCategoryName = excluded.TourCategoryName, TourCategoryNameAr = excluded.TourCategoryNameAr;
SELECT IIF(IFNULL(@TourCategoryId, 0) > 0, @TourCategoryId, (SELECT MAX(TourCategoryId) FROM ITourCategory)) AS TourCategoryId;

-- procedure: DeleteTourCategoryMaster
UPDATE ITourCategory SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TourCategoryId = @TourCategoryId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITourCategory WHERE TourCategoryId = @TourCategoryId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITourTypeMaster
SELECT t.*, c.TourCategoryName FROM ITourTypeMaster t LEFT JOIN ITourCategory c ON c.TourCategoryId = t.TourCategoryId
WHERE (IFNULL(@TourTypeMasterId, 0) = 0 OR t.TourTypeMasterId = @TourTypeMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR t.IsActive = 1)
ORDER BY t.TourTypeMasterId;

-- procedure: SaveITourTypeMaster
INSERT INTO ITourTypeMaster (TourTypeMasterId, TourCategoryId, TourTypeName, TourTypeNameAr)
VALUES (NULLIF(@TourTypeMasterId, 0), @TourCategoryId, @TourTypeName, @TourTypeNameAr)
ON CONFLICT (TourTypeMasterId) DO UPDATE SET TourCategoryId = excluded.TourCategoryId, TourTypeName = excluded.TourTypeName, TourTypeNameAr = excluded.TourTypeNameAr;
SELECT IIF(IFNULL(@TourTypeMasterId, 0) > 0, @TourTypeMasterId, (SELECT MAX(TourTypeMasterId) FROM ITourTypeMaster)) AS TourTypeMasterId;

-- procedure: DeleteITourTypeMaster
UPDATE ITourTypeMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TourTypeMasterId = @TourTypeMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITourTypeMaster WHERE TourTypeMasterId = @TourTypeMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetTourThemeMaster
SELECT t.*, c.ThemeCategoryName FROM TourThemeMaster t LEFT JOIN ThemeCategoryMaster c ON c.ThemeCategoryId = t.ThemeCategoryId
WHERE (IFNULL(@TourThemeId, 0) = 0 OR t.TourThemeId = @TourThemeId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR t.IsActive = 1)
ORDER BY t.TourThemeId;

-- (The name's spelling is the program's.)
-- procedure: SaveTourThemeMaser
INSERT INTO TourThemeMaster (TourThemeId, ThemeCategoryId, TourThemeName, TourThemeNameAr, IsActive, ThemeImage)
VALUES (NULLIF(@TourThemeId, 0), @ThemeCategoryId, @TourThemeName, @TourThemeNameAr, @IsActive, @ThemeImage)
ON CONFLICT (TourThemeId) DO UPDATE SET ThemeCategoryId = excluded.ThemeCategoryId, TourThemeName = excluded.TourThemeName, TourThemeNameAr = excluded.TourThemeNameAr, IsActive = excluded.IsActive,
  ThemeImage = excluded.ThemeImage;

-- procedure: DeleteTourThemeMaster
UPDATE TourThemeMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TourThemeId = @TourThemeId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM TourThemeMaster WHERE TourThemeId = @TourThemeId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITourCityMaster
SELECT * FROM ITourCityMaster
WHERE (IFNULL(@TourCityMasterId, 0) = 0 OR TourCityMasterId = @TourCityMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY TourCityMasterId;

-- procedure: SaveITourCityMaster
INSERT INTO ITourCityMaster (TourCityMasterId, Name, NameAr)
VALUES (NULLIF(@TourCityMasterId, 0), @Name, @NameAr)
ON CONFLICT (TourCityMasterId) DO UPDATE SET Name = excluded.Name, NameAr = excluded.NameAr;
SELECT IIF(IFNULL(@TourCityMasterId, 0) > 0, @TourCityMasterId, (SELECT MAX(TourCityMasterId) FROM ITourCityMaster)) AS TourCityMasterId;

-- procedure: DeleteITourCityMaster
UPDATE ITourCityMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TourCityMasterId = @TourCityMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITourCityMaster WHERE TourCityMasterId = @TourCityMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetITourRegionMaster
SELECT * FROM ITourRegionMaster
WHERE (IFNULL(@TourRegionMasterId, 0) = 0 OR TourRegionMasterId = @TourRegionMasterId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY TourRegionMasterId;

-- procedure: SaveITourRegionMaster
INSERT INTO ITourRegionMaster (TourRegionMasterId, Name, NameAr)
VALUES (NULLIF(@TourRegionMasterId, 0), @Name, @NameAr)
ON CONFLICT (TourRegionMasterId) DO UPDATE SET Name = excluded.Name, NameAr = excluded.NameAr;
SELECT IIF(IFNULL(@TourRegionMasterId, 0) > 0, @TourRegionMasterId, (SELECT MAX(TourRegionMasterId) FROM ITourRegionMaster)) AS TourRegionMasterId;

-- procedure: DeleteITourRegionMaster
UPDATE ITourRegionMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE TourRegionMasterId = @TourRegionMasterId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ITourRegionMaster WHERE TourRegionMasterId = @TourRegionMasterId AND IFNULL(@isOnlyDisable, 0) = 0;

-- procedure: GetThemeCategoryMaster
SELECT * FROM ThemeCategoryMaster
WHERE (IFNULL(@ThemeCategoryId, 0) = 0 OR ThemeCategoryId = @ThemeCategoryId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY ThemeCategoryId;

-- procedure: SaveThemeCategoryMaster
INSERT INTO ThemeCategoryMaster (ThemeCategoryId, ThemeCategoryName, ThemeCategoryNameAr, IsActive)
VALUES (NULLIF(@ThemeCategoryId, 0), @ThemeCategoryName, @ThemeCategoryNameAr, @IsActive)
ON CONFLICT (ThemeCategoryId) DO UPDATE SET ThemeCategoryName = excluded.ThemeCategoryName, ThemeCategoryNameAr = excluded.ThemeCategoryNameAr, IsActive = excluded.IsActive;

-- procedure: DeleteThemeCategoryMaster
UPDATE ThemeCategoryMaster SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE ThemeCategoryId = @ThemeCategoryId AND IFNULL(@isOnlyDisable, 0) = 1;
DELETE FROM ThemeCategoryMaster WHERE ThemeCategoryId = @ThemeCategoryId AND IFNULL(@isOnlyDisable, 0) = 0;
