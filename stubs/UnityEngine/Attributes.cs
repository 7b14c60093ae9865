// Stand-in for the Unity engine (UnityEngine): script attributes and SendMessageOptions.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// Ignores the menu name, which Unity uses to list the component.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	internal enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
