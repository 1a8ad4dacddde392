/*
 * Lazily creates one shared instance of a plain class T on first Instance access, under a lock. It
 * uses reflection to call a non-public constructor. It throws if T has any public constructor,
 * since GetConstructors returns public ones only.
 */
using System;
using System.Reflection;

public abstract class Singleton<T> where T : class {
    private static volatile T instance = null;
    private static object syncobj = new object();

    protected Singleton() {
    }

    public static T Instance {
        get {
            lock (syncobj) {
                if (instance == null) {
                    // The lock is reentrant, so CreateInstance can take it again on the same
                    // thread.
                    CreateInstance();
                }
                return instance;
            }
        }
    }

    private static void CreateInstance() {
        lock (syncobj) {
            if (instance == null) {
                Type t = typeof(T);

                ConstructorInfo[] ctors = t.GetConstructors();
                if (ctors.Length > 0) {
                    throw new InvalidOperationException(String.Format("{0} has at least one accesible ctor making it impossible to enforce singleton behaviour", t.Name));
                }
                instance = (T)Activator.CreateInstance(t, true);
            }
        }
    }
}
