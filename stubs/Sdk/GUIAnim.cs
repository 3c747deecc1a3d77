// Stand-in for the GUIAnim UI animation package (GUIAnim and GUIAnimSystem): nothing is drawn, so a
// move brings the element to its shown or hidden state at once, and its end action (wired by the
// scene set-up) runs at the next frame. Written from the game's calls; only what the game uses is here.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GUIAnim : MonoBehaviour
{
    // The end actions the scene set-up wires (in the editor, the element's move-in / move-out
    // end callbacks).
    public UnityEvent onMoveInEnd = new UnityEvent();
    public UnityEvent onMoveOutEnd = new UnityEvent();

    public void MoveIn() { MoveIn(GUIAnimSystem.eGUIMove.Self); }

    public void MoveIn(GUIAnimSystem.eGUIMove move)
    {
        if (!gameObject.activeSelf) gameObject.SetActive(true);
        Move(true, move);
    }

    public void MoveOut() { MoveOut(GUIAnimSystem.eGUIMove.Self); }

    // Leaves the object active; the callers deactivate their panels themselves.
    public void MoveOut(GUIAnimSystem.eGUIMove move) { Move(false, move); }

    void Move(bool moveIn, GUIAnimSystem.eGUIMove move)
    {
        if (move != GUIAnimSystem.eGUIMove.Children) Arrive(moveIn);
        if (move == GUIAnimSystem.eGUIMove.Children || move == GUIAnimSystem.eGUIMove.SelfAndChildren)
            foreach (GUIAnim child in GetComponentsInChildren<GUIAnim>())
                if (child != this) child.Arrive(moveIn);
    }

    // The move ends at the next frame: its end action runs then, if the element still exists.
    void Arrive(bool moveIn)
    {
        GUIAnim anim = this;
        EngineHost.Post(() =>
        {
            if (anim == null || anim.gameObject == null) return;
            UnityEvent end = moveIn ? anim.onMoveInEnd : anim.onMoveOutEnd;
            if (end != null) end.Invoke();
        });
    }
}

public class GUIAnimSystem : MonoBehaviour
{
    public enum eGUIMove { Self, Children, SelfAndChildren, Custom, Last }

    static GUIAnimSystem instance;

    public static GUIAnimSystem Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<GUIAnimSystem>();
            return instance;
        }
    }

    // Sets interactable on every Button under the transform, itself and inactive children included.
    public void EnableButton(Transform trans, bool enable)
    {
        if (trans == null) return;
        foreach (Button button in trans.GetComponentsInChildren<Button>(true)) button.interactable = enable;
    }
}
