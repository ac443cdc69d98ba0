/// <summary>
/// Drives one level button in the level selector. Start takes the level number from the GameObject
/// name, and loads Data.cjr or creates it with 150 "999.999" placeholder times. A stored time marks
/// the level done (status 2): it shows its stars, adds them to the World1 star count and tells the
/// camera manager the next level may open. Without a time the button starts locked (status 0);
/// Update unlocks it to status 1 once the camera manager reports it reachable.
/// </summary>
[System.Serializable]
public class srcButtonLevel : UnityEngine.MonoBehaviour {
    public int LevelNum;
    public UnityEngine.UI.Text LevelName;
    public float MaxTime;
    public float Star3Max;
    public float Star2Max;
    public float Star1Max;
    public UnityEngine.UI.Image Star1;
    public UnityEngine.UI.Image Star2;
    public UnityEngine.UI.Image Star3;
    public UnityEngine.UI.Image Egg;
    public UnityEngine.UI.Image Lock;
    public UnityEngine.UI.Image Holder;
    public UnityEngine.UI.Text Record;
    private UnityEngine.Vector4 normal_color;
    private UnityEngine.Vector4 egg_locked_color;
    private UnityEngine.Vector4 star_locked_color;
    /// <summary>
    /// 0 locked, 1 open but unplayed, 2 played with a time.
    /// </summary>
    private int LevelStatus;
    public UnityEngine.Animator Anim;
    private string File_Name;
    private string[] Records;
    public UnityEngine.TextMesh UIRecord;
    public int UIRecordLevel;
    public srcButtonLevel() {
        normal_color = new UnityEngine.Vector4(1f, 1f, 1f, 1f);
        egg_locked_color = new UnityEngine.Vector4(0.603f, 0.603f, 0.603f, 1f);
        star_locked_color = new UnityEngine.Vector4(0.301f, 0.301f, 0.301f, 1f);
        LevelStatus = 2;
    }
    public virtual void Start() {
        Anim = (UnityEngine.Animator)GetComponent(typeof(UnityEngine.Animator));
        // The name must be a level number from 1 up, since getRecord reads index UIRecordLevel -
        // 1.
        int.TryParse(gameObject.name, out UIRecordLevel);
        LevelNum = UIRecordLevel;
        Records = new string[150];
        for (int index = 0; index < 150; index++) Records[index] = "999.999";
        File_Name = UnityEngine.Application.persistentDataPath + "/Data.cjr";
        // A missing file is written with all placeholders, so every later read finds 150 lines.
        if (!System.IO.File.Exists(File_Name)) WriteFile(); else ReadFile();
        if (getRecord().ToString() != "999.999") {
            float record = getRecord();
            CheckStars(record);
            LevelStatus = 2;
            ((CameraMgr)UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraMgr))).updateNextLevel(UIRecordLevel);
        } else LevelStatus = 0;
        UpdateLevelStatus();
    }
    public virtual void Update() {
        // Runs every frame; a level with a time (status 2) is never lowered back to 1.
        if (((CameraMgr)UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraMgr))).checkNextLevel(UIRecordLevel) && LevelStatus < 2) {
            LevelStatus = 1;
            UpdateLevelStatus();
        }
    }
    public virtual void UpdateLevelStatus() {
        int status = LevelStatus;
        if (status == 0) {
            LevelName.text = string.Empty;
            Lock.enabled = true;
            ((UnityEngine.UI.Graphic)Egg).color = (UnityEngine.Color)egg_locked_color;
            Record.enabled = Holder.enabled = Star1.enabled = Star2.enabled = Star3.enabled = false;
        } else if (status == 1) {
            LevelName.text = LevelNum.ToString();
            Lock.enabled = false;
            ((UnityEngine.UI.Graphic)Egg).color = (UnityEngine.Color)normal_color;
            Record.enabled = Holder.enabled = Star1.enabled = Star2.enabled = Star3.enabled = false;
            Star1.enabled = Star2.enabled = Star3.enabled = false;
        } else if (status == 2) {
            LevelName.text = LevelNum.ToString();
            Lock.enabled = false;
        }
    }
    public virtual void CheckStars(float record) {
        Record.text = record.ToString("F2");
        int stars = 0;
        // Stars come from the margin MaxTime - record: with MaxTime 60, record 40, Star3Max 25,
        // Star2Max 15, the margin 20 misses 25 but meets 15, so 2 stars and Star3 is greyed.
        if (!(MaxTime - record < Star3Max)) stars = 3; else if (!(MaxTime - record < Star2Max)) {
            stars = 2;
            ((UnityEngine.UI.Graphic)Star3).color = (UnityEngine.Color)star_locked_color;
        } else if (!(MaxTime - record < Star1Max)) {
            stars = 1;
            ((UnityEngine.UI.Graphic)Star3).color = ((UnityEngine.UI.Graphic)Star2).color = (UnityEngine.Color)star_locked_color;
        } else ((UnityEngine.UI.Graphic)Star3).color = ((UnityEngine.UI.Graphic)Star2).color = ((UnityEngine.UI.Graphic)Star1).color = (UnityEngine.Color)star_locked_color;
        srcLevelSelectorController selector = (srcLevelSelectorController)UnityEngine.GameObject.FindGameObjectWithTag("World1").GetComponent("srcLevelSelectorController");
        // Each button with a time adds its stars once, from Start.
        selector.starworld1count = selector.starworld1count + stars;
    }
    public virtual void LoadLevel() {
        // A locked button only plays its jump animation; otherwise the scene named like this
        // GameObject loads.
        if (LevelStatus == 0) Anim.SetTrigger("jump"); else UnityEngine.Application.LoadLevel(gameObject.name);
    }
    public virtual void WriteFile() => System.IO.File.WriteAllLines(File_Name, Records);
    public virtual void ReadFile() => Records = System.IO.File.ReadAllLines(File_Name);
    public virtual void setRecord(float r) {
        // Changes memory only; WriteFile must follow to keep the time in Data.cjr.
        Records[UIRecordLevel - 1] = r.ToString();
    }
    public virtual float getRecord() => float.Parse(Records[UIRecordLevel - 1]);
}
