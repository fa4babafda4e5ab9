// Stand-in for Unity's RequireComponent attribute: AddComponent adds the required component first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }
}
