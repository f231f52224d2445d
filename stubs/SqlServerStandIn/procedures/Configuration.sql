-- SQL Server stand-in: the procedures of 009 Configuration. Configuration types; sections of a type holding
-- key/value rows, read as flat rows (one per key) that the repository folds into sections.
CREATE TABLE IF NOT EXISTS ConfigurationType (IDType INTEGER PRIMARY KEY, ConfigurationType, ConfigurationDesc, IsActive DEFAULT 1,
  CreatedBy);
CREATE TABLE IF NOT EXISTS ConfigurationSettings (IDConfiguration INTEGER PRIMARY KEY, IDType, SectionName, CreatedOn, CreatedBy);
CREATE TABLE IF NOT EXISTS ConfigurationSettingsKeys (IDKey INTEGER PRIMARY KEY, IDConfiguration, CKey, CValue, CDesc);

-- procedure: ConfigurationType_Select
SELECT IDType, ConfigurationType, ConfigurationDesc, IsActive FROM ConfigurationType
WHERE (IFNULL(@IDType, 0) = 0 OR IDType = @IDType) AND (NOT IFNULL(@OnlyActive, 0) OR IsActive = 1)
ORDER BY IDType;

-- procedure: ConfigurationType_InsertUpdate
INSERT INTO ConfigurationType (ConfigurationType, ConfigurationDesc, IsActive, CreatedBy)
SELECT @ConfigurationType, @ConfigurationDesc, @IsActive, @CreatedBy WHERE IFNULL(@IDType, 0) <= 0;
UPDATE ConfigurationType SET ConfigurationType = @ConfigurationType, ConfigurationDesc = @ConfigurationDesc, IsActive = @IsActive,
  CreatedBy = @CreatedBy
WHERE IDType = @IDType;

-- procedure: ConfigurationType_ChangeStatus
UPDATE ConfigurationType SET IsActive = @IsActive, CreatedBy = @CreatedBy WHERE IDType = @IDType;

-- procedure: ConfigurationSettings_InsertUpdate
-- Id 0 inserts the section, else updates it; returns the section id.
INSERT INTO ConfigurationSettings (IDType, SectionName, CreatedOn, CreatedBy)
SELECT @IDType, @SectionName, @CreatedOn, @CreatedBy WHERE IFNULL(@IDConfiguration, 0) <= 0;
UPDATE ConfigurationSettings SET IDType = @IDType, SectionName = @SectionName, CreatedOn = @CreatedOn, CreatedBy = @CreatedBy
WHERE IDConfiguration = @IDConfiguration;
SELECT IDConfiguration FROM ConfigurationSettings
WHERE IDConfiguration = CASE WHEN IFNULL(@IDConfiguration, 0) <= 0 THEN last_insert_rowid() ELSE @IDConfiguration END;

-- procedure: ConfigurationSettingsKeys_InsertUpdate
-- A key with an id is updated, else inserted into the section.
INSERT INTO ConfigurationSettingsKeys (IDConfiguration, CKey, CValue, CDesc)
SELECT @IDConfiguration, @CKey, @CValue, @CDesc WHERE IFNULL(@IDKey, 0) <= 0;
UPDATE ConfigurationSettingsKeys SET CKey = @CKey, CValue = @CValue, CDesc = @CDesc
WHERE IDKey = @IDKey AND IDConfiguration = @IDConfiguration;

-- procedure: ConfigurationSettings_Select
-- One row per key; @IDConfiguration 0 = all sections, @Description keeps the sections whose name, type, or a key or
-- value holds it.
SELECT s.IDConfiguration, s.IDType, t.ConfigurationType, t.ConfigurationDesc, s.SectionName, k.IDKey, k.CKey, k.CValue, k.CDesc
FROM ConfigurationSettings s
JOIN ConfigurationSettingsKeys k ON k.IDConfiguration = s.IDConfiguration
LEFT JOIN ConfigurationType t ON t.IDType = s.IDType
WHERE (IFNULL(@IDConfiguration, 0) = 0 OR s.IDConfiguration = @IDConfiguration)
  AND (IFNULL(@Description, '') = '' OR s.SectionName LIKE '%' || @Description || '%' OR t.ConfigurationType LIKE '%' || @Description || '%'
       OR EXISTS (SELECT 1 FROM ConfigurationSettingsKeys m WHERE m.IDConfiguration = s.IDConfiguration
                  AND (m.CKey LIKE '%' || @Description || '%' OR m.CValue LIKE '%' || @Description || '%')))
ORDER BY s.IDConfiguration, k.IDKey;

-- procedure: ConfigurationSettings_Delete
-- A key id deletes that key; 0 deletes the section with its keys.
DELETE FROM ConfigurationSettingsKeys WHERE IDConfiguration = @IDConfiguration AND (IFNULL(@IDKey, 0) <= 0 OR IDKey = @IDKey);
DELETE FROM ConfigurationSettings WHERE IFNULL(@IDKey, 0) <= 0 AND IDConfiguration = @IDConfiguration;
