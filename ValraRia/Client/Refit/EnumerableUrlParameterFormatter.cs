using System;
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
        public override string Format(object parameterValue, ICustomAttributeProvider attributeProvider, Type type)
        {
            if (parameterValue == null)
                return null;
            // A string is itself IEnumerable of char, so it is excluded first; otherwise "abc"
            // would become "a,b,c". Non-enumerables use the default formatting. The value is
            // tested rather than the type, since Refit hands each element of a collection over
            // with the collection's type and joins the results with commas itself.
            if (parameterValue is string || !(parameterValue is IEnumerable))
                return base.Format(parameterValue, attributeProvider, type);
            // For example ids { "x", "y" } becomes "x,y".
            return string.Join(",", ((IEnumerable)parameterValue).Cast<object>());
        }
    }
}
