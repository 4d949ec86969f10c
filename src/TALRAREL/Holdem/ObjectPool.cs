using System.Collections.Generic;
using UnityEngine;

namespace TALRAREL.Holdem
{
    /// <summary>
    /// Pool of copies of one prefab, kept under this object. A copy is in use while it is active;
    /// a released copy is simply deactivated and handed out again by the next spawn.
    /// </summary>
    public class ObjectPool : MonoBehaviour
    {
        [SerializeField] private GameObject prefab;

        private List<GameObject> items = new List<GameObject>();

        /// <summary>
        /// Hands out the first inactive copy, or a new one when every copy is in use. The copy is
        /// returned active, as the last child of the pool.
        /// </summary>
        public GameObject Spawn_Pool()
        {
            GameObject item = items.Find((GameObject o) => !o.activeSelf);
            if (item == null)
            {
                item = Instantiate(prefab, transform);
                items.Add(item);
            }
            item.transform.SetAsLastSibling();
            item.SetActive(true);
            return item;
        }

        /// <summary>
        /// Takes every copy back: all are deactivated, none is destroyed.
        /// </summary>
        public void Reset_Pool()
        {
            foreach (GameObject item in items)
            {
                item.SetActive(false);
            }
        }
    }
}
