-- SQL Server stand-in: the procedures of 009 FeedbackReview. UpdateFeedbackDetails is the soft delete
-- (IsActive 0) and the list shows the active reviews of one language. InsertFeedBackReviewDetails
-- takes the generic upsert on this table, keyed by FeedbackId.
CREATE TABLE IF NOT EXISTS FeedBackReview (
  Id INTEGER PRIMARY KEY AUTOINCREMENT, FeedbackId INTEGER, ReviewerName, ReviewerMessage, ReviewerDate, ReviewerCountry,
  ReviewerLangFlg, IsActive, HomeImage, StarRating, BannerImage, Designation);

-- procedure: SelectFeedBackReviews
SELECT * FROM FeedBackReview WHERE ReviewerLangFlg = @ReviewerLangFlg AND IsActive = 1 ORDER BY FeedbackId;

-- procedure: UpdateFeedbackDetails
UPDATE FeedBackReview SET IsActive = 0 WHERE FeedbackId = @FeedbackId AND IsActive = 1;
