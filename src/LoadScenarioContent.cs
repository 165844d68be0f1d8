/*
 * Parses the Scenario text resource into a list of ScenarioContentInfo scenes on the first request
 * and caches that list, so later SciList calls return the same list without parsing again.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadScenarioContent {
    //读取出剧情的内容
    private List<ScenarioContentInfo> sciList;
    public List<ScenarioContentInfo> SciList() {
        if (sciList == null) {
            LoadDialog();
        }
        return sciList;
    }
    //读取剧情
    private void LoadDialog() {
        List<ScenarioContentInfo> tempList = new List<ScenarioContentInfo>();
        string text = MyTools.loadTxt("Scenario");//剧情对话内容按照格式输入
        //分割出各个剧情，格式以连续的-为分隔符
        string temp = "----------------------------------------------";
        // The whole run of dashes is the separator and empty pieces are removed, so a '-' inside a
        // line stays text.
        string[] tempStr = text.Split(new string[] { temp }, System.StringSplitOptions.RemoveEmptyEntries);

        //读取剧情内容
        for (int i = 0; i < tempStr.Length; i++) {
            ScenarioContentInfo sci = new ScenarioContentInfo();
            // Index of the latest speaker entry; while it is -1, text lines have no owner and are
            // dropped.
            int count = -1;
            //按行分
            string[] tempStrs = tempStr[i].Split('\n');
            for (int j = 0; j < tempStrs.Length; j++) {
                //按列分
                string[] textss = tempStrs[j].Split('\t');
                // The field count picks the line type: two fields make the scene header, three
                // make a speaker entry, and anything else is a text line whose trimmed first field
                // joins the latest speaker. For example, "3\tIntro", "Hero\thero\t", "Hi" yields
                // scene 3 with one Hero entry saying "Hi".
                if (textss.Length == 2) {
                    //剧情的id
                    sci.id = int.Parse(textss[0]);
                    //剧情说明
                    sci.explain = textss[1];
                }
                else if (textss.Length == 3) {
                    count++;
                    EveryContentInfo eci = new EveryContentInfo();
                    //人物姓名
                    eci.name = textss[0];
                    //人物头像
                    eci.headPortrait = textss[1];
                    //人物语音，暂定可以为空
                    eci.audioClip = textss[2];
                    sci.contentList.Add(eci);
                }
                else {
                    if (count < sci.contentList.Count && count >= 0 && !string.IsNullOrEmpty(textss[0])) {
                        //对话内容
                        sci.contentList[count].contentTextList.Add(textss[0].Trim());
                    }
                }
            }
            tempList.Add (sci);
        }
        sciList = tempList;
    }

}
