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
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : Behaviour
    {
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly System.Collections.Generic.List<System.Action> calls = new System.Collections.Generic.List<System.Action>();
            /// <summary>
            /// With no AddListener, calls stays empty and Invoke runs nothing, unlike Unity's
            /// UnityEvent, which runs its added listeners.
            /// </summary>
            public void Invoke() { foreach (System.Action a in calls.ToArray()) a(); }
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }
}
