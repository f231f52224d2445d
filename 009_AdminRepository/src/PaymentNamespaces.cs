/*
 * Declares the Admin.Data and Admin.Repository.Workspace namespaces that the payment gateway and
 * payment gateway settings repositories import. They hold no types: those repositories reach the
 * database only through IDbConnectionFactory (Admin.Repository.Connection) and RowAccess.
 */
namespace Admin.Data
{
}

namespace Admin.Repository.Workspace
{
}
