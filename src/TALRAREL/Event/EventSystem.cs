/*
 * Keeps handlers in two tables keyed by the int value of an eEventType and calls them on Dispatch:
 * primary handlers first, then secondary ones, each in the order they were added. A Dispatch
 * overload casts every stored handler for its key to its own delegate shape, so one key should
 * only hold handlers of one shape and one set of type arguments. The Add methods create a table on
 * first use. The Remove methods take a handler out of both tables, and RemoveAllFor drops primary
 * handlers by the room of their owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using App.Resources;
using TALRAREL.Holdem;

namespace TALRAREL.Event
{
    /// <summary>
    /// Two handler tables. For each event type, primary handlers run before secondary ones.
    /// Dispatch does nothing at all until both tables exist; the secondary table is created up
    /// front, so at least one primary listener must have been added.
    /// </summary>
    public class EventSystem
    {
        /// <summary>
        /// There is one shape each for zero, one and two arguments, and each Dispatch, Add and
        /// Remove overload uses the shape with the same argument count.
        /// </summary>
        public delegate void EventFunc();
        public delegate void EventFunc<T>(T param1);
        public delegate void EventFunc<T1, T2>(T1 param1, T2 param2);

        private const string CLASSNAME = "EventSystem";

        //저장된 이벤트들
        protected Dictionary<int, DelegateList> primaryListeners = null;
        /// <summary>
        /// Enum values are cast to int, so two eEventType members with the same numeric value share
        /// one handler list.
        /// </summary>
        protected Dictionary<int, DelegateList> secondaryListeners = new Dictionary<int, DelegateList>();

        /// <summary>
        /// 이벤트 시스템의 primaryListeners를 비우는 함수
        /// </summary>
        public void Reset()
        {
            // Only the primary table is cleared, and the empty dictionary is kept rather than set
            // to null. Secondary handlers stay and still run on the next Dispatch.
            if (primaryListeners != null)
                primaryListeners.Clear();

            HoldemUtility.NoOpTaggedLogD(StringTable.GetText8901(), StringTable.GetText8900(), false);
        }

        /// <summary>
        /// 이벤트 리스트가 null인지 판단하는 함수
        /// </summary>
        /// <returns>둘 중 하나라도 null이라면 true, 아니면 false</returns>
        private bool IsEventListNull()
        {
            // If either table is null, every Dispatch overload returns early. The secondary table
            // is created up front, so registering only primary listeners is enough.
            if (secondaryListeners == null)
                return true;

            if (primaryListeners == null)
                return true;

            return false;
        }

        /// <summary>
        /// 인자가 없는 이벤트 호출 함수
        /// </summary>
        /// <param name="eventType">이벤트 타입</param>
        public void Dispatch(eEventType eventType)
        {
            if (IsEventListNull())
                return;

            int _type = (int)eventType;

            DelegateList _delegateList;

            if (primaryListeners.ContainsKey(_type))
            {
                _delegateList = primaryListeners[_type];
                // The foreach casts each stored delegate to EventFunc, so a one- or two-argument
                // handler stored under this type throws InvalidCastException. A handler that adds
                // or removes a listener for this same type while running changes the list being
                // enumerated, and the List enumerator throws.
                foreach (EventFunc f in _delegateList.GetList())
                {
                    // A destroyed Unity object reports Equals(null) as true while the C# reference
                    // is still set, so handlers on destroyed objects are skipped rather than
                    // invoked.
                    if ((f.Target is UnityEngine.Object) && f.Target.Equals(null))
                    {
                        // The skipped handler stays registered; only a Remove call takes it out.
                        continue;
                    }

                    f.Invoke();
                }
            }

            // Secondary handlers run even when the primary table has no entry for this type.
            if (secondaryListeners.ContainsKey(_type))
            {
                _delegateList = secondaryListeners[_type];
                foreach (EventFunc f in _delegateList.GetList())
                {
                    if ((f.Target is UnityEngine.Object) && f.Target.Equals(null))
                    {
                        continue;
                    }

                    f.Invoke();
                }
            }
        }

        /// <summary>
        /// 인자가 1개인 이벤트 호출 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="param1">이벤트 인자</param>
        public void Dispatch<T>(eEventType eventType, T param1)
        {
            if (IsEventListNull())
                return;

            int _type = (int)eventType;
            DelegateList _delegateList;

            if (primaryListeners.ContainsKey(_type))
            {
                _delegateList = primaryListeners[_type];
                // Unlike the zero-argument overload, handlers on destroyed Unity objects are still
                // invoked here.
                foreach (var f in _delegateList.GetList())
                {
                    ((EventFunc<T>)f).Invoke(param1);
                }
            }

            if (secondaryListeners.ContainsKey(_type))
            {
                _delegateList = secondaryListeners[_type];
                // T must match exactly. For example, a handler stored as EventFunc<object> fails
                // this cast under Dispatch<string>, because the delegate type is not variant. The
                // exception stops all later handlers.
                foreach (var f in _delegateList.GetList())
                {
                    ((EventFunc<T>)f).Invoke(param1);
                }
            }
        }


        /// <summary>
        /// 인자가 2개인 이벤트 호출 함수
        /// </summary>
        /// <typeparam name="T1">이벤트 인자의 타입</typeparam>
        /// <typeparam name="T2">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="param1">이벤트 인자</param>
        /// <param name="param2">이벤트 인자</param>
        public void Dispatch<T1, T2>(eEventType eventType, T1 param1, T2 param2)
        {
            if (IsEventListNull())
                return;

            int _type = (int)eventType;
            DelegateList _delegateList;

            if (primaryListeners.ContainsKey(_type))
            {
                _delegateList = primaryListeners[_type];
                // Same rules as the one-argument overload, with both type arguments in their
                // registered order.
                foreach (var f in _delegateList.GetList())
                {
                    ((EventFunc<T1, T2>)f).Invoke(param1, param2);
                }
            }

            if (secondaryListeners.ContainsKey(_type))
            {
                _delegateList = secondaryListeners[_type];
                foreach (var f in _delegateList.GetList())
                {
                    ((EventFunc<T1, T2>)f).Invoke(param1, param2);
                }
            }
        }


        /// <summary>
        /// 인자가 없는 이벤트 리스너 추가 함수
        /// </summary>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">이벤트 인자가 없는 함수</param>
        public void AddPrimaryListener(eEventType eventType, EventFunc func)
        {
            if (primaryListeners == null)
                primaryListeners = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            // The list is filled through Add before it is stored, because DelegateList is a
            // struct. The dictionary hands back copies, and those copies share state only through
            // the List that the first Add created.
            if (!primaryListeners.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                primaryListeners.Add(_type, _funcList);
            }
            else
            {
                // The indexer returns a copy, but its List already exists, so the handler is
                // appended to the shared List and the change is kept. Adding the same handler
                // twice makes it run twice per Dispatch.
                primaryListeners[_type].Add(func);
            }
            return;
        }

        /// <summary>
        /// The handler goes into the same int-keyed slot as zero-argument handlers, so mixing
        /// shapes under one eEventType breaks whichever Dispatch overload runs.
        /// </summary>
        public void AddPrimaryListener2<T>(eEventType eventType, EventFunc<T> func)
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
            return;
        }

        public void AddPrimaryListener3<T1, T2>(eEventType eventType, EventFunc<T1, T2> func)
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
            return;
        }


        public void AddSecondaryListener(eEventType eventType, EventFunc func)
        {
            if (secondaryListeners == null)
                secondaryListeners = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!secondaryListeners.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                secondaryListeners.Add(_type, _funcList);
            }
            else
            {
                secondaryListeners[_type].Add(func);
            }
        }

        public void AddSecondaryListener2<T>(eEventType eventType, EventFunc<T> func)
        {
            if (secondaryListeners == null)
                secondaryListeners = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!secondaryListeners.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                secondaryListeners.Add(_type, _funcList);
            }
            else
            {
                secondaryListeners[_type].Add(func);
            }
        }

        public void AddSecondaryListener3<T1, T2>(eEventType eventType, EventFunc<T1, T2> func)
        {
            if (secondaryListeners == null)
                secondaryListeners = new Dictionary<int, DelegateList>();

            int _type = (int)eventType;

            if (!secondaryListeners.ContainsKey(_type))
            {
                DelegateList _funcList = new DelegateList();

                _funcList.Add(func);
                secondaryListeners.Add(_type, _funcList);
            }
            else
            {
                secondaryListeners[_type].Add(func);
            }
        }

        /// <summary>
        /// 특정 유저의 Holdem 기능만 리스너를 삭제하여 중복 호출 방지
        /// </summary>
        public void RemoveAllFor(Master_Holdem del)
        {
            // Only the primary table is searched; secondary handlers owned by a Master_Holdem are
            // left in place.
            if (primaryListeners == null)
            {
                return;
            }

            foreach (var data in primaryListeners)
            {
                List<Delegate> listDele = data.Value.GetList();

                //데이터 삭제에 의해 인덱스 밀림을 방지하기 위해 역순으로 순회
                for (int i = listDele.Count - 1; i >= 0; i--)
                {
                    // Handlers whose target is not a Master_Holdem, including static methods, are
                    // kept. A null del removes nothing.
                    Master_Holdem old = listDele[i].Target as Master_Holdem;
                    if (del == null || old == null) continue;

                    // Handlers are matched by room number, not by instance. With del in room 5,
                    // handlers of every other Master_Holdem in room 5 are removed too, across all
                    // event types.
                    if (del.Data.RoomNumber == old.Data.RoomNumber)
                    {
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
        public void RemoveListener(eEventType eventType, EventFunc func)
        {
            // This early return also leaves the secondary table untouched, so a secondary-only
            // handler cannot be removed before a primary listener exists.
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;

            // A handler matches only if it has the same target and method; one made from a
            // different lambda expression does not match. Only the first of duplicate entries is
            // removed, and an absent handler is ignored.
            if (primaryListeners.ContainsKey(_type))
                primaryListeners[_type].Remove(func);

            // The same handler is also removed from the secondary table, so one call unregisters
            // it from both.
            if (secondaryListeners != null && secondaryListeners.ContainsKey(_type))
                secondaryListeners[_type].Remove(func);
        }


        /// <summary>
        /// 인자가 1개인 이벤트 리스너 제거 함수
        /// </summary>
        /// <typeparam name="T">이벤트 인자의 타입</typeparam>
        /// <param name="eventType">이벤트 타입</param>
        /// <param name="func">인자가 1개인 함수</param>
        public void RemoveListener2<T>(eEventType eventType, EventFunc<T> func)
        {
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;

            // Delegates of different types never compare equal, so the type argument must be the
            // one used at registration.
            if (primaryListeners.ContainsKey(_type))
                primaryListeners[_type].Remove(func);

            if (secondaryListeners != null && secondaryListeners.ContainsKey(_type))
                secondaryListeners[_type].Remove(func);
        }

        /// <summary>
        /// This is the two-argument counterpart, with the same primary-null early return and
        /// removal from both tables.
        /// </summary>
        public void RemoveListener3<T1, T2>(eEventType eventType, EventFunc<T1, T2> func)
        {
            if (primaryListeners == null)
                return;

            int _type = (int)eventType;

            if (primaryListeners.ContainsKey(_type))
                primaryListeners[_type].Remove(func);

            if (secondaryListeners != null && secondaryListeners.ContainsKey(_type))
                secondaryListeners[_type].Remove(func);

        }

    }
}
