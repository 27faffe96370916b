// Stand-in for Unity's UI components (UnityEngine.UI): a Text holds its string, an Image is only there to be shown or hidden.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    /// <summary>
    /// No sprite or color here, unlike Unity's Image.
    /// </summary>
    public class Image : Component
    {
    }
}
