/*
 * Builds dotted, JSON-style paths such as Lines[2].Account that name validation members.
 * PathCombine and PathWithIndex join strings directly. PathFor turns a lambda such as x =>
 * x.Lines.Index(2).Account into a path by walking its expression tree from the outermost member
 * back to the parameter. It recognises Index as a positional indexer, using a generic definition
 * found once, lazily, and kept in IndexMethod. Indexer arguments are read from constants and
 * captured variables by reflection, and a lambda is compiled only when that fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    public static class JSonPath
    {
        #region Helpers

        /// <summary>
        /// The method is taken from an expression rather than looked up by a name string. The
        /// generic definition is kept because accessors use closed forms such as Index&lt;Line&gt;.
        /// </summary>
        private static readonly Lazy<MethodInfo> IndexMethod = new Lazy<MethodInfo>(() =>
        {
            Expression<Action> expr = () => JSonPath.Index<object>(null, 0);
            var mce = (MethodCallExpression)expr.Body;

            return mce.Method.GetGenericMethodDefinition();
        });

        public static string PathCombine(string root, params string[] paths)
        {
            // The dot is added only when the root has text and at least one segment is given: ("",
            // "Name") gives Name, ("Lines[0]", "Account") gives Lines[0].Account, and ("Lines[0]")
            // alone gives Lines[0]. Segments are joined with dots.
            var separator = !string.IsNullOrWhiteSpace(root) && paths.Any()
                                ? "."
                                : string.Empty;
            return string.Format("{0}{1}{2}", root, separator, string.Join(".", paths));
        }

        /// <summary>
        /// Only member access, Index calls and single-argument default indexers may appear between
        /// the parameter and the end of the lambda. Any other node throws, including array indexing
        /// and a Convert node added when U differs from the member type.
        /// </summary>
        public static string PathFor<T, U>(Expression<Func<T, U>> accessor)
        {
            // Segments are pushed from the outermost member inward, and a Stack enumerates the
            // last-pushed item first, so the joined path comes out root first.
            var memberAccess = new Stack<string>();
            var node = accessor.Body;

            while (true)
            {
                if (node.NodeType == ExpressionType.MemberAccess)
                {
                    var exp = ((MemberExpression)node);
                    memberAccess.Push("." + exp.Member.Name);
                    node = exp.Expression;
                    continue;
                }

                if (node.NodeType == ExpressionType.Call)
                { 
                    var methodCallExpression = ((MethodCallExpression)node);
                    // Trace of x => x.Lines.Index(2).Account: .Account is pushed, then [2] from
                    // the Index call, then .Lines, and reaching x ends the loop.
                    if (!IsItemMethodIndexer(methodCallExpression) && !IsSingleArgumentIndexer(methodCallExpression))
                    {
                        throw new Exception("Cannot call methods on accessor");
                    }

                    var parent = methodCallExpression.Object ?? methodCallExpression.Arguments[0];
                    // An extension call such as Index has no target object, so the collection is
                    // its first argument and the index its second. An instance indexer has the
                    // collection as its target and the index as its only argument.
                    var indexerExpression = methodCallExpression.Object == null ? methodCallExpression.Arguments[1] : methodCallExpression.Arguments[0];
                    memberAccess.Push(ProcessArrayIndex(indexerExpression));
                    node = parent;
                    continue;
                }

                break;
            }

            // Anything left that is not the lambda parameter, such as a constant or a static
            // member at the root, is rejected.
            if (node.NodeType != ExpressionType.Parameter)
            {
                throw new Exception("Unrecognised expression");
            }

            // Every member segment starts with a dot, so only the leading one is trimmed:
            // .Lines[2].Account becomes Lines[2].Account.
            return string.Join(string.Empty, memberAccess).TrimStart('.');
        }

        /// <summary>
        /// True for any closed form of Index, found by comparing generic definitions.
        /// </summary>
        internal static bool IsItemMethodIndexer(MethodCallExpression methodCallExpression)
        {
            return methodCallExpression.Method.IsGenericMethod &&
                methodCallExpression.Method.GetGenericMethodDefinition() == IndexMethod.Value;
        }

        /// <summary>
        /// True when the call is the getter of the declaring type's default member property with
        /// one argument, which is how a C# indexer such as list[i] or dict["key"] appears.
        /// </summary>
        internal static bool IsSingleArgumentIndexer(MethodCallExpression methodCallExpression)
        {
            return methodCallExpression.Arguments.Count == 1 && 
                methodCallExpression.Method.DeclaringType.GetDefaultMembers().OfType<PropertyInfo>().Any(p => p.GetGetMethod() == methodCallExpression.Method);
        }

        /// <summary>
        /// Integers print bare and strings print quoted: 2 gives [2], and the key a"b gives
        /// ["a\"b"]. Any other index type, long included, throws.
        /// </summary>
        private static string ProcessArrayIndex(Expression indexerExpression)
        {
            object value;
            if (indexerExpression.Type == typeof(int))
            {
                value = GetValue<int>(indexerExpression);
            }
            else if (indexerExpression.Type == typeof(string))
            {
                value = "\"" + EscapeString(GetValue<string>(indexerExpression)) + "\"";
            }
            else
            {
                throw new Exception("Indexer must be string or integer");
            }
            return string.Format("[{0}]", value);
        }

        /// <summary>
        /// Reading directly avoids compiling a delegate for literals and captured locals; compiling
        /// covers method calls and other computed indexes.
        /// </summary>
        private static T GetValue<T>(Expression exp)
        {
            T valueFromExpression;
            if (TryGetValueWithoutCompilation(exp, out valueFromExpression))
            {
                return valueFromExpression;
            }

            return Expression.Lambda<Func<T>>(exp).Compile().Invoke();
        }

        /// <summary>
        /// Collects a chain of member accesses down to its root. Only a chain that ends in a
        /// constant, such as a closure object holding a captured local, is read here. A static
        /// member has no root expression, so the loop stops on null and the method returns false.
        /// </summary>
        internal static bool TryGetValueWithoutCompilation<T>(Expression exp, out T output)
        {
            var stack = new Stack<MemberExpression>();

            while (exp != null && exp.NodeType == ExpressionType.MemberAccess)
            {
                var me = (MemberExpression)exp;
                stack.Push(me);
                exp = me.Expression;
            }

            if (exp != null && exp.NodeType == ExpressionType.Constant)
            {
                object value = ((ConstantExpression)exp).Value;

                // Popping applies the innermost member first: for closure.item.Index, the item
                // field is read from the closure, then Index from that item.
                while (stack.Count > 0)
                {
                    var me = stack.Pop();
                    value = GetMemberInfoValue(me.Member, value);
                }

                output = (T)value;
                return true;
            }

            output = default(T);
            return false;
        }

        /// <summary>
        /// Any member that is not a field is read as a property.
        /// </summary>
        private static object GetMemberInfoValue(MemberInfo memberInfo, object obj)
        {
            if (memberInfo.MemberType == MemberTypes.Field)
            {
                return ((FieldInfo)memberInfo).GetValue(obj);
            }

            return ((PropertyInfo)memberInfo).GetValue(obj, null);
        }

        /// <summary>
        /// Only double quotes are escaped, each becoming a backslash followed by a quote.
        /// </summary>
        private static string EscapeString(string str)
        {
            return str.Replace("\"", "\\\"");
        }

        /// <summary>
        /// ("Lines", 2, "Account") gives Lines[2].Account. Nothing checks for an empty left, so
        /// ("", 0, "A") gives [0].A.
        /// </summary>
        public static string PathWithIndex(string left, int index, string right)
        {
            return string.Format("{0}[{1}].{2}", left, index, right);
        }

        #endregion

        /// <summary>
        /// Meant to appear in PathFor accessors as a positional index on any enumerable. When it
        /// runs, it returns the element through ElementAt, which walks a sequence that is not a
        /// list from its start.
        /// </summary>
        public static T Index<T>(this IEnumerable<T> collection, int index)
        {
            return collection.ElementAt(index);
        }
    }
}
