/*
 * Fills a pooled scroll list with emoticon shop rows and keeps one animated preview in step with
 * the row the player picks. Awake subscribes to OnClickEmoticonPreviewT1, which EmoticonShopItem
 * dispatches with its product idx. The handler then hides every preview and select frame, and
 * shows and triggers the preview and frame for the slot derived from that idx. Each populate
 * method reuses rows already in emoticons, instantiates new ones only when the data is longer, and
 * resets the selection to the first slot while building.
 */
using System.Collections.Generic;
using App.Resources;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 표 리스트.
/// </summary>
public class EmoticonPreviewList : MonoBehaviour
{
    /// <summary>
    /// 스크롤 리스트 프리팹.
    /// </summary>
    public Transform product;

    /// <summary>
    /// 스컬롤 영역.
    /// </summary>
    public ScrollRect rect;

    /// <summary>
    /// 캐릭터 표정 보여주기.
    /// </summary>
    public Animator[] emoticonPreview;

    /// <summary>
    /// 초기화.
    /// </summary>
    public void PopulateEmoticons(TALRAREL.Data.CardShopData[] datas)
    {
        // 초기화 시 스크롤 리스트 생성.
        for (int i = 0; i < datas.Length; i++)
        {
            EmoticonShopItem item;
            // Rows are reused by position: with 3 rows pooled and 5 products, rows 0 to 2 are
            // rebound and 2 new ones are instantiated under rect.content.
            if (emoticons.Count > i)
            {
                item = emoticons[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<EmoticonShopItem>();
                emoticons.Add(item);
            }

            if (i == 0)
            {
                // Selection resets to id 3001, slot 0, on every repopulate. This runs before row 0
                // is bound, but the row is already in emoticons, so the highlight lookup finds it.
                Init_OnClickClimbingEmoticonPreviewT1(3001);
            }

            item.BindEmoticonProduct(datas[i]);
            item.gameObject.SetActive(true);
            

           
        }
        TALRAREL.Data.Global_Data.Function.DeactivateComponents(emoticons, datas.Length);

    }

    /// <summary>
    /// 초기화 과정.
    /// </summary>
    private void Awake()
    {
        // Registered once per instance; a row click then reaches the handler below with the
        // clicked product idx.
        GlobalEventSystem.Instance.AddPrimaryListener2<int>(TALRAREL.Event.eEventType.OnClickEmoticonPreviewT1, Init_OnClickClimbingEmoticonPreviewT1);
    }

    /// <summary>
    /// 프로필 표정 리스트.
    /// </summary>
    List<EmoticonShopItem> emoticons = new List<EmoticonShopItem>();

    /// <summary>
    /// 리스트 아이템 클릭
    /// </summary>
    private void Init_OnClickClimbingEmoticonPreviewT1(int index)
    {
        foreach (var v in emoticonPreview)
        {
            v.gameObject.SetActive(false);
        }
        foreach (var v in emoticons)
        {
            v.HideSelectFrame();
        }

        // The slot comes from the last three digits: 3001 % 1000 = 1, minus 1 gives slot 0, and
        // 3004 gives slot 3. Ids must therefore end in 001 up to the number of previews and rows,
        // or the array or list lookup throws.
        emoticonPreview[(index % 1000) - 1].gameObject.SetActive(true);
        emoticonPreview[(index % 1000) - 1].SetTrigger(StringTable.GetString8470());
        // 리스트 아이템 선택.
        emoticons[(index % 1000) - 1].HighlightSelect();
    }
    /// <summary>
    /// PopulateEmoticonsFromSlot, PopulateEmoticonsRange and PopulateEmoticonsBase repeat
    /// PopulateEmoticons step for step.
    /// </summary>
    public void PopulateEmoticonsFromSlot(TALRAREL.Data.CardShopData[] datas)
    {
        // 초기화 시 스크롤 리스트 생성.
        for (int i = 0; i < datas.Length; i++)
        {
            EmoticonShopItem item;
            if (emoticons.Count > i)
            {
                item = emoticons[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<EmoticonShopItem>();
                emoticons.Add(item);
            }

            if (i == 0)
            {
                Init_OnClickClimbingEmoticonPreviewT1(3001);
            }

            item.BindEmoticonProduct(datas[i]);
            item.gameObject.SetActive(true);



        }
        TALRAREL.Data.Global_Data.Function.DeactivateComponents(emoticons, datas.Length);

    }

    public void PopulateEmoticonsRange(TALRAREL.Data.CardShopData[] datas)
    {
        // 초기화 시 스크롤 리스트 생성.
        for (int i = 0; i < datas.Length; i++)
        {
            EmoticonShopItem item;
            if (emoticons.Count > i)
            {
                item = emoticons[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<EmoticonShopItem>();
                emoticons.Add(item);
            }

            if (i == 0)
            {
                Init_OnClickClimbingEmoticonPreviewT1(3001);
            }

            item.BindEmoticonProduct(datas[i]);
            item.gameObject.SetActive(true);



        }
        TALRAREL.Data.Global_Data.Function.DeactivateComponents(emoticons, datas.Length);

    }

    public void PopulateEmoticonsBase(TALRAREL.Data.CardShopData[] datas)
    {
        // 초기화 시 스크롤 리스트 생성.
        for (int i = 0; i < datas.Length; i++)
        {
            EmoticonShopItem item;
            if (emoticons.Count > i)
            {
                item = emoticons[i];
            }
            else
            {
                item = UnityEngine.Object.Instantiate(product, rect.content).GetComponent<EmoticonShopItem>();
                emoticons.Add(item);
            }

            if (i == 0)
            {
                Init_OnClickClimbingEmoticonPreviewT1(3001);
            }

            item.BindEmoticonProduct(datas[i]);
            item.gameObject.SetActive(true);
            

           

        }
        TALRAREL.Data.Global_Data.Function.DeactivateComponents(emoticons, datas.Length);

    }
}
