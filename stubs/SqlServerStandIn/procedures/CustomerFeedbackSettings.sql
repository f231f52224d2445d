-- SQL Server stand-in: the procedures of 009 CustomerFeedbackSettings. The coupon type is stored as OfferType,
-- the name the read maps; a delete deactivates the row, so the active-only list drops it.
CREATE TABLE IF NOT EXISTS CustomerFeedbackSettings (SettingsID INTEGER PRIMARY KEY, PropertyType, RewardType, OfferType,
  IsActive DEFAULT 1);

-- procedure: InsertCustomerFeedbackSettings
INSERT INTO CustomerFeedbackSettings (PropertyType, RewardType, OfferType) VALUES (@PropertyType, @RewardType, @CouponType);

-- procedure: SelectCustomerFeedbackSettings
SELECT SettingsID, PropertyType, RewardType, OfferType, IsActive FROM CustomerFeedbackSettings
WHERE NOT IFNULL(@IsActive, 0) OR IsActive = 1 ORDER BY SettingsID;

-- procedure: DeleteCustomerFeedbackSettingsByID
UPDATE CustomerFeedbackSettings SET IsActive = 0 WHERE SettingsID = @SettingsID AND IsActive = 1;
