/*
 * Draws a two-point LineRenderer from this object to its first child. Both ends are refreshed
 * every frame, except while paused or outside game state 0.
 */
using UnityEngine;
/// <summary>
/// 桥/吊灯，文件名不是很规范，为了简介，用其他
/// </summary>
public class EnemyChain : MonoBehaviour
{

    private LineRenderer line;

    private Transform start;

    private Transform end;
    // Use this for initialization
    void Start()
    {
        line = GetComponent<LineRenderer>();
        start = transform;
        // The object needs at least one child, which serves as the line's far end.
        end = transform.GetChild(0);

    }

    // Update is called once per frame
    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != 0)
        {
            return;
        }
        line.SetPosition(0, new Vector3(start.position.x, start.position.y, start.position.z));
        line.SetPosition(1, new Vector3(end.position.x, end.position.y, end.position.z));

    }
}
