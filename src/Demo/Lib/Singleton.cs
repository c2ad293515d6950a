/*
 * Gives lazy, process-wide access to one instance of T. It uses a double-checked lock so that
 * concurrent first reads still create only one object.
 */
using System;

namespace Demo.Lib
{
    /// <summary>
    /// One shared instance of T per process, made on first use.
    /// </summary>
    public class Singleton<T> where T : class
    {
        private static T instance;
        private static readonly object locker = new object();

        public static T Instance
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists. The inner check
                // stops a second thread that was waiting on the lock from creating another
                // instance.
                if (instance == null)
                {
                    lock (locker)
                    {
                        if (instance == null)
                        {
                            // The true argument lets Activator use a non-public parameterless
                            // constructor, so T can hide its constructor.
                            instance = (T)Activator.CreateInstance(typeof(T), true);
                        }
                    }
                }
                return instance;
            }
        }
    }
}
