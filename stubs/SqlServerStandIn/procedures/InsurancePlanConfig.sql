-- SQL Server stand-in: the procedures of 009 InsurancePlanConfig. A row per country and insurance code; a save
-- call writes one code (the row @Id itself when that pair is free, else the country's row of that code, else a
-- new row) and returns its id; a read by id gives that row's country's rows.
CREATE TABLE IF NOT EXISTS InsurancePlanConfig (Id INTEGER PRIMARY KEY, Country, InsuranceCode, IsActive DEFAULT 1, CreatedBy,
  CreatedDate);

-- procedure: SaveInsurancePlanConfig
UPDATE InsurancePlanConfig SET Country = @Country, InsuranceCode = @InsuranceCode, IsActive = @IsActive, CreatedBy = @CreatedBy
WHERE Id = @Id AND NOT EXISTS (SELECT 1 FROM InsurancePlanConfig o
  WHERE o.Country = @Country AND o.InsuranceCode = @InsuranceCode AND o.Id <> @Id);
UPDATE InsurancePlanConfig SET IsActive = @IsActive, CreatedBy = @CreatedBy
WHERE Country = @Country AND InsuranceCode = @InsuranceCode;
INSERT INTO InsurancePlanConfig (Country, InsuranceCode, IsActive, CreatedBy, CreatedDate)
SELECT @Country, @InsuranceCode, @IsActive, @CreatedBy, datetime('now')
WHERE NOT EXISTS (SELECT 1 FROM InsurancePlanConfig WHERE Country = @Country AND InsuranceCode = @InsuranceCode);
SELECT Id FROM InsurancePlanConfig WHERE Country = @Country AND InsuranceCode = @InsuranceCode;

-- procedure: GetAllInsurancePlanConfig
SELECT Id, Country, InsuranceCode, IsActive, CreatedBy, CreatedDate FROM InsurancePlanConfig ORDER BY Country, Id;

-- procedure: GetInsurancePlanConfig
SELECT Id, Country, InsuranceCode, IsActive, CreatedBy, CreatedDate FROM InsurancePlanConfig
WHERE Country = (SELECT Country FROM InsurancePlanConfig WHERE Id = @ID) ORDER BY Id;

-- procedure: DeleteInsurancePlanConfig
DELETE FROM InsurancePlanConfig WHERE Id = @Id;
SELECT changes() AS Count;
