/*
 * Sends the app's error, assert and exception log messages to an alert popup unless they contain
 * one of a set of filter strings. It also runs queued events strictly one at a time. Each enqueue
 * pushes onto a FIFO queue and calls _TryPopEvent, which starts one coroutine for the head event.
 * That coroutine dispatches a block event, waits on the event's wait object, dispatches the
 * matching unblock event, then clears the current slot and pulls the next event. The singleton is
 * set in Awake, so Instance is null, and logs an error, until then.
 */
using System.Collections;
using System.Collections.Generic;
using App.Resources;
using UnityEngine;

public class ErrorReporter : MonoBehaviour
{
    private static ErrorReporter _smInst;
    private QueuedEvent _nowEvent;
    private Queue<QueuedEvent> _eventQueue = new Queue<QueuedEvent>();
    private Coroutine coroutinePopEvent;
    private Coroutine coroutineSub;

    public static ErrorReporter Instance
    {
        get
        {
            if ( null == _smInst )
            {
                Debug.LogError(StringTable.GetString8217());
            }
            return _smInst;
        }
    }

    void Awake()
    {
        _smInst = this;
        // This class never removes the handler, so it stays subscribed after this object is gone.
        Application.logMessageReceived += OnLogCallback;//로그 가로채기
    }

    void OnLogCallback(string condition, string stackTrace, LogType type )
    {
        if ( type == LogType.Error || type == LogType.Assert || type == LogType.Exception )
        {
            // Any message containing one of these seven strings is dropped without an alert; each
            // check is a plain substring match.
            if ( condition.Contains(StringTable.GetString8225()) == true ) return;
            if ( condition.Contains(StringTable.GetString8226()) == true ) return;
            if ( condition.Contains(StringTable.GetString8227()) == true ) return;
            if ( condition.Contains(StringTable.GetString8228()) == true ) return;
            if ( condition.Contains(StringTable.GetString8229()) == true ) return;
            if ( condition.Contains(StringTable.GetString8230()) == true ) return;
            if ( condition.Contains(StringTable.GetString8231()) == true ) return;

            NoticeUtil.ShowAlert(condition, stackTrace);
        }
    }

    /// <summary>
    /// The four public enqueue methods behave identically.
    /// </summary>
    public void Enqueue( QueuedEvent queuedEvent )
    {
        _eventQueue.Enqueue(queuedEvent);
        _TryPopEvent();
    }

    public void EnqueueEntry( QueuedEvent queuedEvent )
    {
        _eventQueue.Enqueue(queuedEvent);
        _TryPopEvent();
    }

    public void PostEntry( QueuedEvent queuedEvent )
    {
        _eventQueue.Enqueue(queuedEvent);
        _TryPopEvent();
    }

    public void AddEntry( QueuedEvent queuedEvent )
    {
        _eventQueue.Enqueue(queuedEvent);
        _TryPopEvent();
    }

    private void FinishCurrent()
    {
        // coroutinePopEvent must be nulled before _TryPopEvent, which returns early while it is
        // set; otherwise the next event would never start.
        StopRoutines();
        ClearCurrent();
        _TryPopEvent();
    }

    private void StopRoutines()
    {
        if(coroutinePopEvent != null)
        {
            StopCoroutine(coroutinePopEvent);
            coroutinePopEvent = null;
        }
        if(coroutineSub != null)
        {
            StopCoroutine(coroutineSub);
            coroutineSub = null;
        }
    }

    private void ClearCurrent()
    {
        _nowEvent = null;
    }

    private void _TryPopEvent()
    {
        // Only one event runs at a time; further calls just leave items waiting in the queue.
        if ( coroutinePopEvent != null )
        {
            return;
        }
        // If _nowEvent is still set but no routine is running, that event is restarted rather than
        // replaced.
        if ( _nowEvent == null )
        {
            if ( _eventQueue.Count <= 0 )
            {
                return;
            }
            _nowEvent = _eventQueue.Dequeue();
            // Null entries are thrown away and the method recurses to try the next item.
            if ( _nowEvent == null )
            {
                _TryPopEvent();
                return;
            }
        }
        coroutinePopEvent = StartCoroutine(_PopEvent(_nowEvent));
    }

    private IEnumerator _PopEvent( QueuedEvent queuedEvent )
    {
        GlobalEventSystem.Instance.Dispatch<TALRAREL.Data.BlockEnum>(TALRAREL.Event.eEventType.MakeBlockT1, TALRAREL.Data.BlockEnum.TR);
        // Block is raised before and cleared after the wait, so listeners stay blocked exactly
        // while this event is pending.
        yield return queuedEvent.wait;
        GlobalEventSystem.Instance.Dispatch<TALRAREL.Data.BlockEnum>(TALRAREL.Event.eEventType.DestroyBlockT1, TALRAREL.Data.BlockEnum.TR);
        FinishCurrent();
    }
}
