-- SQL Server stand-in: 009 PackageCountry procedures (package destination countries). The save refuses a name another
-- country holds (-1) and returns the id; the read returns every country, active or not, with its id as text.
CREATE TABLE IF NOT EXISTS PackageCountry (CountryId INTEGER PRIMARY KEY, CountryName, CountryNameArabic, ImageUrl,
  IataBranchID, IsActive DEFAULT 1);

-- procedure: GetPackgeCountries
SELECT CAST(CountryId AS TEXT) AS CountryId, CountryName, CountryNameArabic, ImageUrl, IataBranchID, IsActive
FROM PackageCountry ORDER BY CountryName;

-- procedure: AddCountryPackge
INSERT INTO PackageCountry (CountryId, CountryName, CountryNameArabic, ImageUrl, IataBranchID)
SELECT NULLIF(@countryId, 0), @CountryName, @countryNameArabic, @imageUrl, @IataBranchID
WHERE NOT EXISTS (SELECT 1 FROM PackageCountry WHERE CountryName = @CountryName AND CountryId <> IFNULL(@countryId, 0))
ON CONFLICT (CountryId) DO UPDATE SET CountryName = excluded.CountryName, CountryNameArabic = excluded.CountryNameArabic,
  ImageUrl = excluded.ImageUrl, IataBranchID = excluded.IataBranchID;
-- changes() is 0 when the name was taken, so nothing was written.
SELECT CASE WHEN changes() = 0 THEN -1 WHEN IFNULL(@countryId, 0) > 0 THEN @countryId ELSE last_insert_rowid() END;

-- procedure: DisablePackageCountry
UPDATE PackageCountry SET IsActive = @IsActive WHERE CountryId = @CountryID;
SELECT changes();

-- procedure: DeletePackgeCountry
DELETE FROM PackageCountry WHERE CountryName = @CountryName;
SELECT changes();
