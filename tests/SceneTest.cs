using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;

// Each test starts the engine over with the example's build order and a save folder of its own.
public abstract class SceneTest : IDisposable {
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected SceneTest() => Scenes.Setup(folder);
    public void Dispose() => Directory.Delete(folder, true);

    protected static void Load(int index, int frames) {
        Application.LoadLevel(index);
        Engine.Frames(frames);
    }

    protected static GameObject Selected => GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject;
}
