/*
 * Reads five tab-separated text tables into static lists: gun and liaoJi stat rows, knife buff
 * rows, and two attack tables. Each table's first row is skipped as a header, and every later row
 * becomes one entry, so an entry's list index is its row number minus one. BulletMaker relies on
 * that index when it reads gunMaker[gunID] and gunATK[gunID][level]. Gun and knife rows share one
 * buff-cell format, parsed by getGunBuff.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One parsed gun row; gunBuff always holds at least one entry, the shared GunBuffNomal when the
/// row lists no buffs.
/// </summary>
public class GunMakerBaseData
{
    public int iconID;//使子弹的icon
    public int atk;
    public float atkLvAdd;
    public float time_fire;
    public float speed;
    public int gunType;//枪类型0冲锋枪 1手枪 2霰弹枪 3机枪
    public int onceFireNum;
    public float time_onceFireOver;
    public float range_onceFirefire;
    public List<GunBuff> gunBuff = new List<GunBuff>();

    public int range_BaoJi;
    public float reloadTime;
}

public class KnifeBaseBuff
{
    public int id;
    public List<GunBuff> gunBuff = new List<GunBuff>();
}

public class BulletData
{

    public static List<GunMakerBaseData> gunMaker = new List<GunMakerBaseData>();
    public static List<GunMakerBaseData> liaoJiMaker = new List<GunMakerBaseData>();
    public static List<KnifeBaseBuff> knifeBuff = new List<KnifeBaseBuff>();

    /// <summary>
    /// Each row is one float per column; BulletMaker picks the row by gun id and the column by gun
    /// level.
    /// </summary>
    public static List<float[]> gunATK = new List<float[]>();
    public static List<float[]> liaojiATK = new List<float[]>();

    /// <summary>
    /// The lists are appended to and never cleared, so a second call adds another copy of every row
    /// after the first set.
    /// </summary>
    public static void load()
    {

        string[] gunMaker_s = MyTools.splitTxt(MyTools.loadTxt("gunMakers"));
        for (int i = 1; i < gunMaker_s.Length; i++)
        {
            gunMaker.Add(getData(gunMaker_s[i]));
        }

        string[] liaoJiMaker_s = MyTools.splitTxt(MyTools.loadTxt("liaoJiMaker"));
        for (int i = 1; i < liaoJiMaker_s.Length; i++)
        {
            liaoJiMaker.Add(getData(liaoJiMaker_s[i]));
        }

        string[] knifeMaker_s = MyTools.splitTxt(MyTools.loadTxt("knifeMaker"));
        for (int i = 1; i < knifeMaker_s.Length; i++)
        {
            knifeBuff.Add(getKnifeBuff(knifeMaker_s[i]));
        }

        string[] gunATKs = MyTools.splitTxt(MyTools.loadTxt("gunAtks"));
        for (int i = 1; i < gunATKs.Length; i++)
        {
            gunATK.Add(getATKS(gunATKs[i]));
        }

        string[] liaoJiATKs = MyTools.splitTxt(MyTools.loadTxt("liaoJiAtks"));
        for (int i = 1; i < liaoJiATKs.Length; i++)
        {
            liaojiATK.Add(getATKS(liaoJiATKs[i]));
        }
    }

    private static float[] getATKS(string data)
    {
        // Every tab-separated cell must parse as a float; Trim removes edge whitespace first, so a
        // trailing tab adds no empty cell.
        string[] datas = data.Trim().Split('\t');

        float[] result = new float[datas.Length];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = float.Parse(datas[i], CultureInfo.InvariantCulture);
        }

        return result;
    }

    private static GunMakerBaseData getData(string data)
    {
        GunMakerBaseData result = new GunMakerBaseData();
        // Column 0 is not read here; columns 1 to 12 must all be present, or indexing past the end
        // throws IndexOutOfRangeException.
        string[] datas = data.Trim().Split('\t');
        result.iconID = int.Parse(datas[1]);
        result.atk = int.Parse(datas[2]);
        result.atkLvAdd = float.Parse(datas[3], CultureInfo.InvariantCulture);
        result.time_fire = float.Parse(datas[4], CultureInfo.InvariantCulture);
        result.speed = float.Parse(datas[5], CultureInfo.InvariantCulture);
        result.gunType = int.Parse(datas[6]);
        result.onceFireNum = int.Parse(datas[7]);
        result.time_onceFireOver = float.Parse(datas[8], CultureInfo.InvariantCulture);
        result.range_onceFirefire = float.Parse(datas[9], CultureInfo.InvariantCulture);
        // Cell 10 is either -1 for no buffs or several entries joined by ';'.
        if (!datas[10].Equals("-1"))
        {
            string[] gunBuffs = datas[10].Trim().Split(';');
            for (int j = 0; j < gunBuffs.Length; j++)
            {
                result.gunBuff.Add(getGunBuff(gunBuffs[j]));
            }
        }
        else
        {
            result.gunBuff.Add(GunBuff.GunBuffNomal);
        }

        result.range_BaoJi = int.Parse(datas[11]);
        result.reloadTime = float.Parse(datas[12], CultureInfo.InvariantCulture);

        return result;
    }

    private static KnifeBaseBuff getKnifeBuff(string data)
    {
        KnifeBaseBuff result = new KnifeBaseBuff();
        string[] datas = data.Trim().Split('\t');
        // Knife rows keep the id in column 0 and use the same buff-cell format in column 1.
        result.id = int.Parse(datas[0]);
        if (!datas[1].Equals("-1"))
        {
            string[] gunBuffs = datas[1].Trim().Split(';');
            for (int j = 0; j < gunBuffs.Length; j++)
            {
                result.gunBuff.Add(getGunBuff(gunBuffs[j]));
            }
        }
        else
        {
            result.gunBuff.Add(GunBuff.GunBuffNomal);
        }
        return result;
    }
    private static GunBuff getGunBuff(string data)
    {
        GunBuff gunBuff_ = new GunBuff();
        // An entry reads type,value,time,timeCount>chance. For example, 3,5,2,2>0.3 becomes a fire
        // buff with value 5, time 2 and count 2, which BulletMaker applies to about 30% of shots.
        string[] gunBuff = data.Trim().Split('>');

        gunBuff_.bBuff = new BulletBuff();

        string[] bBuff = gunBuff[0].Trim().Split(',');
        gunBuff_.bBuff.init(getBType(int.Parse(bBuff[0])), float.Parse(bBuff[1], CultureInfo.InvariantCulture), float.Parse(bBuff[2], CultureInfo.InvariantCulture),float.Parse(bBuff[3], CultureInfo.InvariantCulture));
        gunBuff_.random = float.Parse(gunBuff[1], CultureInfo.InvariantCulture);
        return gunBuff_;
    }

    /// <summary>
    /// Codes 0 to 14 map in enum order; any other code, such as 15, gives normal, so formerBullet
    /// is never produced from the tables.
    /// </summary>
    private static BulletType getBType(int value)
    {
        BulletType result = BulletType.normal;
        switch (value)
        {
            case 0:
                result = BulletType.normal;
                break;
            case 1:
                result = BulletType.beatback;
                break;
            case 2:
                result = BulletType.ice;
                break;
            case 3:
                result = BulletType.fire;
                break;
            case 4:
                result = BulletType.kill;
                break;
            case 5:
                result = BulletType.doubleatk;
                break;
            case 6:
                result = BulletType.suckblood;
                break;
            case 7:
                result = BulletType.penetrate;
                break;
            case 8:
                result = BulletType.bomb;
                break;
            case 9:
                result = BulletType.lockon;
                break;
            case 10:
                result = BulletType.split;
                break;
            case 11:
                result = BulletType.toxin;
                break;
            case 12:
                result = BulletType.laser;
                break;
            case 13:
                result = BulletType.addAtk;
                break;
            case 14:
                result = BulletType.addHp;
                break;
        }
        return result;
    }
    /*iconID:使子弹的icon
    atk:基础伤害
    atkLvAdd:攻击等级IPLV的加成
    time_fire：射速
    speed:子弹速度
    gunType
    onceFireNum:单发子弹个数
    time_onceFireOver:单发射击时间循环（单发射击的每两枪之间的时间）
    range_onceFirefire:循环内子弹夹角
    gunBuff:枪支效果*/
}
