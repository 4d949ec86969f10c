/*
 * A pooled list of UI items built from one template object, where the component's children are the
 * pool. Active items are the first activeItemCount children. Activating an item reuses the child
 * at that index, or instantiates a fresh copy of the template when no child is left. Releasing an
 * item hides it and moves it to the end, so the active items stay at the front. Index lookups and
 * enumeration skip hidden children, and subclasses can react to count changes through
 * OnCountChanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Graphic_ListTemplate : MonoBehaviour, IEnumerable
{
    [SerializeField]
    protected GameObject _targetObject;

    protected int activeItemCount = 0;
    public int ActiveCount
    {
        get
        {
            return activeItemCount;
        }
    }

    protected Vector2 containerSize = Vector2.zero;
    protected Vector2 targetSize = Vector2.zero;

    protected bool isInitialized = false;

    /// <summary>
    /// Initialization runs at most once from Awake; Refresh runs it again, which hides every item
    /// and resets the count.
    /// </summary>
    private void Awake()
    {
        if (isInitialized)
            return;

        Initialize();
    }

    public virtual void Refresh()
    {
        Initialize();
    }

    protected virtual void Initialize()
    {
        containerSize = GetComponent<RectTransform>().sizeDelta;
        targetSize = _targetObject.GetComponent<RectTransform>().sizeDelta;

        HideAll();

        isInitialized = true;
    }

    public GameObject ActivateNextItem()
    {
        GameObject setObject = null;
        // With 3 children and activeItemCount of 3, no hidden child remains, so a new copy of the
        // template is parented here; with 5 children, child 3 is the first hidden one and is
        // reused.
        if (transform.childCount <= activeItemCount)
        {
            setObject = Instantiate(_targetObject, transform);
        }
        else
        {
            setObject = transform.GetChild(activeItemCount).gameObject;
        }
        setObject.SetActive(true);
        activeItemCount++;

        OnCountChanged();

        return setObject;
    }

    public virtual T AcquireComponent<T>()
    {
        T t;
        GameObject setObject = null;
        if (transform.childCount <= activeItemCount)
        {
            setObject = Instantiate(_targetObject, transform);
        }
        else
        {
            setObject = transform.GetChild(activeItemCount).gameObject;
        }
        setObject.SetActive(true);
        t = setObject.GetComponent<T>();

        activeItemCount++;

        OnCountChanged();

        if(t == null)
            return default(T);
        return t;
    }

    protected virtual void OnCountChanged()
    {
    }

    public virtual void ReleaseItem(int removeIndex)
    {
        // Out-of-range indices are ignored. This index is a child position that counts hidden
        // children too, while GetItem counts only active ones.
        if (removeIndex < 0 || transform.childCount <= removeIndex)
            return;

        Transform removeTarget = transform.GetChild(removeIndex);

        removeTarget.gameObject.SetActive(false);
        removeTarget.SetAsLastSibling();

        activeItemCount--;

        OnCountChanged();
    }

    public virtual T GetItem<T>(int index)
    {
        Transform getItem = GetItem(index);
        if (null == getItem)
            return default(T);

        return getItem.GetComponent<T>();
    }

    public virtual Transform GetItem(int index)
    {
        // This check rejects only indices above childCount; an index equal to it, or one past the
        // active items, runs through the loop and reaches the second error.
        if (transform.childCount < index)
        {
            Debug.LogError("잘못된 접근입니다.\n리스트에 있는 개수보다 많은 인덱스가 입력되었습니다.");
            return null;
        }

        int activeObjectCount = 0;
        foreach (Transform item in transform)
        {
            if (false == item.gameObject.activeSelf)
                continue;

            if (activeObjectCount == index)
            {
                return item;
            }
            activeObjectCount++;
        }

        Debug.LogError("잘못된 접근입니다.\n리스트에 있는 개수보다 많은 인덱스가 입력되었습니다.");
        return null;
    }

    public virtual void HideAll()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);

            // Children that implement ITicker get Tick called as they are hidden.
            ITicker obj = child.GetComponent<ITicker>();
            if (obj != null)
                obj.Tick();
        }

        activeItemCount = 0;

        OnCountChanged();
    }

    public IEnumerator GetEnumerator()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf == false)
                continue;

            yield return child;
        }
    }
}
