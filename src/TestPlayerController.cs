/*
 * Moves the player along the world Z axis from horizontal input and turns it 180° to face the
 * direction of travel. Each frame it picks as target the nearest enemy inside a detection sphere
 * and a view cone. The chosen target is tinted red, and the previous one is reset to white when
 * the choice changes. WingPlaneController reads facingRight and target.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestPlayerController : MonoBehaviour {

	public float speed;

    public float detectRadius;
    public LayerMask enemyMask;
    public float viewAngle;

    public bool facingRight;
    public Transform target;
    private Transform preTarget;
    private Collider[] enemies;
	// Use this for initialization
	void Start () {
        facingRight = true;
        preTarget = target;
	}
	
	// Update is called once per frame
	void Update () {
        float v = Input.GetAxis("Horizontal");
        if (v<0 && facingRight)
        {
            facingRight = !facingRight;
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        if (v>0 && !facingRight)
        {
            facingRight = !facingRight;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        // Movement follows world forward, not the facing rotation, so a left press (v < 0) moves
        // toward −Z.
        transform.position += Vector3.forward * v * speed * Time.deltaTime;
        target = GetMinDistanceEnemy(GetEnemies());
       
        if (target!=null)
        {
            target.GetComponent<Renderer>().material.color = Color.red;
        }

        // preTarget remembers the last tinted target, so only a target that has changed is reset
        // to white.
        if (target!=preTarget)
        {
            if (preTarget!=null)
            {
                preTarget.GetComponent<Renderer>().material.color = Color.white;
            }

            preTarget = target;
        }
       
	}

    public Transform GetTarget()
    {
        return target;
    }
    Transform GetMinDistanceEnemy(List<Transform> enemyList)
    {
        if (enemyList.Count==0)
        {
            return null;
        }
        if (enemyList.Count==1)
        {
            return enemyList[0].transform;
        }
        // Strict > keeps the earliest enemy on ties: distances 5, 3, 3 give index 1.
        float minDis = Vector3.Distance(transform.position, enemyList[0].position);
        int index = 0;
        for (int i=0;i<enemyList.Count;i++ )
        {
            if (minDis > Vector3.Distance(transform.position, enemyList[i].position))
            {
                minDis = Vector3.Distance(transform.position, enemyList[i].position);
                index = i;
            }
        }

        return enemyList[index].transform;
    }

    List<Transform> GetEnemies()
    {
        List<Transform> enemiesList = new List<Transform>();
        // Targets must lie in enemyMask within detectRadius and must have a Renderer, which Update
        // recolors.
        enemies = Physics.OverlapSphere(transform.position, detectRadius, enemyMask);
        if (enemies.Length>0)
        {
            for (int i=0;i<enemies.Length;i++){

                // The cone is viewAngle wide in total: viewAngle 90 accepts enemies within 45° of
                // transform.forward on either side.
                if (Vector3.Angle(transform.forward, enemies[i].transform.position - transform.position) < viewAngle * 0.5)
                {
                    enemiesList.Add(enemies[i].transform);
                }
                   
            }       
        }

        return enemiesList;
    }
}
