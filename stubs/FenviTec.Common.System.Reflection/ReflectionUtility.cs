// Stand-in for the maker's common library (FenviTec.Common), which cannot be had here: its reflection helper.
using System;
using System.Linq.Expressions;

namespace FenviTec.Common.System.Reflection
{
    public static class ReflectionUtility
    {
        /// <summary>
        /// The name of the property that the expression reads, e.g. i => i.ID gives "ID".
        /// </summary>
        public static string GetPropertyName<T, TProp>(Expression<Func<T, TProp>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }
}
