/*
 * Supplies a DefaultValueAttribute whose Value comes from calling a named static method on a given
 * type each time Value is read. The constructor finds the method once by reflection and stores its
 * MethodInfo in a static cache shared by all instances. The getter then only looks it up and
 * invokes it. Failures in either step are written to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace SharedLogicUtils.source.Attributes
{
    public class DefaultValueCallStaticAttribute : DefaultValueAttribute
    {
        public Type type { get; }
        public string method { get; }
        /// <summary>
        /// Calls the method again on every read, so a method that builds a new object gives each
        /// reader a new one.
        /// </summary>
        public override object Value {
            get {
                object value = null;
                try {
                    MethodInfo methodInfo;
                    lock(_cachedMethods) {
                        // This lookup finds an entry for any constructed attribute, because the
                        // constructor cached this type and method before assigning them and the
                        // cache is never cleared.
                        methodInfo = _cachedMethods[type][method];
                    }
                    // The target and arguments are both null, so the method must take no
                    // parameters or Invoke throws. It is always static because of the binding
                    // flags used when it was cached.
                    value = methodInfo.Invoke(null, null);
                } catch(Exception e) {
                    Console.WriteLine(e);
                    throw e;
                }

                return value;
            }
        }
        
        /// <summary>
        /// Shared across all instances and keyed by type then method name; it is locked while it is
        /// read or filled.
        /// </summary>
        static Dictionary<Type, Dictionary<string, MethodInfo>> _cachedMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        
        public DefaultValueCallStaticAttribute(Type pType, string pMethod)
            : base(default(string))
        {
            var isValid = pType != null &&
                !String.IsNullOrEmpty(pMethod);
            if(!isValid) {
                string methodIfPossible = pMethod == null ? "(null)" : pMethod;
                throw new ArgumentNullException(
                    $"Arguments {nameof(pType)}:{pType} must be non null, and {nameof(pMethod)}:{methodIfPossible} must be non-null and not empty");
            }
            
            // The lock covers the whole check-and-add, so two attributes built at once cannot both
            // create the inner dictionary for the same type.
            lock(_cachedMethods) {
                CacheMethodInfo(pType, pMethod);
            }
            type = pType;
            method = pMethod;
        }

        private void CacheMethodInfo(Type pType, string pMethod)
        {
            Dictionary<string, MethodInfo> methodDictionary;
            if (!_cachedMethods.TryGetValue(pType, out methodDictionary))
            {
                methodDictionary = new Dictionary<string, MethodInfo>();
                _cachedMethods[pType] = methodDictionary;
            }

            MethodInfo methodInfo;
            if (!methodDictionary.TryGetValue(pMethod, out methodInfo))
            {
                try
                {
                    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
                    // GetMethod by name alone throws AmbiguousMatchException when several
                    // overloads match. That exception is caught below, logged and rethrown, like a
                    // missing method.
                    methodInfo = pType.GetMethod(pMethod, flags);
                    if(methodInfo == null) {
                        throw new ArgumentException($"No method exists for {pType.Name}.{pMethod} with flags {flags}");
                    }
                    methodDictionary[pMethod] = methodInfo;

                }
                catch (Exception e)
                {
                    Console.WriteLine("Failed to read " + pMethod);
                    Console.WriteLine(e);
                    throw e;
                }
            }
        }
    }
}
