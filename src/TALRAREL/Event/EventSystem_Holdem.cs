using TALRAREL.Event;
using System;
using System.Collections.Generic;
using App.Resources;

namespace TALRAREL.Event
{
    /// <summary>
    /// Shares primaryListeners with the base class, so Holdem events and eEventType events use the
    /// same int keys. An eHoldemEventType and an eEventType with equal numeric values share one
    /// handler list.
    /// </summary>
    public class EventSystem_Holdem : GlobalEventSystem
    {
        private const string CLASSNAME = "EventSystem_Holdem";

        /// <summary>
        /// Unlike the base Dispatch, this only needs the primary table. Secondary listeners are
        /// never called for Holdem events.
        /// </summary>
        public void Dispatch(eHoldemEventType eventType)
        {
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;
            // A missing event type only produces a log call and then returns; it is not an error.
            if (primaryListeners.ContainsKey(_type) == false)
            {
                HoldemUtility.NoOpTaggedLogD(StringTable.GetText8902(), StringTable.GetText8903() + eventType.ToString(), false);

                return;
            }

            List<Delegate> holdemList = primaryListeners[_type].GetList();
            // The loop reads Count on every pass, so a handler added during dispatch also runs in
            // this pass. A removal shifts later entries, so the next handler can be skipped.
            for (int i = 0; i < holdemList.Count; i++)
            {
                (holdemList[i] as EventFunc).Invoke();
            }
        }


        /// <summary>
        /// 인자가 1개인 이벤트 호출 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="param1">이벤트 인자</param>
        public void Dispatch<T>(eHoldemEventType eventType, T param1)
        {
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;
            if (primaryListeners.ContainsKey(_type) == false)
            {
                HoldemUtility.NoOpTaggedLogD(StringTable.GetText8902(), StringTable.GetText8903() + eventType.ToString(), false);

                return;
            }

            DelegateList _delegateList = primaryListeners[_type];
            // The explicit cast throws InvalidCastException when a handler for this type was
            // registered with a different T.
            foreach (var f in _delegateList.GetList())
                ((EventFunc<T>)f).Invoke(param1);
        }


        /// <summary>
        /// 인자가 2개인 이벤트 호출 함수
        /// </summary>
        /// <typeparam name="T1">이벤트 인자의 타입</typeparam>
        /// <typeparam name="T2">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="param1">이벤트 인자</param>
        /// <param name="param2">이벤트 인자</param>
        public void Dispatch<T1, T2>(eHoldemEventType eventType, T1 param1, T2 param2)
        {
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;
            if (primaryListeners.ContainsKey(_type) == false)
            {
                HoldemUtility.NoOpTaggedLogD(StringTable.GetText8902(), StringTable.GetText8903() + eventType.ToString(), false);
           
                return;
            }

            DelegateList _delegateList = primaryListeners[_type];
            foreach (var f in _delegateList.GetList())
                ((EventFunc<T1, T2>)f).Invoke(param1, param2);
        }


        /// <summary>
        /// 인자가 없는 이벤트 리스너 추가 함수
        /// </summary>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">이벤트 인자가 없는 함수</param>
        public void AddListener(eHoldemEventType eventType, EventFunc func)
        {
            if (primaryListeners == null)
                primaryListeners = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!primaryListeners.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                primaryListeners.Add(_type, _funcList);
            }
            else
            {
                primaryListeners[_type].Add(func);
            }
        }


        /// <summary>
        /// 인자가 1개인 이벤트 리스너 추가 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">인자가 1개인 함수</param>
        public void AddListener<T>(eHoldemEventType eventType, EventFunc<T> func)
        {
            if (primaryListeners == null)
                primaryListeners = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!primaryListeners.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                primaryListeners.Add(_type, _funcList);
            }
            else
            {
                primaryListeners[_type].Add(func);
            }
        }


        /// <summary>
        /// 인자가 2개인 이벤트 리스너 추가 함수
        /// </summary>
        /// <typeparam name="T1">이벤트 인자의 타입</typeparam>
        /// <typeparam name="T2">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">인자가 있는 함수</param>
        public void AddListener<T1, T2>(eHoldemEventType eventType, EventFunc<T1, T2> func)
        {
            if (primaryListeners == null)
                primaryListeners = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!primaryListeners.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                primaryListeners.Add(_type, _funcList);
            }
            else
            {
                primaryListeners[_type].Add(func);
            }
        }


        /// <summary>
        /// 인자가 없는 이벤트 리스너 제거 함수
        /// </summary>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">이벤트 인자가 없는 함수</param>
        public void RemoveListener(eHoldemEventType eventType, EventFunc func)
        {
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;

            // Only the primary table is searched, matching AddListener, which never writes to the
            // secondary table.
            if (primaryListeners.ContainsKey(_type))
                primaryListeners[_type].Remove(func);
        }


        /// <summary>
        /// 인자가 1개인 이벤트 리스너 제거 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">인자가 1개인 함수</param>
        public void RemoveListener2<T>(eHoldemEventType eventType, EventFunc<T> func)
        {
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;

            if (primaryListeners.ContainsKey(_type))
                primaryListeners[_type].Remove(func);
        }
    }
}
