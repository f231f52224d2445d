-- SQL Server stand-in: the procedures of 009 ResourceKeys. One row per project, resource name, culture and app flag;
-- a save updates that row or inserts it; a delete by id removes the key's rows (all cultures) in the project.
-- Languages are left to the generic GetLanguages (no table: the repository's en/ar default).
CREATE TABLE IF NOT EXISTS Resources (RESOURCE_ID INTEGER PRIMARY KEY, PROJECT_NAME, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME,
  IsAPP DEFAULT 0);

-- procedure: GetResourceForResourceProvider
SELECT RESOURCE_ID, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME, PROJECT_NAME, IsAPP FROM Resources
WHERE PROJECT_NAME = @ProjectName ORDER BY RESOURCE_ID;

-- procedure: updateResource
UPDATE Resources SET RESOURCE_VALUE = @resource_value
WHERE PROJECT_NAME = @PROJECT_NAME AND RESOURCE_NAME = @resource_name AND CULTURE_NAME = @culture_name AND IsAPP = @IsAPP;
INSERT INTO Resources (PROJECT_NAME, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME, IsAPP)
SELECT @PROJECT_NAME, @resource_name, @resource_value, @culture_name, @IsAPP
WHERE NOT EXISTS (SELECT 1 FROM Resources
  WHERE PROJECT_NAME = @PROJECT_NAME AND RESOURCE_NAME = @resource_name AND CULTURE_NAME = @culture_name AND IsAPP = @IsAPP);

-- procedure: DeleteResourceKey
DELETE FROM Resources WHERE PROJECT_NAME = @ProjectName AND EXISTS (SELECT 1 FROM Resources r
  WHERE r.RESOURCE_ID = @ResourceID AND r.PROJECT_NAME = @ProjectName
    AND r.RESOURCE_NAME = Resources.RESOURCE_NAME AND r.IsAPP = Resources.IsAPP);
