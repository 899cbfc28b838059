namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The member the compiler calls for an array slice such as <c>cells[1..]</c>, missing from net48.
    /// </summary>
    internal static class RuntimeHelpers
    {
        public static T[] GetSubArray<T>(T[] array, Range range)
        {
            var (offset, length) = range.GetOffsetAndLength(array.Length);
            var result = new T[length];
            Array.Copy(array, offset, result, 0, length);
            return result;
        }
    }
}
