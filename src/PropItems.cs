/*
 * A timed pickup that applies the effect chosen by type on the Update after the player touches it,
 * then hands the object back to the effect manager. If it is never touched, it is removed when its
 * lifetime runs out.
 */
using UnityEngine;

public class PropItems : MonoBehaviour
{
    public PropType type;
    private bool istouch = false;
    /// <summary>
    /// The initial value is 5 seconds, but items that go through init last 50 seconds instead.
    /// </summary>
    private float time_life = 5f;
    // Use this for initialization
    public void init()
    {
        istouch = false;
        time_life = 50f;
    }
    // Update is called once per frame
    void Update()
    {
        if (istouch)
        {
            setAdd();
        }
        else
        {
            // Counts down by the framework's frame time. After init, for example, 50 seconds'
            // worth of frames pass before removal.
            time_life -= FrameworkInit.dTime;
            if (time_life <= 0f)
            {
                remove();
            }
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // Only the first player contact counts, so the effect cannot be queued twice.
        if (istouch) return;
        if (other.tag == "Player")
        {
            istouch = true;
        }
    }
    void setAdd()
    {
        switch (type)
        {
            case PropType.item_addhp:
                LevelControl.Instance.playerObj.setHit_100(10f, 0, null);
                Music.Instance().playOtherSound(SoundName.Heal);
                LevelControl.Instance.playerObj.setOpenEff(player.EFF5_AddHP);
                break;
            case PropType.item_addBullet:
                LevelControl.Instance.playerObj.setAddGunBullet();
                Music.Instance().playOtherSound(SoundName.Pickup);
                LevelControl.Instance.playerObj.setOpenEff(player.EFF6_AddBullet);
                break;
            // The three box cases each add one to a stored count in GameData.itemData, at index 2
            // for grenades, 0 for HP boxes and 1 for missile boxes, and then refresh the HUD
            // counts. Only grenades and HP boxes also call setChengjiu.
            case PropType.item_addGrenades:
                GameData.itemData[2].num += 1;
                Music.Instance().playOtherSound(SoundName.Pickup);
                GameData.setChengjiu(7, 1, 0);
                LevelControl.Instance.playerObj.setOpenEff(player.EFF7_allBox);
                GameHUD.Instance.setItemNum();
                break;
            case PropType.item_addHpBox:
                GameData.itemData[0].num += 1;
                Music.Instance().playOtherSound(SoundName.Pickup);
                GameData.setChengjiu(6, 1, 0);
                LevelControl.Instance.playerObj.setOpenEff(player.EFF7_allBox);
                GameHUD.Instance.setItemNum();
                break;
			case PropType.item_addMissileBox:
				GameData.itemData[1].num += 1;
				Music.Instance().playOtherSound(SoundName.Pickup);
					LevelControl.Instance.playerObj.setOpenEff(player.EFF7_allBox);
				GameHUD.Instance.setItemNum();
				break;
        }
        // Every type, including one that matches no case, ends in removal, so the effect is
        // applied only once per pickup.
        remove();
    }
    void remove()
    {
        EffManager.Instance().remove(this.transform,0f);
    }
}
