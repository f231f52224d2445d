-- SQL Server stand-in: the procedures of 009 B2BDashboardNotification. A new notice is active; the
-- read takes 0 as "all" and honours @isOnlyActive; the delete procedure deletes, or with
-- @isOnlyDisable flips IsActive.
CREATE TABLE IF NOT EXISTS DashBoardNotificaton (
  DashBoardNotificationId INTEGER PRIMARY KEY AUTOINCREMENT, BranchId, AgencyType, AgencyId, NotificationTypeId, Name, NameAr,
  Description, DescriptionAr, Priority, FromDate, ToDate, IsActive DEFAULT 1);

-- procedure: GetDashBoardNotificaton
SELECT * FROM DashBoardNotificaton
WHERE (IFNULL(@DashBoardNotificationId, 0) = 0 OR DashBoardNotificationId = @DashBoardNotificationId)
  AND (IFNULL(@isOnlyActive, 0) = 0 OR IsActive = 1)
ORDER BY Priority, DashBoardNotificationId;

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
