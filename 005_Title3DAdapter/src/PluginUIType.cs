/*
 * Lists plugin UI control kinds, numbered implicitly from zero in declared order.
 */
using System;

namespace Title3DAdapter
{
    public enum PluginUIType
    {
        Enum,
        Int,
        Double,
        Bool,
        IntLimit,
        AddObject,
        RemoveObject,
    }
}
