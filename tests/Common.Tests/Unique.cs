using System;

namespace Common.Tests
{
    /// <summary>
    /// Links and names that no other test uses, since the stores and caches live for the whole run.
    /// </summary>
    internal static class Unique
    {
        public static string Name(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
    }
}
