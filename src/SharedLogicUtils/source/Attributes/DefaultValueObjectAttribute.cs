/*
 * Supplies a DefaultValueAttribute whose Value is a new instance of a given type, built with its
 * parameterless constructor on every read. The constructor checks the type first: it must not be
 * an open generic, abstract or an interface, and it must have a public parameterless constructor.
 * Each type's verdict, with the reason when it fails, is kept in a static dictionary shared by all
 * instances. A type is therefore inspected once, and later attributes for it return or throw from
 * the stored result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace SharedLogicUtils.source.Attributes
{
    public class DefaultValueObjectAttribute : DefaultValueAttribute
    {
        private static Dictionary<Type, ValidationResult> _validatedTypes = new Dictionary<Type, ValidationResult>();
        private struct ValidationResult
        {
            public bool isValid; public string invalidReason;
        }
        
        private void ValidateType(Type pType) 
        {
            var partialDocTypeResult = new ValidationResult();
            // A cached failure is rethrown with the reason recorded the first time, so repeated
            // attributes on the same bad type fail the same way without inspecting it again.
            if(_validatedTypes.TryGetValue(pType, out partialDocTypeResult)) 
            {
                if(partialDocTypeResult.isValid) {
                    return;
                } else {
                    throw new ArgumentException(partialDocTypeResult.invalidReason);
                }
            }

            var result = new ValidationResult();
            result.isValid = false;
            if(pType == null)
            {
                result.invalidReason = $"{nameof(pType)} must be non-null";
                _validatedTypes[pType] = result;
                throw new ArgumentNullException(result.invalidReason);
            }
            // An open generic such as List<> cannot be instantiated; a constructed one such as
            // List<int> passes this check.
            if(pType.IsGenericTypeDefinition) 
            {
                result.invalidReason = $"The argument {nameof(pType)}:{pType} must be a constructed generic, but it is open.";
                _validatedTypes[pType] = result;
                throw new ArgumentException(result.invalidReason);
            }
            if(pType.IsAbstract)
            {
                result.invalidReason = $"The argument {nameof(pType)}:{pType} must not be an Abstract Class";
                _validatedTypes[pType] = result;
                throw new ArgumentException(result.invalidReason);
            }
            if(pType.IsInterface) {
                result.invalidReason = $"The argument {nameof(pType)}:{pType} must not be an Interface";
                _validatedTypes[pType] = result;
                throw new ArgumentException(result.invalidReason);
            }

            // GetConstructor with no binding flags finds only public instance constructors. A type
            // whose parameterless constructor is private or internal is rejected here.
            var defaultConstructor = pType.GetConstructor(Type.EmptyTypes);
            if(defaultConstructor == null) {
                result.invalidReason = $"The argument {nameof(pType)}:{pType} must have a default, parameterless constructor";
                _validatedTypes[pType] = result;
                throw new ArgumentException(result.invalidReason);
            }
            
            // Reached only after every check has passed; a null reason goes with a valid result.
            result.isValid = true;    
            result.invalidReason = null;
            _validatedTypes[pType] = result;
        }

        public Type type { get; }
        public override object Value {
            get {
                object value = null;
                try {
                    // Uses the parameterless constructor checked at construction, so each read
                    // returns a separate object and callers do not share one mutable default.
                    value = Activator.CreateInstance(type);
                } catch(Exception e) {
                    Console.WriteLine(e);
                    throw e;
                }
                
                return value;

            }
        }
        
        public DefaultValueObjectAttribute(Type pType) 
            : base(default(string)) {
                // Validation runs before type is assigned. Because a failure throws out of the
                // constructor, any attribute that exists holds a type that passed the checks.
                ValidateType(pType);
                type = pType;
            }

        
    }
}
