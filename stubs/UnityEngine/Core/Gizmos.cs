// Stands in for UnityEngine.Gizmos (editor drawing: nothing is drawn) and the inspector attributes.
using System;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public readonly string menuName;
		public AddComponentMenu(string menuName) { this.menuName = menuName; }
	}
	// AddComponent adds the named components first when the object lacks them.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Unity's RequireComponent also takes a third required type, but this stub holds at most
		/// two.
		/// </summary>
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
