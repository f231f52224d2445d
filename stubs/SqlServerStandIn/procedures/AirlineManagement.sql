-- SQL Server stand-in: the procedures of 009 AirlineManagement. The airline master, keyed by code: a save with
-- flag 'edit' rewrites the row of the original code (@Code), else inserts @AirlineCode.
CREATE TABLE IF NOT EXISTS AirlineMaster (ID INTEGER PRIMARY KEY, Code, Name, AirlineArabic, Logo, IsLcc DEFAULT 0);

-- procedure: CheckAirlineCodeExists
SELECT COUNT(*) FROM AirlineMaster WHERE Code = @Code;

-- procedure: UpdateAirline
INSERT INTO AirlineMaster (Code, Name, AirlineArabic) SELECT @AirlineCode, @Name, @ArabicName WHERE IFNULL(@Flag, '') <> 'edit';
UPDATE AirlineMaster SET Code = @AirlineCode, Name = @Name, AirlineArabic = @ArabicName WHERE @Flag = 'edit' AND Code = @Code;

-- procedure: deleteAirline
DELETE FROM AirlineMaster WHERE Code = @Code;

-- procedure: SelectAllAirlinesArabicDetails
SELECT ID, Code, Name, AirlineArabic, Logo, IsLcc FROM AirlineMaster ORDER BY Code;
