/*
 * Declares the Admin.DataTypes.Filters namespace that the transport tabs repository imports. It
 * holds no types: the list filters that repository and its neighbours use live in Admin.DTO.
 */
namespace Admin.DataTypes.Filters
{
}
