// Stand-in for the flow engine's step that calls a .NET method: not the maker's code. The step
// names a class, a method and its parameter types; a run binds the flow data to the method's
// parameters by name, calls it on GetMethodTarget's object and leaves by "Done" with the return
// value as "Result", or by "Error" with the exception as "Exception".
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace TorveNor.Design.Flow
{
    public partial class InvokeMethodStep : IStep
    {
        public InvokeMethodStep()
        {
        }

        public InvokeMethodStep(string className, string methodName, string parmString)
        {
            ClassName = className;
            MethodName = methodName;
            ParmString = parmString;
        }

        public string ClassName { get; set; }

        public string MethodName { get; set; }

        public string ParmString { get; set; }

        /// <summary>The parameter types of a method, which tell its overloads apart.</summary>
        public static string GetParmString(MethodInfo mi)
        {
            return string.Join(",", mi.GetParameters().Select(p => p.ParameterType.FullName));
        }

        public virtual ResultData Run(StepStartData data)
        {
            try
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(ClassName)).First(t => t != null);
                MethodInfo method = type.GetMethods().First(m => m.Name == MethodName && GetParmString(m) == ParmString);
                object[] args = method.GetParameters().Select(p => Bind(p, data.Data)).ToArray();
                object result = method.Invoke(method.IsStatic ? null : GetMethodTarget(method), args);
                var output = new Dictionary<string, object>();
                if (method.ReturnType != typeof(void))
                    output["Result"] = result;
                return new ResultData("Done", output);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException)
                    e = e.InnerException;
                return new ResultData("Error", new Dictionary<string, object> { { "Exception", e } });
            }
        }

        protected virtual object GetMethodTarget(MethodInfo i)
        {
            return Activator.CreateInstance(i.DeclaringType);
        }

        private static object Bind(ParameterInfo parameter, Dictionary<string, object> data)
        {
            object value;
            if (!data.TryGetValue(parameter.Name, out value) || value == null)
                return parameter.ParameterType.IsValueType ? Activator.CreateInstance(parameter.ParameterType) : null;
            if (value is string && parameter.ParameterType != typeof(string))
                return TypeDescriptor.GetConverter(parameter.ParameterType).ConvertFromInvariantString((string)value);
            return value;
        }
    }
}
