/*
 * Declares the repository namespaces that some repositories import (HomePageVideo and ImageSlides
 * name Admin.Repository.DbCommandExecutor, PushNotification names Admin.Repository.Interfaces,
 * SupplementServices names Admin.Repository.Utilities, TransportTabs names
 * Admin.Repository.InventoryMaster) but that hold no types of their own: those repositories take
 * their helpers (RowAccess) from Admin.Repository and their contracts from their own folders.
 */
namespace Admin.Repository.DbCommandExecutor
{
}

namespace Admin.Repository.Interfaces
{
}

namespace Admin.Repository.Utilities
{
}

namespace Admin.Repository.InventoryMaster
{
}
