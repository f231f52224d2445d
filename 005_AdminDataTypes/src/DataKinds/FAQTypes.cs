/*
 * FAQ kinds: normal at 0, which is also the default, or route-wise at 1.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum FAQTypes
    {
        [Description("Normal FAQ")]
        FAQ = 0,
        [Description("RouteWise FAQ")]
        RouteWise = 1
    }
}
