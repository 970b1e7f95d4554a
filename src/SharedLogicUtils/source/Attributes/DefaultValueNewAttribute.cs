/*
 * A DefaultValueAttribute whose Value calls Activator.CreateInstance with the stored type and
 * constructor arguments on every read, so each read yields a new instance. A bad type or bad
 * arguments only fail at that read.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace SharedLogicUtils.source.Attributes
{
    public class DefaultValueNewAttribute : DefaultValueAttribute
    {
        public Type Type { get; }
        public object[] Args { get; }
        public override object Value {
            get {
                return Activator.CreateInstance(Type, Args);
            }
        }
        
        public DefaultValueNewAttribute(Type type, params object[] args) 
            : base(default(string))
        {
            Type = type;
            Args = args;
        }
    }
}
