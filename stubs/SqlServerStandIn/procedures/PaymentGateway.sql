-- SQL Server stand-in: the payment gateways of 009 PaymentGateway (and the agency form's gateway picker,
-- 009 Agency). Nothing in the API adds gateways: seed rows.
CREATE TABLE IF NOT EXISTS PaymentGateway (PaymentGatewayId INTEGER PRIMARY KEY, Name, DisplayName, IsActive DEFAULT 1,
  IsActiveForAgencyTopUp DEFAULT 0, IsActiveForDirectPayment DEFAULT 0);

-- procedure: SelectActivePaymentGatewayDetails
-- @SearchQuery is the filter text " Where IsActive=1 " that the caller always sends.
SELECT PaymentGatewayId, Name, DisplayName, IFNULL(IsActive, 1) AS IsActive, IFNULL(IsActiveForAgencyTopUp, 0) AS IsActiveForAgencyTopUp,
       IFNULL(IsActiveForDirectPayment, 0) AS IsActiveForDirectPayment
FROM PaymentGateway WHERE IFNULL(IsActive, 1) IN (1, '1') ORDER BY Name;

-- procedure: UpdatePaymentGatewayDetailsForAgencyTopUpAndDirectPay
UPDATE PaymentGateway SET IsActiveForAgencyTopUp = @IsActiveForAgencyTopUp, IsActiveForDirectPayment = @IsActiveForDirectPayment
WHERE PaymentGatewayId = @PaymentGatewayId;

-- procedure: SelectPaymentGatewayDetails
SELECT PaymentGatewayId, Name, DisplayName FROM PaymentGateway WHERE IFNULL(IsActive, 1) IN (1, '1') ORDER BY Name;
