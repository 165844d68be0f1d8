// Stands in for UnityEngine.Rigidbody: velocity, gravity and forces, moved each frame against non-trigger colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		Vector3 force;

		// A force acts over the next physics step (mass 1).
		public void AddForce(Vector3 force) { this.force += force; }

		// One step: gravity and forces change the velocity, then the body's solid colliders move by it.
		internal void Integrate(float dt)
		{
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += force * dt;
			force = Vector3.zero;
			var own = new List<Collider>();
			foreach (Collider c in GetComponentsInChildren<Collider>())
				if (c.Live && !c.isTrigger && c.Body == this) own.Add(c);
			Vector3 motion = velocity * dt;
			Vector3 wanted = motion;
			Physics.MoveBody(transform, own.ToArray(), gameObject.layer, ref motion, out bool below);
			if (motion.x != wanted.x) velocity.x = 0f;
			if (motion.y != wanted.y) velocity.y = 0f;
			if (motion.z != wanted.z) velocity.z = 0f;
		}
	}
}
