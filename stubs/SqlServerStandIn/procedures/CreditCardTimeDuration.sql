-- SQL Server stand-in: the procedures of 009 CreditCardTimeDuration. The card payment time limit and the
-- non-refundable hotel flag are settings of a payment gateway (PaymentGateway, PaymentGateway.sql, which
-- also gives the display name): PaymentGatewayCreditDuration holds them, one row per gateway, added by the
-- first update of a gateway; nothing in this API adds gateways. @flag 1 lists the gateways whose time limit
-- is set, 3 those whose non-refundable flag is set. An update whose edited gateway id names another gateway
-- clears that gateway's setting (the setting moved).
CREATE TABLE IF NOT EXISTS PaymentGatewayCreditDuration (PaymentGetewayId INTEGER PRIMARY KEY, Time, Note, Active,
  NonRefundableHotel);

-- procedure: SelectPaymentGatewaysForCreditDuration
SELECT PaymentGatewayId, DisplayName FROM PaymentGateway WHERE IFNULL(IsActive, 1) IN (1, '1') ORDER BY PaymentGatewayId;

-- procedure: SelectActiveCreditCardDuration
SELECT d.*, g.DisplayName FROM PaymentGatewayCreditDuration d LEFT JOIN PaymentGateway g ON g.PaymentGatewayId = d.PaymentGetewayId
WHERE (@flag = 1 AND d.Time IS NOT NULL) OR (@flag = 3 AND d.NonRefundableHotel IS NOT NULL)
ORDER BY d.PaymentGetewayId;

-- procedure: SelectCreditCardDurationByID
SELECT g.PaymentGatewayId AS PaymentGetewayId, g.DisplayName, d.Time, d.Note, d.Active, d.NonRefundableHotel
FROM PaymentGateway g LEFT JOIN PaymentGatewayCreditDuration d ON d.PaymentGetewayId = g.PaymentGatewayId
WHERE g.PaymentGatewayId = @PaymentGetewayId;

-- procedure: UpdateCrediCardDuration
INSERT OR IGNORE INTO PaymentGatewayCreditDuration (PaymentGetewayId)
SELECT PaymentGatewayId FROM PaymentGateway WHERE PaymentGatewayId = @PaymentGetewayId;
UPDATE PaymentGatewayCreditDuration SET Time = NULL, Note = NULL, Active = NULL
WHERE PaymentGetewayId = @EditedPaymentGetewayIdFlight AND @EditedPaymentGetewayIdFlight > 0
  AND @EditedPaymentGetewayIdFlight <> @PaymentGetewayId
  AND EXISTS (SELECT 1 FROM PaymentGatewayCreditDuration WHERE PaymentGetewayId = @PaymentGetewayId);
UPDATE PaymentGatewayCreditDuration SET Time = @Time, Note = @Note, Active = @Active WHERE PaymentGetewayId = @PaymentGetewayId;

-- procedure: UpdateCrediCardForNonRefundableHotel
INSERT OR IGNORE INTO PaymentGatewayCreditDuration (PaymentGetewayId)
SELECT PaymentGatewayId FROM PaymentGateway WHERE PaymentGatewayId = @PaymentGetewayId;
UPDATE PaymentGatewayCreditDuration SET NonRefundableHotel = NULL
WHERE PaymentGetewayId = @EditedPaymentGetewayIdHotel AND @EditedPaymentGetewayIdHotel > 0
  AND @EditedPaymentGetewayIdHotel <> @PaymentGetewayId
  AND EXISTS (SELECT 1 FROM PaymentGatewayCreditDuration WHERE PaymentGetewayId = @PaymentGetewayId);
UPDATE PaymentGatewayCreditDuration SET NonRefundableHotel = @NonRefundableHotel WHERE PaymentGetewayId = @PaymentGetewayId;
