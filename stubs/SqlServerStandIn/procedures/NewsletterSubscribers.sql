-- SQL Server stand-in: the procedure of 009 NewsletterSubscribers. Subscribers sign up on the website,
-- so nothing in the API writes this table; tests and seed files insert its rows.
CREATE TABLE IF NOT EXISTS NewsLetterSubscribers (Id INTEGER PRIMARY KEY AUTOINCREMENT, email, newsType, date);

-- procedure: SelectAllNewsLetterSubscribers
SELECT email, newsType, date FROM NewsLetterSubscribers ORDER BY date DESC, Id DESC;
