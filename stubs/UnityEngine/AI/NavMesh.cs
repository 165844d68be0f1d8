// Stands in for the UnityEngine.AI namespace: src/ imports it (enemyTest.cs) but uses nothing from it, so it only has to exist.
namespace UnityEngine.AI
{
	internal static class NavMesh { }
}
