using UnityEngine;

namespace Crystal
{
    /// <summary> Text shown in the world through the TextMesh on its object. </summary>
    public class Text3d : MonoBehaviour
    {
        public void Set(string text)
        {
            GetComponent<TextMesh>().text = text;
        }
    }
}
