/*
 * A plain stand-in of the editor-list plug-in's ReorderableAttribute for this project: an attribute
 * that marks a serialized array field. Unity's editor would draw the list as reorderable; here it
 * does nothing.
 */
using System;

namespace SubjectNerd.Utilities
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableAttribute : Attribute
    {
    }
}
