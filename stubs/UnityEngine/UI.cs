// Stand-in for the Unity engine, not the engine: the two UI components that the scripts use.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
    }
}
