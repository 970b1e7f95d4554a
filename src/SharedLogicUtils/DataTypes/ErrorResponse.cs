/*
 * Wraps a list of ServiceError entries. The constructors start it with no errors or with exactly
 * one, and FirstError reads the first entry or the default value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Net.Http.Headers;

using Newtonsoft.Json.Serialization;

namespace SharedLogicUtils.DataTypes {
    public class ErrorResponse
    {
        public ServiceError FirstError => errors.FirstOrDefault();
        
        public List<ServiceError> errors;

        public ErrorResponse()
        {
            errors = new List<ServiceError>();
        }

        public ErrorResponse(int code, string message) : this(new ServiceError{code = code, message = message}) { }

        public ErrorResponse(ServiceError error)
        {
            errors = new List<ServiceError> { error };
        }

        public override string ToString()
        {
            string s = "";

            foreach(var e in errors) {
                if(s != "") {
                    s += "\n ";
                }
                // Each error is wrapped in angle brackets, and a newline plus a space separates
                // entries after the first.
                s += "<" + e + ">";
            }

            return "errors: " + s;
        }
    }
}
