using System.Collections.Generic;
using TALRAREL.Data;
using TALRAREL.Event;
using TALRAREL.Lobby;
using UnityEngine;

/// <summary>
/// Registers for the block-popup show and hide events. Global instances use the secondary listener
/// slot and others use the primary slot.
/// </summary>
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

    /// <summary>
    /// Removes both listeners so the event system keeps no callbacks into a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        GlobalEventSystem.Instance.RemoveListener2<BlockEnum>(eEventType.MakeBlockT1, OnOpenBlockPopup);
        GlobalEventSystem.Instance.RemoveListener2<BlockEnum>(eEventType.DestroyBlockT1, OnCloseBlockPopup);
    }

    void OnOpenBlockPopup(BlockEnum blockEnum)
    {
        
    }
    
    void OnCloseBlockPopup(BlockEnum blockEnum)
    {
        
    }

    Dictionary<BlockEnum, List<GameObject>> blockPopupList = new Dictionary<BlockEnum, List<GameObject>>();
}
