using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Refit;

namespace ValraRia.Client.Refit
{
    internal class EnumerableUrlParameterFormatter : DefaultUrlParameterFormatter
    {
        /// <summary>
        /// Null is returned as null rather than formatted, so a missing optional argument stays
        /// missing.
        /// </summary>
        public override string Format(object parameterValue, ParameterInfo parameterInfo)
        {
            if (parameterValue == null)
                return null;
            // A string is itself IEnumerable of char, so it is excluded first; otherwise "abc"
            // would become "a,b,c". Non-enumerables use the default formatting.
            if (parameterInfo.ParameterType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(parameterInfo.ParameterType))
                return base.Format(parameterValue, parameterInfo);
            // For example ids { "x", "y" } becomes "x,y".
            return string.Join(",", ((IEnumerable)parameterValue).Cast<object>());
        }
    }
}
