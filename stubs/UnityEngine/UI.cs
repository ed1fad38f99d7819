// Stand-in for Unity's UI (UnityEngine.UI): the widgets the app finds and sets. They draw nothing.
// Written for this project; not the engine's code.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
