// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems), as src/ uses it. It is not
// Unity's code.
namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic {
        public string text = string.Empty;
    }

    public class Image : Graphic {
    }

    public class Slider : Behaviour {
        public float value;
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : Behaviour {
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}
