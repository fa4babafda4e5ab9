// Stand-in for Unity's SerializeField attribute: marks a field the editor sets.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
