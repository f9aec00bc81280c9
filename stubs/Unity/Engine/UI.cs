// Stand-in for UnityEngine.UI (uGUI): Text, InputField, Image, Button keep their values.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
        public int characterLimit { get; set; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public bool isFocused { get { return false; } }
        public void ActivateInputField() { }
        public void DeactivateInputField() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly System.Collections.Generic.List<System.Action> calls = new System.Collections.Generic.List<System.Action>();
            public void AddListener(System.Action a) { calls.Add(a); }
            public void RemoveListener(System.Action a) { calls.Remove(a); }
            public void RemoveAllListeners() { calls.Clear(); }
            public void Invoke() { foreach (System.Action a in calls.ToArray()) a(); }
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
    }
}
