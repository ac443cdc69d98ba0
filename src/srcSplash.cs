/// <summary>
/// MonoBehaviour whose constructor, Start and Update all do nothing.
/// </summary>
[System.Serializable]
public class srcSplash : UnityEngine.MonoBehaviour {
    public srcSplash() {
    }
    public virtual void Start() {
    }
    public virtual void Update() {
    }
}
