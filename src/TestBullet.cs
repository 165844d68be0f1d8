/*
 * Moves a bullet along its own forward axis at speed units per second, turning toward a set target
 * when homing is on. The bullet is destroyed after 3 seconds or when it touches an Enemy-tagged
 * trigger.
 */
using UnityEngine;

public class TestBullet : MonoBehaviour {

	public float speed;
    private bool isHoming;
    public float damping = 10f;
    private Transform target;

	// Use this for initialization
	void Start () {
        Destroy(gameObject, 3);
	}
    public void SetHomingTrue()
    {
        isHoming = true;
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }
	
	// Update is called once per frame
	void Update () {

        // If the target is destroyed, the bullet keeps flying straight on its last heading.
        if (isHoming && target != null)
        {
            Quaternion look = Quaternion.LookRotation(target.position - transform.position);
            // Slerp by deltaTime × damping turns part of the way each frame: damping 10 at 60 fps
            // closes about a sixth of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * damping);
            transform.position += transform.forward * Time.deltaTime * speed;
        }else
        {
            transform.position += transform.forward * Time.deltaTime * speed;
        }
        
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag=="Enemy")
        {
            Destroy(gameObject);
        }
    }
}
