/// <summary>
/// Pairs a bullet buff with its per-shot chance; GunBuffNomal is the normal buff at chance 1.
/// </summary>
public class GunBuff
{
    public BulletBuff bBuff;
    public float random;

    public static GunBuff GunBuffNomal = new GunBuff().init(BulletBuff.normalBuff, 1);
    public GunBuff init(BulletBuff bBuff, float random)
    {
        this.bBuff = bBuff;
        this.random = random;
        return this;
    }
}
