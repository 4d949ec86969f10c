using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Lobby
{
    /// <summary>
    /// One avatar button of the avatar edit panel: the button that selects it, the check mark of
    /// the selected one and the remaining-time badge of an owned premium avatar.
    /// </summary>
    public class AvatarItem : MonoBehaviour
    {
        public Button b_select;
        public GameObject g_selectcheck;
        public GameObject g_useDay;
        public Text t_useDay;
    }
}
