/*
 * Enemy data read from the text tables: EnemyInfo per small enemy, BossInfo per boss, GoldDrop
 * for the coins an enemy drops. StrategyEnemy and StrategyGold read the tables for EnemyControl.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 小怪信息
/// </summary>
public class EnemyInfo
{
	public string name;
	public int id;
	public float attackDis;//攻击距离
	public float moveSpeed;
	public int hp;
	public float attack;
	public float attackSpeed;//攻击间隔(秒)
}

/// <summary>
/// Boss信息
/// </summary>
public class BossInfo
{
	public int id;
	public string name;
	public int hp;
	public float moveSpeed;
	public float attack;
	public float attackInterval;//攻击间隔(秒)
	public float attackDis;//攻击距离
}

/// <summary>
/// 金币掉落
/// </summary>
public class GoldDrop
{
	public int probability;//掉落概率 0-100
	public int minNum;//最少个数
	public int maxNum;//最多个数
	public int unitPrice;//每个金币的价值
}

/// <summary>
/// 读取怪物表
/// </summary>
public class StrategyEnemy
{
	public StrategyEnemy Strategy(){
		return this;
	}

	/// <summary>
	/// 读取小怪表"Enemy",KEY是行号-1,也就是EnemySmall.enemyNumber(敌人预制体的下标)
	/// </summary>
	public IDictionary<int, EnemyInfo> LoadEnemyFun(){
		IDictionary<int, EnemyInfo> enemys = new Dictionary<int, EnemyInfo> ();
		string[] lines = MyTools.splitTxt (MyTools.loadTxt ("Enemy"));
		for (int line = 1; line < lines.Length; line++) {
			string[] content = lines [line].Trim ().Split ('\t');
			EnemyInfo t = new EnemyInfo ();
			t.name = content [0];
			t.id = int.Parse (content [1]);
			t.attackDis = float.Parse (content [2], CultureInfo.InvariantCulture);
			t.moveSpeed = float.Parse (content [3], CultureInfo.InvariantCulture);
			t.hp = int.Parse (content [4]);
			t.attack = float.Parse (content [5], CultureInfo.InvariantCulture);
			t.attackSpeed = float.Parse (content [6], CultureInfo.InvariantCulture);
			enemys.Add (line - 1, t);
		}
		return enemys;
	}

	/// <summary>
	/// 读取Boss表"Boss",一行一个Boss,顺序是关卡5,11,17...47
	/// </summary>
	public BossInfo[] BossStrategy(){
		string[] lines = MyTools.splitTxt (MyTools.loadTxt ("Boss"));
		BossInfo[] bosses = new BossInfo[lines.Length - 1];
		for (int line = 1; line < lines.Length; line++) {
			string[] content = lines [line].Trim ().Split ('\t');
			BossInfo t = new BossInfo ();
			t.id = int.Parse (content [0]);
			t.name = content [1];
			t.hp = int.Parse (content [2]);
			t.moveSpeed = float.Parse (content [3], CultureInfo.InvariantCulture);
			t.attack = float.Parse (content [4], CultureInfo.InvariantCulture);
			t.attackInterval = float.Parse (content [5], CultureInfo.InvariantCulture);
			t.attackDis = float.Parse (content [6], CultureInfo.InvariantCulture);
			bosses [line - 1] = t;
		}
		return bosses;
	}
}

/// <summary>
/// 读取金币掉落表
/// </summary>
public class StrategyGold
{
	public StrategyGold Strategy(){
		return this;
	}

	/// <summary>
	/// 读取"GoldDrop"表的第一行数据
	/// </summary>
	public GoldDrop LoadGoldFun(){
		string[] lines = MyTools.splitTxt (MyTools.loadTxt ("GoldDrop"));
		string[] content = lines [1].Trim ().Split ('\t');
		GoldDrop t = new GoldDrop ();
		t.probability = int.Parse (content [0]);
		t.minNum = int.Parse (content [1]);
		t.maxNum = int.Parse (content [2]);
		t.unitPrice = int.Parse (content [3]);
		return t;
	}
}
