// Stand-in for Unity's UI package (UnityEngine.UI): the text and button fields the game sets.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
