// Stand-in for Unity's UI module (UnityEngine.UI): the members that the scripts call, nothing drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public bool IsActive() => enabled && gameObject.activeInHierarchy;
    }
}
