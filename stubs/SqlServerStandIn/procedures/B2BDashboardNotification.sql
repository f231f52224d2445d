-- SQL Server stand-in: the procedures of 009 B2BDashboardNotification. A new notice is active; the
-- read takes 0 as "all" and honours @isOnlyActive; the delete procedure deletes, or with
-- @isOnlyDisable flips IsActive. The read names the branch, agency type and agency.
CREATE TABLE IF NOT EXISTS DashBoardNotificaton (
  DashBoardNotificationId INTEGER PRIMARY KEY AUTOINCREMENT, BranchId, AgencyType, AgencyId, NotificationTypeId, Name, NameAr,
  Description, DescriptionAr, Priority, FromDate, ToDate, IsActive DEFAULT 1);
-- The agency (customer) types a notice is aimed at: a lookup nothing in the API writes.
CREATE TABLE IF NOT EXISTS AgencyTypes (AgencyTypeId INTEGER PRIMARY KEY, AgencyTypeName);

-- procedure: GetDashBoardNotificaton
SELECT n.*, b.BranchName, t.AgencyTypeName, a.AgencyName
FROM DashBoardNotificaton n
LEFT JOIN IATABranches b ON b.IATABranchId = n.BranchId
LEFT JOIN AgencyTypes t ON t.AgencyTypeId = n.AgencyType
LEFT JOIN AgencyDetails a ON a.AgencyId = n.AgencyId
WHERE (IFNULL(@DashBoardNotificationId, 0) = 0 OR n.DashBoardNotificationId = @DashBoardNotificationId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR n.IsActive = 1)
ORDER BY n.Priority, n.DashBoardNotificationId;

-- procedure: SaveDashBoardNotificaton
INSERT INTO DashBoardNotificaton (BranchId, AgencyType, AgencyId, NotificationTypeId, Name, NameAr, Description,
  DescriptionAr, Priority, FromDate, ToDate)
SELECT @BranchId, @AgencyType, @AgencyId, @NotificationTypeId, @Name, @NameAr, @Description, @DescriptionAr, @Priority,
  @FromDate, @ToDate
WHERE IFNULL(@DashBoardNotificationId, 0) = 0;
UPDATE DashBoardNotificaton SET BranchId = @BranchId, AgencyType = @AgencyType, AgencyId = @AgencyId,
  NotificationTypeId = @NotificationTypeId, Name = @Name, NameAr = @NameAr, Description = @Description,
  DescriptionAr = @DescriptionAr, Priority = @Priority, FromDate = @FromDate, ToDate = @ToDate
WHERE DashBoardNotificationId = @DashBoardNotificationId;

-- procedure: DeleteDashBoardNotificaton
UPDATE DashBoardNotificaton SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END
WHERE DashBoardNotificationId = @DashBoardNotificationId AND @isOnlyDisable = 1;
DELETE FROM DashBoardNotificaton WHERE DashBoardNotificationId = @DashBoardNotificationId AND IFNULL(@isOnlyDisable, 0) = 0;
