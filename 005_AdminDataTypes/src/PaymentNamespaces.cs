/*
 * Declares the Admin.DataTypes.Order and Admin.DataTypes.PaymentGateway namespaces that the payment
 * gateway and payment gateway settings repositories import. They hold no types: the payment enums
 * those repositories could use (PaymentGatewayTypes, PaymentGatewayApiTypes, PaymentStatus,
 * PaymentMode) live in Admin.DataTypes.DataKinds.
 */
namespace Admin.DataTypes.Order
{
}

namespace Admin.DataTypes.PaymentGateway
{
}
