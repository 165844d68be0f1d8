using UnityEngine;

public class DestroyGoods : MonoBehaviour
{

    public float DestroyTime;
    float timer;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (LevelControl.isPause || LevelControl.gameState != 0)
        {
            return;
        }

        timer += Time.deltaTime;
        if (timer >= DestroyTime)
        {
            EnemyPool.Instance.BulletPush(gameObject, EnemyBulletType.Boss4BulletHit);
            timer = 0;
        }
    }
}
