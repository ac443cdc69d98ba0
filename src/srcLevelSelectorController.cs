/// <summary>
/// Slides the level-group container toward a target x each frame and holds the shared World1 star
/// total. group1 and group2 set the target to 0 or -660 and move UI focus to that group's first
/// button. back returns to the first group and has the camera manager reposition the camera.
/// </summary>
[System.Serializable]
public class srcLevelSelectorController : UnityEngine.MonoBehaviour {
    public int starworld1count;
    public UnityEngine.UI.Text StarCountText;
    public UnityEngine.UI.Text StarCountTextShadow;
    public UnityEngine.GameObject GroupLevelContainer;
    public UnityEngine.GameObject btnW1L1;
    public UnityEngine.GameObject btnW1L2;
    public float GroupLevelContainerPosX;
    public srcLevelSelectorController() {
    }
    public virtual void Start() {
    }
    public virtual void Update() {
        float newX;
        UnityEngine.Vector3 position;
        if (GroupLevelContainerPosX != GroupLevelContainer.transform.localPosition.x) {
            // Moves a share of the gap each frame: at x -660 toward 0 with deltaTime 0.02, factor
            // 0.08 gives -607.2.
            newX = UnityEngine.Mathf.Lerp(GroupLevelContainer.transform.localPosition.x, GroupLevelContainerPosX, 4f * UnityEngine.Time.deltaTime);
            position = GroupLevelContainer.transform.localPosition;
            position.x = newX;
            GroupLevelContainer.transform.localPosition = position;
        }
    }
    public virtual void group1() {
        GroupLevelContainerPosX = 0;
        UnityEngine.GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(btnW1L1);
    }
    public virtual void group2() {
        GroupLevelContainerPosX = -660;
        UnityEngine.GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(btnW1L2);
    }
    public virtual void back(int counterNum) {
        group1();
        ((CameraMgr)UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraMgr))).posCam(counterNum);
    }
}
