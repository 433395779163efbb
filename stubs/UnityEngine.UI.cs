// Stand-in for the Unity engine's UI (UnityEngine.UI): only the members that the game's scripts in src/ call. Not Unity's code.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class RawImage : MonoBehaviour
    {
        public Texture2D texture;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        //the highlight of a selected button is drawn by the renderer, which is not rebuilt here
        public void Select()
        {
        }
    }

    public class Slider : MonoBehaviour
    {
        private float max = 1;
        private float current;

        //kept within 0..maxValue, as Unity does
        public float maxValue { get => max; set { max = value; this.value = current; } }

        public float value { get => current; set => current = System.Math.Clamp(value, 0, max); }

        public float normalizedValue => max == 0 ? 0 : current / max;
    }
}
