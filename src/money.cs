/*
 * A dropped coin. init stores the amount, clears the flags, sets a 10-second lifetime and launches
 * the rigidbody with a random upward force. After a player touch, each Update spawns a flying HUD
 * coin at the coin's screen position and removes it. Untouched, the coin counts down its lifetime
 * and gets extra downward velocity.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class money : MonoBehaviour {
    private bool istouch = false;
    private bool isMove = true;
    private int moneyNum;
    private float time_life = 3f;
    float offx;
    private float offy;
    private Vector3 v3;

    public Canvas mCanvas;
    public Camera mCamera;
    Vector2 pos;
    public void init(int money)
    {
        moneyNum = money;
        istouch = false;
        isMove=true;
        time_life = 10f;
        // Example: offx 1 and offy 4.5 give an impulse of (100, 450, 0) after the scaling by 100
        // below.
        offy = Random.Range(4f,5f);
        offx = Random.Range(-2f, 2f);
        v3.Set(offx, offy, 0f);
        Rigidbody rb = GetComponent<Rigidbody>();
        // Zeroing the velocity first means the launch does not add to any motion left over from
        // before.
        rb.velocity = Vector3.zero;
        rb.AddForce(v3 * 100f);
    }
    void Update () {
        if (istouch)
        {
            addMoney();
        }
        else { 
            time_life -= FrameworkInit.dTime;
            if (time_life <= 0f)
            {
                remove();
            }
            if (!isMove) return ;
            Rigidbody rb = GetComponent<Rigidbody>();
            // Each frame this subtracts gravity times frame time times 0.3 from the vertical
            // velocity, on top of the rigidbody's own motion.
            rb.velocity = rb.velocity - new Vector3(0f,FrameworkInit.gravity*FrameworkInit.dTime*0.3f,0f);
        }
	}
    void addMoney()
    {
		addFlyMoney();
        Music.Instance().playOtherSound(SoundName.Pickup);
        LevelControl.Instance.playerObj.setOpenEff(player.EFF7_allBox);
        remove();
    }
    public void addFlyMoney()
    {
		// Fetches the canvas and camera on every call instead of relying on the serialized fields.
		mCanvas = GameHUD.Instance.canvas;

		mCamera = LevelControl.Instance.getCamera();
		// Projects the world position to screen space and then into the canvas's local space. If
		// that conversion fails, no flying coin is created, so the amount is never credited, yet
		// the coin is still removed.
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
				mCanvas.transform as RectTransform,mCamera.WorldToScreenPoint(transform.position), mCanvas.worldCamera, 
				out pos))
		{
			GameObject a = EffManager.Instance().getMoneyFly();
			a.transform.SetParent(mCanvas.transform);
			a.transform.localPosition = pos;
			MoneyFly m = a.GetComponent<MoneyFly>();
			m.init(moneyNum);
		}
	}
    void remove()
    {
        EffManager.Instance().remove(transform,0f);
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only the first player contact counts, so one coin cannot pay out twice.
        if (istouch) return;
        if (other.tag == "Player")
        {
            istouch = true;
        }
    }
}
