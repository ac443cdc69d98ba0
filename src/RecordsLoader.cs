/// <summary>
/// Builds an online leaderboard and uploads the player's better local times. Start loads the
/// per-level local times from Data.cjr, then posts to the server and splits the UTF-7 reply on '%'
/// into one entry per level. UpdateUI makes one table row per entry, showing rank, the server entry
/// and the local time. When the local time beats the server time, it posts it once, then
/// ResetInterface clears the rows and fetches again. The uploaded list lives as long as the
/// component, so it stays filled across these refetch cycles.
/// </summary>
[System.Serializable]
public class RecordsLoader : UnityEngine.MonoBehaviour {
    private string baseURL;
    private string[] records;
    private string[] local_records;
    /// <summary>
    /// Zero-based level indexes already sent, which keeps each level from being posted more than
    /// once per component lifetime.
    /// </summary>
    private System.Collections.Generic.List<int> uploaded = new System.Collections.Generic.List<int>();
    public UnityEngine.GameObject record_line;
    public UnityEngine.GameObject record_table;
    public UnityEngine.Sprite android_image;
    public UnityEngine.Sprite apple_image;
    public UnityEngine.Sprite steam_image;
    public RecordsLoader() {
    }
    public virtual void Start() {
        baseURL = "http://www.studio.example/dinohop/";
        GetLocalRecords();
        GetRecords();
    }
    public virtual void Update() {
    }
    public virtual void GetRecords() => StartCoroutine_Auto(ReceiveDataFromServer());
    /// <summary>
    /// One line per level, in level order; UpdateUI indexes this by the server entry's position, so
    /// the file needs at least as many lines as the server returns entries.
    /// </summary>
    private void GetLocalRecords() => local_records = System.IO.File.ReadAllLines(UnityEngine.Application.persistentDataPath + "/Data.cjr");
    public virtual System.Collections.IEnumerator ReceiveDataFromServer() {
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField("myform_nick", "mock");
        UnityEngine.WWW w = new UnityEngine.WWW(baseURL + "getData_DinoHop.php", form);
        yield return w;
        // Splitting on '%' yields an empty last entry if the reply ends with '%', which still gets
        // a row.
        string recs = System.Text.Encoding.UTF7.GetString(w.bytes);
        records = recs.Split('%');
        StartCoroutine_Auto(UpdateUI());
    }
    public virtual System.Collections.IEnumerator UpdateUI() {
        int i = 0;
        while (i < records.Length) {
            UnityEngine.GameObject aux = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(record_line, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
            aux.gameObject.transform.parent = record_table.transform;
            aux.transform.localScale = new UnityEngine.Vector3((float)1, (float)1, (float)1);
            // Rows start at y = -15 and step down 30 each, so row 2 (i = 2) sits at -15 - 60 =
            // -75.
            aux.transform.localPosition = new UnityEngine.Vector3((float)0, (float)(-15), (float)0);
            float newY = aux.transform.localPosition.y - i * 30;
            UnityEngine.Vector3 position = aux.transform.localPosition;
            position.y = newY;
            aux.transform.localPosition = position;
            // Only the first platform word found is removed, leaving the name and time text for
            // display.
            if (records[i].Contains("Android")) records[i] = records[i].Replace("Android", string.Empty); else if (records[i].Contains("Apple")) records[i] = records[i].Replace("Apple", string.Empty); else if (records[i].Contains("Steam")) records[i] = records[i].Replace("Steam", string.Empty);
            ((UnityEngine.UI.Text)aux.transform.GetChild(1).GetComponent(typeof(UnityEngine.UI.Text))).text = (i + 1).ToString();
            ((UnityEngine.UI.Text)aux.transform.GetChild(2).GetComponent(typeof(UnityEngine.UI.Text))).text = records[i];
            // "999.999" is the placeholder for a level with no local time; such rows show "0" and
            // skip the upload check.
            if (local_records[i] != "999.999") {
                ((UnityEngine.UI.Text)aux.transform.GetChild(3).GetComponent(typeof(UnityEngine.UI.Text))).text = local_records[i];
                // Keeps only the last space-separated token, so "Rex 12.5" becomes "12.5", the
                // server time compared below.
                records[i] = records[i].Split(' ')[records[i].Split(' ').Length - 1];
                // An empty token is treated as no server time, so any real local time counts as
                // better.
                if (records[i] == string.Empty) records[i] = "999.999";
                // Uploads only when the local time beats the server time by more than 0.0001, so
                // equal times read back as floats do not trigger a send, and only once per level, so
                // a failed or unkept upload is not sent again and again.
                if (!(float.Parse(local_records[i]) >= float.Parse(records[i]) - 0.0001f) && !uploaded.Contains(i)) {
                    uploaded.Add(i);
                    string platform = UnityEngine.Application.platform.ToString();
                    // Android keeps its own name; platforms not listed keep their enum name
                    // unchanged.
                    if (platform == "IPhonePlayer") platform = "Apple"; else if (platform == "WindowsPlayer" || platform == "WindowsEditor" || platform == "WP8Player" || platform == "OSXEditor" || platform == "OSXPlayer" || platform == "OSXWebPlayer" || platform == "OSXDashboardPlayer") platform = "Steam"; else if (platform == "Android") platform = "Android";
                    UnityEngine.WWWForm form = new UnityEngine.WWWForm();
                    // The nick is the whole text of User.cjr.
                    form.AddField("myform_nick", System.IO.File.ReadAllText(UnityEngine.Application.persistentDataPath + "/User.cjr"));
                    form.AddField("myform_rec", local_records[i]);
                    form.AddField("myform_level", (i + 1).ToString());
                    form.AddField("myform_platform", platform);
                    UnityEngine.WWW w = new UnityEngine.WWW(baseURL + "addData_DinoHop.php", form);
                    yield return w;
                    // Redraws from a fresh fetch, which restarts UpdateUI; the break stops this
                    // pass so no rows are added to the table being destroyed.
                    ResetInterface();
                    break;
                }
            } else ((UnityEngine.UI.Text)aux.transform.GetChild(3).GetComponent(typeof(UnityEngine.UI.Text))).text = "0";
            i++;
        }
    }
    public virtual void ResetInterface() {
        UnityEngine.GameObject[] lines = UnityEngine.GameObject.FindGameObjectsWithTag("Record_Line");
        for (int index = 0; index < lines.Length; index++) UnityEngine.Object.Destroy(lines[index].gameObject);
        GetRecords();
    }
}
