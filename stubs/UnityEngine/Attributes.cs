// Stand-in for Unity's script attributes; RequireComponent is honoured by AddComponent, the rest only mark.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { internal Type m_Type; public RequireComponent(Type type) { m_Type = type; } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class HideInInspector : Attribute { }
}
