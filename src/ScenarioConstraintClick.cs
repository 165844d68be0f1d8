/*
 * Brings one UI element to the front so that only it can be clicked. ShowConstraintClick moves the
 * target under the overlay's parent and nests the overlay under the target. CloseConstraintClick
 * undoes both moves, hides the scenario canvas and runs the stored callback once. A target with a
 * Button ends the mode itself when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

//限制玩家只能通过点击完成
public class ScenarioConstraintClick : Scenario {
    private Transform originalParent;//原来的父级
    private Transform clickParent;//点击画面的父级
    private Vector2 tagetPos;
    private Vector3 tagetSize;

    private Transform tagetTran;
    private ScenarioDele clickDele;

    private Button bt;//目标有button，限制只能通过button完成
    public ScenarioConstraintClick(Transform parent) {
        clickParent = parent;
    }

    public void ShowConstraintClick(Transform tran,ScenarioDele action = null) {
        if (tran.GetComponent<Button>() != null)
        {
            bt = tran.GetComponent<Button>();
            bt.onClick.AddListener(CloseConstraintClick);
        }
        clickDele = action;
        originalParent = tran.parent;
        tagetTran = tran;
        tagetPos = (tran as RectTransform).anchoredPosition3D;
        tagetSize = tran.localScale;
        // Reparenting keeps the world placement, so the saved scale and anchored position are
        // applied again afterwards.
        tran.SetParent (clickParent.parent);
        Debug.Log (tagetPos);
        tran.localScale = tagetSize;
        tran.localPosition = Vector3.zero;
        (tran as RectTransform).anchoredPosition = tagetPos;
        clickParent.SetParent (tran);
        clickParent.localScale = new Vector3 (1, 1, 1);
    }

    //关闭点击模式
    public void CloseConstraintClick() {
        // The overlay must leave first, because while it sits under the target its grandparent is
        // its original parent.
        clickParent.SetParent (clickParent.parent.parent);
        tagetTran.SetParent (originalParent);
        (tagetTran as RectTransform).anchoredPosition = tagetPos;
        tagetTran.localScale = tagetSize;
        ScenarioManager._Instance.canvas.SetActive(false);

        if (bt != null) {
            bt.onClick.RemoveListener(CloseConstraintClick);
            bt = null;
        }
        if (clickDele != null) {
            clickDele();
            clickDele = null;
        }
    }
}
