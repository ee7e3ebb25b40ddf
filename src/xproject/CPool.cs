/*
 * Recycles instances of a class through static state per type T, with the number to keep set by
 * AInstanceNumber on T. Alloc reuses a parked instance or creates one, and records it in the first
 * free slot of the active array. Release clears that slot and parks the object for reuse. Only
 * objects recorded in the array are parked, so at most Num objects circulate; an extra one,
 * allocated while every slot was full, is dropped on Release.
 */
using System;
using System.Collections.Generic;

namespace xproject
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AInstanceNumber : Attribute
    {
        public AInstanceNumber(int num)
        {
            Num = num;
        }

        public int Num {
            get;
            private set;
        }

    }

    public static class CInstacePoolKeepNumber<T>
        where T : class, IInstancePoolObject, new()
    {
        // A type without AInstanceNumber keeps no instances: Alloc makes a new one each time.
        private static T[] _activeInstances = new T[0];
        private static Stack<T> _inactiveInstances = new Stack<T>();

        static CInstacePoolKeepNumber()
        {
            Type type_t = typeof(T);
            // The attribute is looked up with inherit set to true, so a base class's
            // AInstanceNumber also applies to derived types.
            object[] attrs = type_t.GetCustomAttributes(typeof(AInstanceNumber), true);
            if (attrs == null || attrs.Length == 0)
                return;
            AInstanceNumber instanceNumber = attrs[0] as AInstanceNumber;            
            CInstacePoolKeepNumber<T>._activeInstances = new T[instanceNumber.Num];
            CInstacePoolKeepNumber<T>._inactiveInstances = new Stack<T>(instanceNumber.Num);
        }

        public static T Alloc()
        {
            T obj = default(T);
            lock (_inactiveInstances)
            {
                // Alloc takes the two locks one after the other, never both at once.
                obj = _inactiveInstances.Count > 0 ? _inactiveInstances.Pop() : new T();
            }            
            lock (_activeInstances)
            {
                for (int i = 0; i < _activeInstances.Length; ++i)
                {
                    if (_activeInstances[i] == null)
                    {
                        _activeInstances[i] = obj;
                        break;
                    }
                }
            }                           

            obj.OnAlloc();
            return obj;
        }

        public static void Release(ref T obj)
        {
            if (obj == null)
                return;

            // OnRelease runs before the object is parked, even when it is not tracked and will not
            // be reused.
            obj.OnRelease();
            lock (_activeInstances)
            {
                for (int i = 0; i < _activeInstances.Length; ++i)
                {
                    if (object.ReferenceEquals(_activeInstances[i], obj))
                    {
                        _activeInstances[i] = null;
                        lock (_inactiveInstances)
                        {                           
                            _inactiveInstances.Push(obj);
                        }                        
                        break;
                    }
                }
            }

            // Clears the caller's variable through ref.
            obj = null;
        }
    }

}
