using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
    /// <summary>
    /// Sits on a Text and shows a localised string, formatted with its vars when it has any.
    /// </summary>
    public class LocText : MonoBehaviour
    {
        private string Key = string.Empty;
        private object[] Vars;

        public string GetKey()
        {
            return Key;
        }

        public void SetKey(string key)
        {
            Key = key;
            Refresh();
        }

        /// <summary> The vars are kept for later keys until set again. </summary>
        public void SetVars(params object[] vars)
        {
            Vars = vars;
            Refresh();
        }

        public void SetKeyVars(string key, params object[] vars)
        {
            Key = key;
            Vars = vars;
            Refresh();
        }

        private void Refresh()
        {
            string value = Loc.Get(Key);
            GetComponent<Text>().text = Vars == null || Vars.Length == 0 ? value : string.Format(value, Vars);
        }
    }
}
