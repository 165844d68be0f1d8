/*
 * One class per row of the text tables that GameData.initData reads; GameData fills the fields
 * column by column, so each class holds only what its loader sets and what the game reads back.
 */

/// <summary>
/// 道具 (0:医疗包 1:支援包 2:手雷)
/// </summary>
public class ItemData
{
	public string name;
	public string info;
	public int type;
	public int id;
	public int useType;
	public int useNum;
	/// <summary>
	/// 拥有数量(存档)
	/// </summary>
	public int num;
}

/// <summary>
/// 在线奖励
/// </summary>
public class ZaixianjiangliData
{
	public string name;
	public int type;//0:金币 1:钻石 2:道具
	public int jilv;//概率
	public int num;
}

/// <summary>
/// 每日任务
/// </summary>
public class RenwuData
{
	public string name;
	public string info;
	public int type;//0:银质评价 1:金质评价 2:升级枪械 3:击败首领
	public int id;
	public int xuqiu;//需求
	public int jiangliType;//0:金币 1:钻石
	public int jiangliID;
	public int jiangliNum;
}

/// <summary>
/// 成就
/// </summary>
public class ChengjiuData
{
	public string name;
	public string info;
	public int type;
	public int id;
	public float xuqiu;//需求
	public int jiangliType;//0:金币 1:钻石
	public int jiangliID;
	public int jiangliNum;
}

/// <summary>
/// 金币商店
/// </summary>
public class GoldData
{
	public int num;
	public int price;
	public int tuijian;//推荐
	public string info;
}

/// <summary>
/// 钻石商店
/// </summary>
public class DiamondData
{
	public int num;
	public int price;
	public int tuijian;//推荐
	public string info;
}

/// <summary>
/// 关卡
/// </summary>
public class LevelData
{
	public string name;
	public string info;
	public int type;//目标类型 0:消灭怪物 1:找宝箱 2:坚持 3:消灭通缉怪 4:限时找终点 5:击杀首领
	public int power;//开放战力
	public int zhang;//章(从0开始)
	public int jie;//节(从0开始)
	public int mubiao;//目标数
}

/// <summary>
/// 皮肤(角色)
/// </summary>
public class PifuData
{
	public string name;
	public string info;
	public int pinzhi;//品质
	public int[] addType;//加点类型,GameData.addType的下标
	public int[,] addNum;//[加点,等级]
	public int[] upPrice;
	public int buyType;//0:金币 1:钻石
	public int buyPrice;
	public int upPriceType;//0:金币 1:钻石
	public int[] power;

	/// <summary>
	/// 加点类型type在lv级的数值,没有这个加点就是0
	/// </summary>
	int getAdd(int type, int lv){
		for (int i = 0; i < addType.Length; i++) {
			if (addType [i] == type) {
				return addNum [i, lv];
			}
		}
		return 0;
	}

	/// <summary>
	/// 生命值
	/// </summary>
	public int getHP(int lv){
		return getAdd (0, lv);
	}

	/// <summary>
	/// 手雷伤害
	/// </summary>
	public int getBombAtk(int lv){
		return getAdd (1, lv);
	}

	/// <summary>
	/// 机甲伤害加成(百分比)
	/// </summary>
	public int getPetAddAtk_100(int lv){
		return getAdd (2, lv);
	}

	/// <summary>
	/// 近战伤害加成(百分比)
	/// </summary>
	public int getKnifeAddAtk_100(int lv){
		return getAdd (3, lv);
	}

	/// <summary>
	/// 血包加成(百分比)
	/// </summary>
	public int getHpBoxAddHp_100(int lv){
		return getAdd (4, lv);
	}
}

/// <summary>
/// 近战武器
/// </summary>
public class JinzhanData
{
	public string name;
	public string info;
	public int pinzhi;
	public int[] att;//每级伤害
	public int texing;
	public int[] upPrice;
	public int buyType;
	public int buyPrice;
	public int crit;
	public int upPriceType;
	public int[] power;

	/// <summary>
	/// lv级的伤害
	/// </summary>
	public int getAtk(int lv){
		return att [lv];
	}
}

/// <summary>
/// 枪械
/// </summary>
public class QiangxieData
{
	public string name;
	public string info;
	public int pinzhi;
	public int[] att;//每级伤害
	public string texing;//特性
	public int[] upPrice;//每级升级价格
	public float shesu;//射速
	public int buyType;//0:金币 1:钻石
	public int buyPrice;
	public int crit;
	public int upPriceType;//0:金币 1:钻石
	public int[] power;//每级战力
	public int[] zidanMax;//每级弹夹容量
	/// <summary>
	/// 备用弹夹上限(表里没有这一列)
	/// </summary>
	public int danjiaMax;
	/// <summary>
	/// 弹夹价格(表里没有这一列)
	/// </summary>
	public int danjiaPrice;
}

/// <summary>
/// 抽奖
/// </summary>
public class ChoujiangData
{
	public int type;
	public int id;
	public int num;
	public int jilv;
}

/// <summary>
/// 神秘奖励
/// </summary>
public class ShenmijiangliData
{
	public int type;
	public int id;
	public string info;
	public int num;
}

/// <summary>
/// 签到
/// </summary>
public class QiandaoData
{
	public int type;
	public int num;
}

/// <summary>
/// 连续签到
/// </summary>
public class LianxuqiandaoData
{
	public int type;
	public int num;
}

/// <summary>
/// 战斗胜利抽奖 第一张(每章一个ID和数量)
/// </summary>
public class Choujiang1Data
{
	public int zhang1ID;
	public int zhang2ID;
	public int zhang3ID;
	public int zhang4ID;
	public int[] zhang1Num;
	public int[] zhang2Num;
	public int[] zhang3Num;
	public int[] zhang4Num;
}

/// <summary>
/// 战斗胜利抽奖 2-8张
/// </summary>
public class Choujiang2Data
{
	public int id;
	public int pinzhi;
	public int jiazhi;//价值
}

/// <summary>
/// 邮件
/// </summary>
public class MailData
{
	public int id;
	public string title;
	public string content;
	public int type;//奖励类型
	public int num;//奖励数量
}
