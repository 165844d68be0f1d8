/*
 * Holds the four UI parts that a dialogue line is shown through.
 */
using UnityEngine;
using UnityEngine.UI;

//剧情对话模块：对话框、人物名字、头像、下一句提示
[System.Serializable]
public class DialogModule {
    public Text dialogBox;
    public Text personName;
    public Image head;
    public GameObject next;
}
