[System.Serializable]
public class CameraMgr : UnityEngine.MonoBehaviour {
    public UnityEngine.Vector3[] Positions;
    private UnityEngine.Vector3 PositionTarget;
    private System.Collections.Generic.List<int> CompletedLevels;
    /// <summary>
    /// The menu camera: it learns which levels are completed and moves between its Positions.
    /// </summary>
    public CameraMgr() {
        CompletedLevels = new System.Collections.Generic.List<int>();
    }
    public virtual void Start() {
        PositionTarget = transform.position;
    }
    /// <summary>
    /// Eases toward the chosen position, covering 4 × deltaTime of the remaining gap per frame, as
    /// the level container does.
    /// </summary>
    public virtual void Update() {
        transform.position = UnityEngine.Vector3.Lerp(transform.position, PositionTarget, 4f * UnityEngine.Time.deltaTime);
    }
    public virtual void updateNextLevel(int level) => CompletedLevels.Add(level);
    /// <summary>
    /// Level 1 is always playable, and so is the level right after each completed one.
    /// </summary>
    public virtual bool checkNextLevel(int level) => level == 1 || CompletedLevels.Contains(level - 1);
    public virtual void posCam(int counterNum) => PositionTarget = Positions[counterNum];
}
