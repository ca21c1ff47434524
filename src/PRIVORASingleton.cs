/*
 * Builds the single shared instance of T the first time current is read, through Nested's static
 * field, calling T's parameterless constructor even when it is private or protected. A T with no
 * such constructor makes that first read fail with a type initialization error.
 */
using System;
using System.Reflection;

/// <summary>
/// Lazily built single instance of T, shared through PRIVORASingleton<T>.current.
/// </summary>
public class PRIVORASingleton<T> where T : PRIVORASingleton<T>
{
    static class Nested
    {
        internal static T instance = CreateInstance();

        static T CreateInstance()
        {
            BindingFlags ctorBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo ctor = null;
            // NonPublic is included so T can keep its constructor hidden from other callers and
            // still be built here.
            ConstructorInfo[] ctors = typeof(T).GetConstructors(ctorBindingFlags);
            foreach (ConstructorInfo c in ctors)
            {
                ParameterInfo[] paramsInfo = c.GetParameters();
                if (paramsInfo.Length == 0)
                {
                    ctor = c; 
                    break;
                }
            }
            if (null == ctor)
            {
                throw new NotSupportedException("没有提供无参构造函数, 请提供!");
            }
            return (T)ctor.Invoke(null);
        }
    }

    public static T current { get { return Nested.instance; } }
}
