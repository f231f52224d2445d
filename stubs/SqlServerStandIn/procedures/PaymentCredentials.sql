-- SQL Server stand-in: the payment gateway credentials of 009 PaymentCredentials.
CREATE TABLE IF NOT EXISTS PaymentCredential (IDPGcred INTEGER PRIMARY KEY, IDPaymetGateway, CredName, AliasName, EncryptionKey,
  ResourcePath, ResourceKeyStorePath, APIKey, APIToken, PGCurrency, PGLocation, MerchantID, PGEndPoint, ReturnURL, SuccessURL,
  ErrorURL, HookUrl, PGVersion, IsActive, CreatedBy DEFAULT 0, ModifiedBy DEFAULT 0, AgencyTopupURL, LimitAmount);

-- procedure: SelectallPaymentCredentialDetails
SELECT * FROM PaymentCredential ORDER BY IDPGcred;

-- procedure: EditPaymentCredential
SELECT * FROM PaymentCredential WHERE IDPGcred = @IDPGcred;

-- procedure: SavePaymentCredentialDetails
-- Id 0 adds the credential (stamped CreatedBy), else updates it (stamped ModifiedBy).
INSERT INTO PaymentCredential (IDPaymetGateway, CredName, AliasName, EncryptionKey, ResourcePath, ResourceKeyStorePath, APIKey, APIToken,
  PGCurrency, PGLocation, MerchantID, PGEndPoint, ReturnURL, SuccessURL, ErrorURL, HookUrl, PGVersion, IsActive, CreatedBy, ModifiedBy,
  AgencyTopupURL, LimitAmount)
SELECT @IDPaymetGateway, @CredName, @AliasName, @EncryptionKey, @ResourcePath, @ResourceKeyStorePath, @APIKey, @APIToken, @PGCurrency,
  @PGLocation, @MerchantID, @PGEndPoint, @ReturnURL, @SuccessURL, @ErrorURL, @HookUrl, @PGVersion, @IsActive, @CreatedBy, @ModifiedBy,
  @AgencyTopupURL, @LimitAmount
WHERE IFNULL(@IDPGcred, 0) = 0;
UPDATE PaymentCredential SET IDPaymetGateway = @IDPaymetGateway, CredName = @CredName, AliasName = @AliasName,
  EncryptionKey = @EncryptionKey, ResourcePath = @ResourcePath, ResourceKeyStorePath = @ResourceKeyStorePath, APIKey = @APIKey,
  APIToken = @APIToken, PGCurrency = @PGCurrency, PGLocation = @PGLocation, MerchantID = @MerchantID, PGEndPoint = @PGEndPoint,
  ReturnURL = @ReturnURL, SuccessURL = @SuccessURL, ErrorURL = @ErrorURL, HookUrl = @HookUrl, PGVersion = @PGVersion,
  IsActive = @IsActive, ModifiedBy = @ModifiedBy, AgencyTopupURL = @AgencyTopupURL, LimitAmount = @LimitAmount
WHERE IFNULL(@IDPGcred, 0) > 0 AND IDPGcred = @IDPGcred;

-- procedure: DeletePaymentCredential
DELETE FROM PaymentCredential WHERE IDPGcred = @IDPGcred;
