using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.EventSystems;

// Each test starts the engine over with the example's build order and a save folder of its own,
// which holds the nickname.
public abstract class SceneTest : IDisposable {
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    // No records server unless a test starts one: the menu's requests are refused at once.
    protected SceneTest() {
        Scenes.Setup(folder);
        File.WriteAllText(folder + "/User.cjr", "ann");
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:0");
    }
    public void Dispose() => Directory.Delete(folder, true);

    protected static void Load(int index, int frames) {
        Application.LoadLevel(index);
        Engine.Frames(frames);
    }

    protected static GameObject Selected => GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject;
}
