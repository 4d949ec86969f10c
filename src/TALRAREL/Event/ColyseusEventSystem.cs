using System;
using System.Collections.Generic;
using UnityEngine;
using App.Resources;
using TALRAREL.Holdem;

namespace TALRAREL.Event
{
    /// <summary>
    /// Keeps one handler list per event type, keyed by the enum's int value. Handlers added with
    /// different argument counts share the same map, so each event type must be used with one arity
    /// only, or the cast in Raise throws.
    /// </summary>
    public class ColyesuEventSystem
    {

        private const string CLASSNAME = "ColyesuEventSystem";

        //저장된 이벤트들
        protected Dictionary<int, DelegateList> callbacks = null;


        /// <summary>
        /// 이벤트 목록을 비우는 함수
        /// </summary>
        public void Reset()
        {
            if (callbacks != null)
                callbacks.Clear();

            // Clearing keeps the dictionary, so later AddListener calls reuse it instead of
            // recreating it.
            HoldemUtility.NoOpTaggedLogD(StringTable.GetText8899(), StringTable.GetText8900(), false);
        }


        /// <summary>
        /// callbacks가 null인지 판단하는 함수
        /// </summary>
        /// <returns>callbacks가 null이라면 true, null이 아니면 false</returns>
        private bool IsEventListNull()
        {
            if (callbacks == null)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 인자가 없는 이벤트 호출 함수
        /// </summary>
        /// <param name="eventType">이벤트 타입</param>
        public void Raise(eColyseusCallbackType eventType)
        {
            if (IsEventListNull())
                return;

            int _type = (int)eventType;

            // An event type that has never been registered is not an error here; raising it does
            // nothing.
            if (!callbacks.ContainsKey(_type))
            {
                return;
            }

            DelegateList _delegateList = callbacks[_type];
            // Iterates the live list, so a handler that adds or removes a listener for this same
            // event type during Raise will make the enumerator throw.
            foreach (var f in _delegateList.GetList())
                ((EventFunc)f).Invoke();
        }


        /// <summary>
        /// 인자가 1개인 이벤트 호출 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="param1">이벤트 인자</param>
        public void Raise<T>(eColyseusCallbackType eventType, T param1)
        {
            if (IsEventListNull())
                return;

            int _type = (int)eventType;

            if (!callbacks.ContainsKey(_type))
            {
                return;
            }

            DelegateList _delegateList = callbacks[_type];
            // The cast assumes every handler for this type was added as EventFunc<T> with the same
            // T; a handler registered with another signature throws InvalidCastException here.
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
        public void Raise<T1, T2>(eColyseusCallbackType eventType, T1 param1, T2 param2)
        {
            if (IsEventListNull())
                return;

            int _type = (int)eventType;

            if (!callbacks.ContainsKey(_type))
            {
                return;
            }

            DelegateList _delegateList = callbacks[_type];
            // Same rule as the one-argument Raise: every handler for this type must be an
            // EventFunc<T1, T2> with matching types.
            foreach (var f in _delegateList.GetList())
                ((EventFunc<T1, T2>)f).Invoke(param1, param2);
        }


        /// <summary>
        /// 인자가 없는 이벤트 리스너 추가 함수
        /// </summary>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">이벤트 인자가 없는 함수</param>
        public void AddListener(eColyseusCallbackType eventType, EventFunc func)
        {
            if (callbacks == null)
                callbacks = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            // The first listener for a type creates the list. Later ones go through the indexer,
            // which returns a copy of the struct, but that copy shares the same List reference
            // once it exists, so the add still reaches the stored list.
            if (!callbacks.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                // Add must run before the struct is stored, because the inner List is created
                // lazily inside Add. A DelegateList stored while still empty would keep a null
                // list that later copies could never share.
                _funcList.Add(func);
                callbacks.Add(_type, _funcList);
            }
            else
            {
                // Duplicates are not checked, so adding the same handler twice makes it run twice
                // per Raise.
                callbacks[_type].Add(func);
            }
        }


        /// <summary>
        /// 인자가 1개인 이벤트 리스너 추가 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">인자가 1개인 함수</param>
        public void AddListener2<T>(eColyseusCallbackType eventType, EventFunc<T> func)
        {
            if (callbacks == null)
                callbacks = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!callbacks.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                callbacks.Add(_type, _funcList);
            }
            else
            {
                callbacks[_type].Add(func);
            }
        }


        /// <summary>
        /// 인자가 2개인 이벤트 리스너 추가 함수
        /// </summary>
        /// <typeparam name="T1">이벤트 인자의 타입</typeparam>
        /// <typeparam name="T2">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">인자가 있는 함수</param>
        public void AddListener3<T1, T2>(eColyseusCallbackType eventType, EventFunc<T1, T2> func)
        {
            if (callbacks == null)
                callbacks = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!callbacks.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                callbacks.Add(_type, _funcList);
            }
            else
            {
                callbacks[_type].Add(func);
            }
        }

        /// <summary>
        /// 특정 유저의 Holdem 기능만 리스너를 삭제하여 중복 호출 방지
        /// </summary>
        public void RemoveAllFor(Master_Holdem del)
        {
            if (callbacks == null)
            {
                return;
            }

            // Removes across every event type at once. Matching is by the target's user index, not
            // by instance, so handlers of any Master_Holdem object for the same user are dropped.
            foreach (var data in callbacks)
            {
                List<Delegate> listDele = data.Value.GetList();

                //데이터 삭제에 의해 인덱스 밀림을 방지하기 위해 역순으로 순회
                for (int i = listDele.Count - 1; i >= 0; i--)
                {
                    Master_Holdem old = listDele[i].Target as Master_Holdem;
                    // Handlers whose target is not a Master_Holdem, such as static methods or
                    // other classes, are always kept.
                    if (del == null || old == null) continue;

                    if (del.Data.RoomNumber == old.Data.RoomNumber)
                    {
                        // Remove(value) deletes the first equal delegate rather than index i. If
                        // the same delegate was registered twice, an earlier copy is removed
                        // first, with the same net count.
                        listDele.Remove(listDele[i]);
                    }                    
                }
            }
        }


        /// <summary>
        /// 인자가 없는 이벤트 리스너 제거 함수
        /// </summary>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">이벤트 인자가 없는 함수</param>
        public void RemoveListener(eColyseusCallbackType eventType, EventFunc func)
        {
            if (callbacks == null)
                return;

            int _type = (int)eventType;

            if (callbacks.ContainsKey(_type))
                callbacks[_type].Remove(func);
        }


        /// <summary>
        /// 인자가 1개인 이벤트 리스너 제거 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">인자가 1개인 함수</param>
        public void RemoveListener2<T>(eColyseusCallbackType eventType, EventFunc<T> func)
        {
            if (callbacks == null)
                return;

            int _type = (int)eventType;

            if (callbacks.ContainsKey(_type))
            {
                List<Delegate> listDele = callbacks[_type].GetList();

                for (int i = listDele.Count - 1; i >= 0; i--) // 인덱스 밀림 방지 코드, 안전한 For문
                {
                    // Matches by room number rather than by delegate, so this removes every handler
                    // for this type whose owner has the same room as func's owner. Handlers whose
                    // target is not a Master_Holdem are kept, as in RemoveAllFor.
                    if(listDele[i].Target is Master_Holdem old && func.Target is Master_Holdem owner && old.Data.RoomNumber == owner.Data.RoomNumber) //같은 유저의 삭제 명령이면
                        callbacks[_type].Remove(listDele[i]);
                }
            }
        }


        public delegate void EventFunc();
        public delegate void EventFunc<T>(T param1);
        public delegate void EventFunc<T1, T2>(T1 param1, T2 param2);
    };


    /// <summary>
    /// 이벤트 리스트를 저장하는 구조체
    /// AddListener, RemoveListener 함수 코드 줄이기 위해 도입
    /// </summary>
    public struct DelegateList
    {
        /// <summary>
        /// Stays null until the first Add. GetList can therefore return null for a
        /// default-constructed value.
        /// </summary>
        private List<Delegate> _funcList;

        public List<Delegate> GetList()
        {
            return _funcList;
        }

        public void Add<T>(T func)
        {
            if (_funcList == null)
                _funcList = new List<Delegate>();

            // The "as" cast yields null for a non-delegate T, and that null is still appended to
            // the list.
            _funcList.Add(func as Delegate);
        }


        public void Remove<T>(T func)
        {
            if (_funcList == null)
                return;

            // Delegate equality compares target and method, so a fresh delegate for the same
            // instance method removes the registered one.
            _funcList.Remove(func as Delegate);
        }


        public bool IsEmpty()
        {
            if (_funcList == null)
                return true;

            if (_funcList.Count <= 0)
                return true;

            return false;
        }
    };
}
