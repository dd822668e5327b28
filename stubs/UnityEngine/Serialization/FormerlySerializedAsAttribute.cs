/*
 * Plain stand-in of UnityEngine.Serialization for this project: FormerlySerializedAs, which only
 * marks a field with its old name. There is no saved data here to read old names from.
 */
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
