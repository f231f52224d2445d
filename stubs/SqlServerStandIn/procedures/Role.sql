-- SQL Server stand-in: the roles of 009 Role. A role's name and permission ids are the GalvazoRole row that
-- sign-in reads (seed.sql); its description, customer type and accessible roles are kept beside it in
-- GalvazoRoleDetails under the same Id.
CREATE TABLE IF NOT EXISTS GalvazoRoleDetails (Id INTEGER PRIMARY KEY, Description, CustomerTypeId DEFAULT 0, AccessibleRoles);

-- procedure: uspGetGalvazoRole
SELECT r.Id, r.RoleName AS Name, d.Description, r.Permissions, IFNULL(d.CustomerTypeId, 0) AS CustomerTypeId, d.AccessibleRoles
FROM GalvazoRole r LEFT JOIN GalvazoRoleDetails d ON d.Id = r.Id
WHERE @Id IS NULL OR r.Id = @Id
ORDER BY r.Id;

-- procedure: uspInsertGalvazoRole
-- The new role's id comes back in the output @Id.
INSERT INTO GalvazoRole (RoleName, Permissions, IsActive) VALUES (@Name, @Permissions, 1);
INSERT INTO GalvazoRoleDetails (Id, Description, CustomerTypeId, AccessibleRoles)
VALUES (last_insert_rowid(), @Description, @CustomerTypeId, @AccessibleRoles);
SELECT last_insert_rowid() AS Id;

-- procedure: uspUpdateGalvazoRole
UPDATE GalvazoRole SET RoleName = @Name, Permissions = @Permissions WHERE Id = @Id;
INSERT INTO GalvazoRoleDetails (Id, Description, CustomerTypeId, AccessibleRoles)
SELECT @Id, @Description, @CustomerTypeId, @AccessibleRoles WHERE EXISTS (SELECT 1 FROM GalvazoRole WHERE Id = @Id)
ON CONFLICT(Id) DO UPDATE SET Description = excluded.Description, CustomerTypeId = excluded.CustomerTypeId,
  AccessibleRoles = excluded.AccessibleRoles;

-- procedure: uspDeleteGalvazoRole
-- A role that a user holds is not deleted (0 rows).
DELETE FROM GalvazoRole WHERE Id = @Id
  AND NOT EXISTS (SELECT 1 FROM GalvazoUserRole WHERE ',' || REPLACE(IFNULL(Roles, ''), ' ', '') || ',' LIKE '%,' || @Id || ',%');
DELETE FROM GalvazoRoleDetails WHERE Id = @Id AND NOT EXISTS (SELECT 1 FROM GalvazoRole WHERE Id = @Id);

-- procedure: uspUpdatePermission
UPDATE GalvazoRole SET Permissions = @Permissions WHERE Id = @Id;

-- procedure: uspGetGalvazoPermission_new
-- The active permission tree; a null filter is no filter.
SELECT Id, Name, ParentId FROM GalvazoPermissionnew
WHERE IFNULL(IsActive, 1) IN (1, '1') AND (@Id IS NULL OR Id = @Id) AND (@ParentId IS NULL OR ParentId = @ParentId)
ORDER BY CASE WHEN ParentId IS NULL THEN 0 ELSE 1 END, ParentId, Name;

-- procedure: uspGetGalvazoAccessibleRoles
SELECT r.Id, r.RoleName AS Name, d.Description, r.Permissions, IFNULL(d.CustomerTypeId, 0) AS CustomerTypeId, d.AccessibleRoles
FROM GalvazoRole r LEFT JOIN GalvazoRoleDetails d ON d.Id = r.Id
WHERE @CustomerTypeId IS NULL OR IFNULL(d.CustomerTypeId, 0) = @CustomerTypeId
ORDER BY r.Id;

-- procedure: uspGetGalvazoRoleByAgency
-- The roles made for an agency type (customer type).
SELECT r.Id, r.RoleName AS Name, d.Description, r.Permissions, IFNULL(d.CustomerTypeId, 0) AS CustomerTypeId, d.AccessibleRoles
FROM GalvazoRole r LEFT JOIN GalvazoRoleDetails d ON d.Id = r.Id
WHERE @AgencyType IS NULL OR IFNULL(d.CustomerTypeId, 0) = @AgencyType
ORDER BY r.Id;
