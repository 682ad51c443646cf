using System;

namespace DataStore
{
    /// <summary>
    /// Application GUIDs written into the file header of a data file.
    /// </summary>
    public static class DataFileAccess
    {
        public static readonly Guid ScopeEdaq = new Guid("3C9E2A41-7D5B-4F08-9B6E-2A1F5C8D4E70");
    }
}
