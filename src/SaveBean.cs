/*
 * The save records that GameBean keeps one list of each (one entry per skin, knife, gun,
 * achievement, daily task and level); SaveData writes the lists and reads them back.
 */

/// <summary>
/// 皮肤
/// </summary>
public class PifuBean
{
	public int yongyou;//0:未拥有 1:拥有
	public int isNew;
	public int lv;
}

/// <summary>
/// 近战武器
/// </summary>
public class JinzhanBean
{
}

/// <summary>
/// 枪械
/// </summary>
public class QiangxieBean
{
	public int lv;//0-5
	public int zidanNum;//当前弹夹里的子弹
	public int danjiaNum;//备用弹夹
	public int yongyou;//0:未拥有 1:拥有
	public int zhuangbei;//0:未装备 1:装备
	public int isNew;
}

/// <summary>
/// 成就
/// </summary>
public class ChengjiuBean
{
	public float jindu;//进度
	public int lingqu;//0:未领取 1:已领取
}

/// <summary>
/// 每日任务
/// </summary>
public class RenwuBean
{
	public int index;//GameData.renwuData的下标
	public int jindu;//进度
	public int lingqu;//0:未领取 1:已领取
}

/// <summary>
/// 关卡
/// </summary>
public class LevelBean
{
	public int star;//普通难度星级 -1:未开放
	public int starYX;//英雄难度星级 -1:未开放
}
