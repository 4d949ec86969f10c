/*
 * Shows and removes copies of blockPopup under this object in response to global make-block and
 * destroy-block events that carry a BlockEnum value. Start registers both handlers, as secondary
 * listeners when isGlobal and primary otherwise, and OnDestroy removes them. Shown copies are kept
 * per requested value so a later close can find and destroy them.
 */
using System.Collections.Generic;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using UnityEngine;

public class Graphic_BlockParent : MonoBehaviour
{
    
    [SerializeField] private GameObject blockPopup;
    [EnumFlagAttribute]
    public BlockEnum blockEnum;
    public bool isGlobal;

    private void Start()
    {
        if (isGlobal)
        {
            GlobalEventSystem.Instance.AddSecondaryListener2<BlockEnum>(eEventType.MakeBlockT1, OnOpenBlockPopup);
            GlobalEventSystem.Instance.AddSecondaryListener2<BlockEnum>(eEventType.DestroyBlockT1, OnCloseBlockPopup);
        }
        else
        {
            GlobalEventSystem.Instance.AddPrimaryListener2<BlockEnum>(eEventType.MakeBlockT1, OnOpenBlockPopup);
            GlobalEventSystem.Instance.AddPrimaryListener2<BlockEnum>(eEventType.DestroyBlockT1, OnCloseBlockPopup);
        }
    }

    private void OnDestroy()
    {
        GlobalEventSystem.Instance.RemoveListener2<BlockEnum>(eEventType.MakeBlockT1, OnOpenBlockPopup);
        GlobalEventSystem.Instance.RemoveListener2<BlockEnum>(eEventType.DestroyBlockT1, OnCloseBlockPopup);
    }

    /// <summary>
    /// Shows one copy of blockPopup per request, if this parent handles that block (an empty
    /// blockEnum mask handles every block).
    /// </summary>
    void OnOpenBlockPopup(BlockEnum blockEnum)
    {
        if (!Handles(blockEnum) || blockPopup == null)
            return;

        // Each open request adds a new copy, even for a key already shown; the list keeps them all
        // so that one close removes every copy.
        GameObject block = Instantiate(blockPopup, transform);
        block.SetActive(true);

        if (!blockPopupList.ContainsKey(blockEnum))
            blockPopupList.Add(blockEnum, new List<GameObject>());
        blockPopupList[blockEnum].Add(block);
    }
    
    /// <summary>
    /// Removes every shown block that shares a flag with blockEnum; closing a block that is not
    /// shown does nothing.
    /// </summary>
    void OnCloseBlockPopup(BlockEnum blockEnum)
    {
        // The keys are copied first because entries are removed from the dictionary inside the
        // loop.
        List<BlockEnum> keys = new List<BlockEnum>(blockPopupList.Keys);
        foreach (BlockEnum key in keys)
        {
            if ((key & blockEnum) == 0)
                continue;

            foreach (GameObject block in blockPopupList[key])
            {
                if (block != null)
                    Destroy(block);
            }
            blockPopupList.Remove(key);
        }
    }

    bool Handles(BlockEnum block)
    {
        // Example: a mask of A|B handles a request for B, since the AND is non-zero, but not a
        // request for C.
        return blockEnum == 0 || (blockEnum & block) != 0;
    }

    Dictionary<BlockEnum, List<GameObject>> blockPopupList = new Dictionary<BlockEnum, List<GameObject>>();
}
