// Stands in for UnityEngine's Renderer, MeshRenderer, SkinnedMeshRenderer and LineRenderer: materials and positions kept, nothing drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];
		bool own;

		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { mats = new[] { value }; own = false; }
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); own = false; }
		}

		// As in Unity, the first use makes this renderer its own copies of the shared materials;
		// materials given through these setters are this renderer's own already.
		public Material material
		{
			get { Own(); return sharedMaterial; }
			set { sharedMaterial = value; own = true; }
		}
		public Material[] materials
		{
			get { Own(); return (Material[])mats.Clone(); }
			set { sharedMaterials = value; own = true; }
		}

		void Own()
		{
			if (own) return;
			own = true;
			for (int i = 0; i < mats.Length; i++)
				if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
		}

		// A copy shares the materials it was made with until it asks for its own.
		protected internal override void OnCloned() { own = false; }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public int positionCount
		{
			get { return positions.Length; }
			set { System.Array.Resize(ref positions, value); }
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) => positions[index];
	}
}
