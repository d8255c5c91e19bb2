// Stand-in for Unity's UI (UnityEngine.UI): graphics, texts, images and buttons that keep their
// values. Buttons are pressed through the host's "press" command, which calls the handler.
namespace UnityEngine.UI {

    public class UIBehaviour : MonoBehaviour { }

    public class Graphic : UIBehaviour {
        public Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic {
        public string text { get; set; }
    }

    public class Image : MaskableGraphic {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }
}
