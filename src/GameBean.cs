/*
 * Fills static lists with one default bean per row of the matching GameData table (pifuBean,
 * jinzhanBean, qiangxieBean, chengjiuBean, levelBean). It then picks three distinct random renwu
 * tasks, and reads saved data only after all the lists are filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBean : MonoBehaviour{

    public static List<PifuBean> pifuBean = new List<PifuBean>();
    public static List<JinzhanBean> jinzhanBean = new List<JinzhanBean>();
    public static List<QiangxieBean> qiangxieBean = new List<QiangxieBean>();
    public static List<ChengjiuBean> chengjiuBean = new List<ChengjiuBean>();
    public static List<RenwuBean> renwuBean = new List<RenwuBean>();
    public static List<LevelBean> levelBean = new List<LevelBean>();
    private static GameBean _instance;
    
    public static GameBean Instance
    {
        get
        {
            // Creates an instance lazily if no component has registered one in Awake.
            if (_instance == null)
            {
                _instance = new GameBean();
            }
            return _instance;
        }
    }

	public void Awake () 
	{
        // Any later GameBean destroys its own GameObject and returns, so the static lists are not
        // filled a second time.
        if (_instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        _instance = this;
        init();
	}

    //初始化
    private void init()
    {
        newHero();
        newJinzhan();
        newQiangxie();
        newChengjiu();
        newLevel();
        initRenwu();
        // Runs after every list has been built and the tasks have been picked.
        SaveData.read();

    }

    // 角色角色皮肤
    private void newHero()
    {
		// Bean i sits at the same index as row i of GameData.pifuData, so the list and the table
		// line up by position.
		for (int i = 0; i < GameData.pifuData.Count; i++)
        {
            PifuBean pifuBeans= new PifuBean();
            pifuBean.Add(pifuBeans);
        }
        Debug.Log("主角bean长度============="+pifuBean.Count);
    }

    //角色近战武器
    private void newJinzhan()
    {
        for (int i = 0; i < GameData.jinzhanData.Count; i++)
        {
            JinzhanBean jinzhanBeans = new JinzhanBean();
            jinzhanBean.Add(jinzhanBeans);
        }
        Debug.Log("近战bean长度=============" + jinzhanBean.Count);
    }

    //枪械
    private void newQiangxie()
    {
        for (int i = 0; i < GameData.qiangxieData.Count; i++)
        {
            QiangxieBean qiangxieBeans = new QiangxieBean();
            qiangxieBean.Add(qiangxieBeans);
        }
        Debug.Log("枪械bean长度=============" + qiangxieBean.Count);
    }

    private void newChengjiu()
    {
        for (int i = 0; i < GameData.chengjiuData.Count; i++)
        {
            ChengjiuBean chengjiuBeans = new ChengjiuBean();
            chengjiuBean.Add(chengjiuBeans);
        }
        Debug.Log("成就bean长度=============" + chengjiuBean.Count);
    }

    private void newLevel()
    {
        for (int i = 0; i < GameData.levelData.Count; i++)
        {
            LevelBean levelBeans = new LevelBean();
            // Both star fields start at -1 instead of 0, unlike the other beans, which keep their
            // defaults.
            levelBeans.star = -1;
            levelBeans.starYX = -1;
            levelBean.Add(levelBeans);
        }
        Debug.Log("关卡bean长度=============" + levelBean.Count);
    }

    /// <summary>
    /// Clears renwuBean and draws random indices into GameData.renwuData until it holds three
    /// distinct ones, each starting with jindu and lingqu at 0. For example, draws 4, 4, 1, 7 keep
    /// 4, 1 and 7, and the repeated 4 is skipped. The loop ends only when three distinct indices
    /// exist, so renwuData needs at least three rows.
    /// </summary>
    public static void initRenwu()
    {
        renwuBean.Clear();

        System.Random rd = new System.Random();

        while(true)
        {
            int index = rd.Next (0, GameData.renwuData.Count);
            // The first draw needs no duplicate check because the list is still empty.
            if(renwuBean.Count == 0)
            {
                RenwuBean renwuBeans = new RenwuBean ();
                renwuBeans.index = index;
                renwuBeans.jindu = 0;
                renwuBeans.lingqu = 0;
                renwuBean.Add(renwuBeans);
            }
            else
            {
                bool isRenwu = false;

                for(int i = 0;i< renwuBean.Count; i++)
                {
                    if(renwuBean[i].index == index)
                    {
                        isRenwu = true;
                        break;
                    }
                }

                if(!isRenwu)
                {
                    RenwuBean renwuBeans = new RenwuBean ();
                    renwuBeans.index = index;
                    renwuBeans.jindu = 0;
                    renwuBeans.lingqu = 0;
                    renwuBean.Add(renwuBeans);
                }
            }

            // At most one task is added per pass, so the list stops at exactly three.
            if(renwuBean.Count >= 3)
            {
                for(int i = 0; i < renwuBean.Count; i++)
                {
                    Debug.Log("任务index======"+renwuBean[i].index);
                }
                break;
            }
        }
    }
}
