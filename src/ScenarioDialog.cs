/*
 * Plays one scene's dialogue. Execute starts ExecuteIE on the ScenarioManager instance, which
 * opens the modules and then, for each speaker entry, sets portraits and names and runs the
 * inherited ShowText until isEndIE. It then closes the modules, hides the scenario canvas,
 * increments step and runs the callback once. Init swaps in a new scene and callback so the object
 * can be reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//剧情对话
public class ScenarioDialog : Scenario {
    private ScenarioContentInfo sci;
    //执行对话的具体内容一个主角A则一个，AB同时则两个
    private DialogModule[] dm;

    ScenarioDele dialogDele;

    /// <summary>
    /// True while a dialogue runs; Execute ignores calls until ExecuteIE resets it, and IsEnd
    /// returns this flag.
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// Counts finished dialogues.
    /// </summary>
    public int step;

    public ScenarioDialog(ScenarioContentInfo sci,DialogModule[] dm,ScenarioDele action = null) {
        this.sci = sci;
        this.dm = dm;
        isEnd = false;
        this.dialogDele = action;
        isInputDele = IsInputDele;
    }

    public void Init(ScenarioContentInfo sci,ScenarioDele diaDele = null) {
        this.sci = sci;
        this.dialogDele = diaDele;
    }

    //执行
    public override void Execute() {
        if (!isEnd) {
            isEnd = true;
            ScenarioManager._Instance.StartCoroutine (ExecuteIE());
        }
    }

    //执行具体内容
    IEnumerator ExecuteIE() {
        OpenDialogModule ();

        // The inner loop walks every entry and raises j each time, so the outer loop ends after
        // one pass, and an empty contentList goes straight to closing.
        for (int j = 0; j < sci.contentList.Count; ) {
            for (int i = 0; i < sci.contentList.Count; i++) {
                if (dm.Length >= 1) {
                    HeadAssignment(GetSprite(sci.contentList[i].headPortrait), sci.contentList[i].name,i);
                }
                isEndIE = false;
                // Text always goes to the first module's box, whichever module shows the speaker.
                ScenarioManager._Instance.StartCoroutine (ShowText(sci.contentList[i].contentTextList, dm[0]));
                while (!isEndIE) {//假设是多人对话时显示头像同时显示文字
                    yield return null;
                }
                j++;
            }
            yield return null;
        }
        CloseDialogModule();
        ScenarioManager._Instance.canvas.SetActive(false);
        step++;
        isEnd = false;
        // The callback is cleared after it runs, so a later Execute without Init calls none.
        if (dialogDele != null) {
            dialogDele();
            dialogDele = null;
        }
    }

    //关闭用来打开剧情对话的模块
    public void CloseDialogModule() {
        for (int i = 0; i < dm.Length; i++) {
            dm [i].dialogBox.gameObject.SetActive (false);
            dm [i].head.gameObject.SetActive (false);
            dm [i].personName.gameObject.SetActive (false);
        }
    }

    //打开用来对话的剧情模块
    public void OpenDialogModule() {
        for (int i = 0; i < dm.Length; i++) {
            dm [i].dialogBox.gameObject.SetActive (true);
            dm [i].head.gameObject.SetActive (true);
            dm [i].personName.gameObject.SetActive (true);
        }
    }

    //赋值给剧情模块头像
    void HeadAssignment(Sprite sprite,string name,int index) {
        // With one module, the speaker simply takes module 0. With several, an empty module takes
        // the speaker, and if that module is 0, the first entry with a different name fills module
        // 1 in gray. A module already naming the speaker turns white, while the other of the first
        // two turns gray and shows the next entry if that is someone else (a speaker in the last of
        // more than two modules has no next module). For example, with entries A, B, A and empty
        // modules, A fills module 0 and B fills module 1 in gray; then B's turn whitens module 1 and
        // puts A in module 0 in gray.
        if (dm.Length < 1) {
            return;
        }
        if (dm.Length <= 1) {
            dm [0].head.sprite = sprite;
            dm [0].personName.text = name;

            dm [0].head.color = Color.white;
        } else {
            for (int i = 0; i < dm.Length; i++) {
                if (string.IsNullOrEmpty (dm [i].personName.text)) {
                    dm [i].head.sprite = sprite;
                    dm [i].personName.text = name;
                    if (i == 0 && string.IsNullOrEmpty (dm [i + 1].personName.text)) {
                        for (int j = 0; j < sci.contentList.Count; j++) {
                            if (sci.contentList [j].name != name) {
                                dm [i + 1].head.sprite = GetSprite (sci.contentList [j].headPortrait);
                                dm [i + 1].personName.text = sci.contentList [j].name;
                                dm [i + 1].head.color = Color.gray;
                                break;
                            }
                        }
                    }
                    break;
                } else {
                    int count = -1;
                    for (int j = 0; j < dm.Length; j++) {
                        if (dm [j].personName.text == name) {
                            count = j;
                            break;
                        }
                    }
                    if (count != -1) {
                        dm [count].head.color = Color.white;
                        if (count == 1) {
                            if (index + 1 < sci.contentList.Count && sci.contentList [index + 1].name != name) {
                                dm [count - 1].head.sprite = GetSprite (sci.contentList [index + 1].headPortrait);
                                dm [count - 1].personName.text = sci.contentList [index + 1].name;
                            }
                            dm [count - 1].head.color = Color.gray;
                        } else if (count + 1 < dm.Length) {
                            if (index + 1 < sci.contentList.Count && sci.contentList [index + 1].name != name) {
                                dm [count + 1].head.sprite = GetSprite (sci.contentList [index + 1].headPortrait);
                                dm [count + 1].personName.text = sci.contentList [index + 1].name;
                            }
                            dm [count + 1].head.color = Color.gray;
                        }
                    } else {
                        // When no module names the speaker, module i is overwritten with the
                        // speaker in white.
                        dm [i].head.sprite = sprite;
                        dm [i].personName.text = name;
                        dm [i].head.color = Color.white;
                    }
                }
            }
        }
    }

    public bool IsEnd() {
        return isEnd;
    }

    /// <summary>
    /// True only on the frame the left mouse button goes down, so each click counts once.
    /// </summary>
    public bool IsInputDele() {
        if (Input.GetMouseButtonDown (0)) {
            return true;
        }
        return false;
    }

}
