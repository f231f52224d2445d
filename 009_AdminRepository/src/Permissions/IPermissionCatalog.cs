/*
 * Maps permission names to int ids and back. IdFor may return null, NamesFor converts many ids at
 * once, and Invalidate takes no arguments.
 */
using System.Collections.Generic;

namespace Admin.Repository.Permissions;

public interface IPermissionCatalog
{
    int? IdFor(string name);

    string NameFor(int id);

    IReadOnlyList<string> NamesFor(IEnumerable<int> ids);

    void Invalidate();
}
