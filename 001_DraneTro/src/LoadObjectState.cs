using System;

namespace DraneTro
{
    /// <summary>
    /// Loading can be combined with Value or Error; Undefined is no flag at all.
    /// </summary>
    [Flags]
    public enum LoadObjectState
    {
        Undefined = 0,
        Loading = 1,
        Value = 2,
        Error = 4,
    }
}
