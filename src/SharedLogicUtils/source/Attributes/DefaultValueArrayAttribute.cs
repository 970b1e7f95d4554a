using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SharedLogicUtils.source.Attributes
{
    /// <summary>
    /// Supplies a zero-length array of the given element type as a property's default value.
    /// </summary>
    public class DefaultValueArrayAttribute : DefaultValueAttribute
    {
        public Type type { get; }
        public override object Value {
            get {
                object value = null;
                try {
                    // One empty array per element type is cached and the same instance is returned
                    // every time; the static dictionary is locked while it is read or filled.
                    lock(_cachedArrays) {
                        if(!_cachedArrays.TryGetValue(type, out value)) {
                            value = Array.CreateInstance(type, 0);
                            _cachedArrays[type] = value;
                        }
                    }
                } catch(Exception e) {
                    // Logs before rethrowing; "throw e" resets the stack trace to this point.
                    Console.WriteLine(e);
                    throw e;
                }
                
                return value;
            }
        }
        static Dictionary<Type, object> _cachedArrays = new Dictionary<Type, object>();
    
        /// <summary>
        /// Passes a null string to the base so only the overridden Value is meaningful.
        /// </summary>
        public DefaultValueArrayAttribute(Type pType) : base(default(string)) 
        {
            if(pType == null) {
                throw new ArgumentNullException($"Argument {nameof(pType)} must be non-null");
            }
            
            type = pType;
        }
    }
}
