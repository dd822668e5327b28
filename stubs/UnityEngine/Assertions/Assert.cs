/*
 * Plain stand-in of UnityEngine.Assertions for this project: the scripts only name the namespace
 * in a using line, so it holds one internal type to exist for the compiler. No assertion is made.
 */
namespace UnityEngine.Assertions
{
    internal static class Assert
    {
    }
}
