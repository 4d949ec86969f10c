/*
 * Runs a sliding banner over the children of content. Each child holds a NoticeItem on its first
 * grandchild, and the strip moves one childWidth per step, either on a timer or after a drag. With
 * infiniteLoop, each finished step sends the child that left one edge to the other edge and gives
 * it the neighbouring item's data. It then snaps content back to its rest x, so the strip never
 * runs out. Auto-move stops when a drag begins and restarts when the drag ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Graphic_Banner : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool autoMove = true;
    public bool infiniteLoop = true;
    public int childWidth = 1080;
    public float autoMoveTime = 3;
    public float aniTime = 1;

    [SerializeField] protected RectTransform content;
    /// <summary>
    /// True when content has an even number of children. Rest positions and thresholds then use
    /// half a width (±540 for 1080) instead of a whole one. It is only computed in OnEnable.
    /// </summary>
    private bool off;
    /// <summary>
    /// Null while a drag has stopped auto-move, so OnEndDrag restarts it only once.
    /// </summary>
    protected Coroutine autoMoveCoroutine;
    /// <summary>
    /// Screen position where the current drag began, compared with the release point in OnEndDrag.
    /// </summary>
    private Vector2 dragPos;

    private void OnEnable()
    {
        // With an even count the middle falls between two children, so content is shifted right by
        // half a width. With one child or none, the position is left as it is.
        off = content.childCount % 2 == 0;
        if (content.childCount > 1)
        {
            if (off)
            {
                content.anchoredPosition = new Vector2(childWidth / 2, 0);
            }
            else
            {
                content.anchoredPosition = new Vector2(0, 0);
            }
        }

        if (autoMove)
        {
            autoMoveCoroutine = StartCoroutine(AutoMoveLoop());
        }
    }

    private void OnDisable()
    {
        if (autoMove)
        {
            StopCoroutine(autoMoveCoroutine);
        }

        autoMoveCoroutine = null;
    }

    protected IEnumerator AutoMoveLoop()
    {
        while (true)
        {
            // With one child or none nothing slides, and the loop just checks again every aniTime
            // seconds.
            if (content.transform.childCount <= 1)
            {
                yield return new WaitForSeconds(aniTime);
            }
            else
            {
                yield return new WaitForSeconds(autoMoveTime);
                SlideToNext();
            }
        }
    }

    protected virtual void SlideToNext()
    {
        // SlideToPrevious leaves an even-count strip at -childWidth/2. From there the first child
        // is recycled to the end, x is moved to +childWidth/2, and this method runs again from
        // that position.
        if (content.anchoredPosition.x == -childWidth / 2)
        {
            content.transform.GetChild(0).GetChild(0).GetComponent<NoticeItem>().SetNoticeData(content
                .transform.GetChild(content.transform.childCount - 1).GetChild(0).GetComponent<NoticeItem>()
                .data.right);
            content.transform.GetChild(0).SetAsLastSibling();
            content.anchoredPosition = new Vector2(childWidth / 2, 0);
            SlideToNext();
            return;
        }

        // Slides one width left: an even count goes from +540 to -540, an odd count from 0 to
        // -1080 (width 1080).
        content.DOAnchorPosX(off ? -childWidth / 2 : -childWidth, aniTime).OnComplete(() =>
        {
            if (infiniteLoop)
            {
                // The first child, now off screen on the left, takes the data to the right of the
                // last child and becomes last; resetting x hides the swap.
                content.transform.GetChild(0).GetChild(0).GetComponent<NoticeItem>().SetNoticeData(content
                    .transform.GetChild(content.transform.childCount - 1).GetChild(0)
                    .GetComponent<NoticeItem>().data.right);
                content.transform.GetChild(0).SetAsLastSibling();
                if (off)
                {
                    content.anchoredPosition = new Vector2(childWidth / 2, 0);
                }
                else
                {
                    content.anchoredPosition = new Vector2(0, 0);
                }
            }
        });
    }

    protected virtual void SlideToPrevious()
    {
        // Mirror of SlideToNext: the last child takes the first child's left data, moves to the
        // front, and x is reset to -childWidth/2 or 0.
        content.DOAnchorPosX(off ? childWidth / 2 : childWidth, aniTime).OnComplete(() =>
        {
            if (infiniteLoop)
            {
                content.transform.GetChild(content.transform.childCount - 1).GetChild(0).GetComponent<NoticeItem>()
                    .SetNoticeData(content.transform.GetChild(0).GetChild(0).GetComponent<NoticeItem>().data.left);
                content.transform.GetChild(content.transform.childCount - 1).SetAsFirstSibling();
                if (off)
                {
                    content.anchoredPosition = new Vector2(-childWidth / 2, 0);
                }
                else
                {
                    content.anchoredPosition = new Vector2(0, 0);
                }
            }
        });
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        if (content.transform.childCount <= 1)
            return;
        // The drag is ignored unless more than one child is active.
        int nm = 0;
        foreach (Transform VARIABLE in content.transform)
        {
            if (VARIABLE.gameObject.activeSelf)
                nm++;
        }

        if (nm <= 1)
            return;
        content.DOKill();
        dragPos = eventData.position;
        if (autoMove && !ReferenceEquals(autoMoveCoroutine, null))
        {
            StopCoroutine(autoMoveCoroutine);
            autoMoveCoroutine = null;
        }
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        if (content.transform.childCount <= 1)
            return;

        int nm = 0;
        foreach (Transform VARIABLE in content.transform)
        {
            if (VARIABLE.gameObject.activeSelf)
                nm++;
        }

        if (nm <= 1)
            return;

        if (!infiniteLoop)
        {
            // Without infiniteLoop, a rightward move is refused while x is at or below 0, and a
            // leftward move is refused at -childWidth × (childCount − 1), for example -3240 for 4
            // children of 1080.
            if (eventData.delta.x > 0 && content.anchoredPosition.x <= 0)
                return;
            if (eventData.delta.x < 0 && content.anchoredPosition.x <= -childWidth * (content.transform.childCount - 1))
                return;
        }

        content.anchoredPosition += new Vector2(eventData.delta.x, 0);
        // Crossing a threshold recycles a child as the slides do. With an even count and width
        // 1080, x at 500 dragged +60 reaches 560, so the last child moves to the front and x
        // becomes -540.
        if (content.anchoredPosition.x >= (off ? childWidth / 2 : childWidth))
        {
            if (infiniteLoop)
            {
                content.transform.GetChild(content.transform.childCount - 1).GetChild(0)
                    .GetComponent<NoticeItem>()
                    .SetNoticeData(content.transform.GetChild(0).GetChild(0)
                        .GetComponent<NoticeItem>().data.left);
                content.transform.GetChild(content.transform.childCount - 1).SetAsFirstSibling();
                content.anchoredPosition = new Vector2(-(off ? childWidth / 2 : 0), 0);
            }
        }
        else if (content.anchoredPosition.x <= -(off ? childWidth / 2 : childWidth) && infiniteLoop)
        {
            content.transform.GetChild(0).GetChild(0).GetComponent<NoticeItem>().SetNoticeData(content
                .transform.GetChild(content.transform.childCount - 1).GetChild(0).GetComponent<NoticeItem>()
                .data.right);
            content.transform.GetChild(0).SetAsLastSibling();
            content.anchoredPosition = new Vector2(off ? childWidth / 2 : 0, 0);
        }
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (content.transform.childCount <= 1)
            return;
        int nm = 0;
        foreach (Transform VARIABLE in content.transform)
        {
            if (VARIABLE.gameObject.activeSelf)
                nm++;
        }

        if (nm <= 1)
            return;

        if (autoMove && ReferenceEquals(autoMoveCoroutine, null))
        {
            autoMoveCoroutine = StartCoroutine(AutoMoveLoop());
        }

        // A net leftward pointer movement slides to the next item; any other movement, including
        // none, slides to the previous one.
        if (dragPos.x - eventData.position.x > 0)
        {
            SlideToNext();
        }
        else
        {
            SlideToPrevious();
        }
    }
}
