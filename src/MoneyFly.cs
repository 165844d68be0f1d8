/*
 * Moves a UI coin each frame toward the HUD's money target point and credits its amount once it
 * comes within 0.3 units. The amount defaults to 0 until init sets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyFly : MonoBehaviour
{

    private Vector3 v3_tag;
    private int money;
    // Use this for initialization
    void Start()
    {
        v3_tag = GameHUD.Instance.moneyFly_obj.position;

    }
    public void init(int money)
    {
        this.money = money;
    }
    // Update is called once per frame
    void Update()
    {
        // Lerping by 0.07 covers 7% of the remaining gap per frame, so the coin slows as it nears
        // and only the 0.3 threshold ends the approach.
        transform.position = Vector3.Lerp(transform.position, v3_tag, 0.07f);
        if (Vector3.Distance(transform.position, v3_tag) < 0.3f)
        {
            GameRunSetting.setAddMoney(money);

            transform.SetParent(EffManager.Instance().transform);
            EffManager.Instance().remove(transform,0f);
        }
    }
}
