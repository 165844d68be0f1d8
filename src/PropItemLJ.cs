/*
 * A knife pickup that hides every model except the one at showLJIndex. After the player first
 * touches it, it gives the player knife ljID and destroys itself.
 */
using UnityEngine;

public class PropItemLJ : MonoBehaviour
{
    //武器ID
    public int ljID;
	public int showLJIndex;
    [SerializeField]
    public GameObject[] obj;
    private bool istouch = false;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(false);
        }
		obj[showLJIndex].SetActive(true);
    }
    public void LateUpdate()
    {
        if (istouch)
        {
            LevelControl.Instance.playerObj.ChangeKnife(ljID);
            remove();
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Once the flag is set, later contacts are ignored until LateUpdate applies the pickup.
        if (istouch) return;
        if (other.tag == "Player")
        {
            istouch = true;
        }
    }
    void remove()
    {
        Destroy(gameObject);
    }
}
