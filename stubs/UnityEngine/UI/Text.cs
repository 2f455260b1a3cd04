// Stand-in for Unity's UI text (UnityEngine.UI): holds the text a script writes.
namespace UnityEngine.UI
{
  public class Text : MonoBehaviour
  {
    public string text;
  }
}
