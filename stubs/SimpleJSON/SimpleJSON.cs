/*
 * A plain stand-in for this project of the namespace SimpleJSON:
 * the game's scripts only name it in a using line, and a namespace with no type does not exist
 * for the compiler, so it holds one internal type that nothing uses. Nothing of the library
 * itself is here.
 */
namespace SimpleJSON
{
    internal static class NamespacePlaceholder
    {
    }
}
