// Stand-in for Unity's UI (namespace UnityEngine.UI): the Text, Button and InputField components,
// holding their state; the example host prints them, as no renderer is here.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class InputField : Component
    {
        public string text = string.Empty;
    }
}
