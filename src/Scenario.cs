/*
 * Base for scripted story steps. ShowText is a coroutine that types each line into a DialogModule
 * one character per 0.1 s and lets a click reveal the rest of the line. It then shows the next
 * arrow and waits for another click. isEndIE turns true once all lines are done, which is how
 * callers wait for it, and isInputDele must be set before ShowText runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

//用与实现剧情的执行
public class Scenario {
    protected bool isEndIE;

    public IsInput isInputDele;

    public virtual void Execute() {
    }
    //显示剧情文字
    public IEnumerator ShowText(List<string> textStr, DialogModule dm) {
        isEndIE = false;
        //因为有可能一句话太长，需要分开来显示
        for (int i = 0; i < textStr.Count; i++) {
            dm.next.SetActive(false);
            bool isTemp = false;
            while (!isTemp)  {
                StringBuilder tempText = new StringBuilder();
                if (textStr[i].Length >= 1) {
                    //对话框字的显示
                    for (int j = 0; j < textStr[i].Length; j++) {
                        tempText.Append(textStr[i][j].ToString());
                        dm.dialogBox.text = tempText.ToString();
                        float timer = 0;
                        while (timer < 0.1f){
                            timer += Time.deltaTime;

                            //当玩家点击了，直接转到下一句
                            if (isInputDele()) {
                                j = textStr[i].Length;
                                dm.dialogBox.text = textStr[i];
                            }
                            yield return null;
                        }
                    }
                }
                isTemp = true;
            }
            if (!dm.next.activeSelf) {
                dm.next.SetActive(true);
            }
            yield return new WaitForSeconds (0.2f);
            //通过点击屏幕进入到下一句话
            while (!isInputDele())  {
                yield return null;
            }
        }
        isEndIE = true;
    }

    //通过名字获取人物的头像
    public Sprite GetSprite(string name){
        string path = "Scenario/Head/" + name;
        return Resources.Load (path, typeof(Sprite)) as Sprite;
    }
}
