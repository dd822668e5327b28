/*
 * Plain stand-in of the Unity engine for this project: ScriptableObject, a data asset. The host
 * makes the project's assets in code with CreateInstance and fills their fields.
 */
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T asset = (T)System.Activator.CreateInstance(typeof(T), true);
            asset.name = typeof(T).Name;
            return asset;
        }
    }
}
