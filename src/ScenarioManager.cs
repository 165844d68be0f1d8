/*
 * Runs the story steps: ShowDialogScenario plays one scene of the Scenario table through a reused
 * ScenarioDialog, and ShowClickScenario brings one UI element in front of the click mask through
 * ScenarioConstraintClick. Both open the scenario canvas, which they close again when done. The
 * coroutines run on this object, so it stays active while the canvas comes and goes.
 */
using UnityEngine;

public delegate void ScenarioDele();

public delegate bool IsInput();

//剧情管理
public class ScenarioManager : MonoBehaviour {
    public static ScenarioManager _Instance;
    //剧情画布
    public GameObject canvas;
    //对话模块
    public DialogModule[] dialogModule;
    //限制点击的遮罩
    public Transform clickMask;

    private LoadScenarioContent loadContent = new LoadScenarioContent();
    private ScenarioDialog dialog;
    private ScenarioConstraintClick constraintClick;
    //是否在限制点击中
    private bool isClick;

    void Awake() {
        _Instance = this;
    }

    //显示对话剧情，结束后执行dele
    public void ShowDialogScenario(int id, ScenarioDele dele) {
        ScenarioContentInfo sci = loadContent.SciList().Find(s => s.id == id);
        if (dialog == null) {
            dialog = new ScenarioDialog(sci, dialogModule, dele);
        } else if (dialog.IsEnd()) {
            //上一段对话还没结束
            return;
        } else {
            dialog.Init(sci, dele);
        }
        canvas.SetActive(true);
        dialog.Execute();
    }

    //只能点击tran，点击后执行dele
    public void ShowClickScenario(Transform tran, ScenarioDele dele) {
        if (constraintClick == null) {
            constraintClick = new ScenarioConstraintClick(clickMask);
        }
        canvas.SetActive(true);
        isClick = true;
        constraintClick.ShowConstraintClick(tran, () => {
            isClick = false;
            if (dele != null) {
                dele();
            }
        });
    }

    //关闭限制点击
    public void CloseClickScenario() {
        if (isClick) {
            constraintClick.CloseConstraintClick();
        }
    }
}
