-- SQL Server stand-in: the procedures of 009 CreditCardTimeDuration. The card payment time limit and the
-- non-refundable hotel flag are settings of a payment gateway: PaymentGatewayCreditDuration holds one row
-- per gateway (id and display name); nothing in this API adds gateways, the updates only change them.
-- @flag 1 lists the gateways whose time limit is set, 3 those whose non-refundable flag is set. An update
-- whose edited gateway id names another gateway clears that gateway's setting (the setting moved).
CREATE TABLE IF NOT EXISTS PaymentGatewayCreditDuration (PaymentGetewayId INTEGER PRIMARY KEY, DisplayName, Time, Note,
  Active, NonRefundableHotel);

-- procedure: SelectPaymentGatewaysForCreditDuration
SELECT PaymentGetewayId, DisplayName FROM PaymentGatewayCreditDuration ORDER BY PaymentGetewayId;

-- procedure: SelectActiveCreditCardDuration
SELECT * FROM PaymentGatewayCreditDuration
WHERE (@flag = 1 AND Time IS NOT NULL) OR (@flag = 3 AND NonRefundableHotel IS NOT NULL)
ORDER BY PaymentGetewayId;

-- procedure: SelectCreditCardDurationByID
SELECT * FROM PaymentGatewayCreditDuration WHERE PaymentGetewayId = @PaymentGetewayId;

-- procedure: UpdateCrediCardDuration
UPDATE PaymentGatewayCreditDuration SET Time = NULL, Note = NULL, Active = NULL
WHERE PaymentGetewayId = @EditedPaymentGetewayIdFlight AND @EditedPaymentGetewayIdFlight > 0
  AND @EditedPaymentGetewayIdFlight <> @PaymentGetewayId
  AND EXISTS (SELECT 1 FROM PaymentGatewayCreditDuration WHERE PaymentGetewayId = @PaymentGetewayId);
UPDATE PaymentGatewayCreditDuration SET Time = @Time, Note = @Note, Active = @Active WHERE PaymentGetewayId = @PaymentGetewayId;

-- procedure: UpdateCrediCardForNonRefundableHotel
UPDATE PaymentGatewayCreditDuration SET NonRefundableHotel = NULL
WHERE PaymentGetewayId = @EditedPaymentGetewayIdHotel AND @EditedPaymentGetewayIdHotel > 0
  AND @EditedPaymentGetewayIdHotel <> @PaymentGetewayId
  AND EXISTS (SELECT 1 FROM PaymentGatewayCreditDuration WHERE PaymentGetewayId = @PaymentGetewayId);
UPDATE PaymentGatewayCreditDuration SET NonRefundableHotel = @NonRefundableHotel WHERE PaymentGetewayId = @PaymentGetewayId;
