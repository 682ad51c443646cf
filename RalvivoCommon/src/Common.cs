using System;

namespace RalvivoCommon
{
    /// <summary>Marker for classes whose public static Load() registers them with the factory.</summary>
    public interface LoadMyConstructor
    {
    }

    public static class ClassFunctionIDs
    {
        /// <summary>The object value of a global object, one that no channel owns.</summary>
        public const int COLnotMySelf = -99;
    }

    public static class EnumTool<T> where T : struct
    {
        /// <summary>Position of the value in the enum's declaration order, -1 when absent.</summary>
        public static int GetIndexOfEnumValue(T value)
        {
            return Array.IndexOf(Enum.GetValues(typeof(T)), value);
        }
    }
}
