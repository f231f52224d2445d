-- SQL Server stand-in: the procedures of 009 CustomerReviews. Reviews come from the website, so
-- nothing in the API writes this table; tests and seed files insert its rows.
CREATE TABLE IF NOT EXISTS CustomerReview (
  FeedbackReviewerId INTEGER PRIMARY KEY AUTOINCREMENT, FeedBackReviewerName, FeedBackReviewerMessage, FeedBackReviewerCountry,
  FeedBackReviewerEmail, FeedBackPhoneNumber, IsActive DEFAULT 1, Date);

-- procedure: SelectAllCustomerReview
SELECT * FROM CustomerReview ORDER BY FeedbackReviewerId;

-- procedure: DeleteCustomerReview
DELETE FROM CustomerReview WHERE FeedbackReviewerId = @FeedbackReviewerId;
