// Stand-in for the Unity engine, written from the project's callers (not Unity's code): messages by method name.
// A message reaches private methods too; a method without a parameter takes a message that carries one;
// a method that returns IEnumerator is started as a coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                        if (list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() || SameParams(x, m))) continue;
                        list.Add(m);
                    }
                return cache[(type, name)] = list.ToArray();
            }
        }
        static bool SameParams(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
        }

        static MethodInfo Pick(MethodInfo[] ms, object arg, out object[] args)
        {
            args = null;
            if (arg != null)
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 1 && p[0].ParameterType.IsInstanceOfType(arg)) { args = new[] { arg }; return m; }
                }
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0) { args = new object[0]; return m; }
            foreach (MethodInfo m in ms)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                if (arg == null) { args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null }; return m; }
                if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
                {
                    try { args = new[] { Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture) }; return m; }
                    catch { }
                }
            }
            return null;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls the method on one behaviour; an IEnumerator result runs as a coroutine. False when it has no such method.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Pick(Methods(mb.GetType(), name), arg, out object[] args);
            if (m == null) return false;
            if (Invoke(mb, m, args) is IEnumerator e && mb.go.activeInHierarchy) Host.StartCoroutine(mb, e, name);
            return true;
        }

        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            foreach (MethodInfo m in Methods(mb.GetType(), name))
                if (m.GetParameters().Length == 0)
                {
                    if (Invoke(mb, m, null) is IEnumerator e && !mb.destroyed && mb.go.activeInHierarchy) Host.StartCoroutine(mb, e, name);
                    return;
                }
        }

        /// <summary>Sends to every behaviour of an active object. True when one of them has the method.</summary>
        internal static bool Send(GameObject go, string name, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Call(mb, name, arg);
            return any;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Pick(Methods(mb.GetType(), name), arg, out object[] args);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return Invoke(mb, m, args) as IEnumerator;
        }
    }
}
