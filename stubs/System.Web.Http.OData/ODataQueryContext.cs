// Stand-in for Web API OData 5 (System.Web.Http.OData), which no package registry here serves:
// only the members that this library's callers use.
using System;

namespace System.Web.Http.OData
{
    /// <summary>
    /// The element type that a query runs over.
    /// </summary>
    public class ODataQueryContext
    {
        public ODataQueryContext(Type elementType)
        {
            ElementType = elementType;
        }

        public Type ElementType { get; private set; }
    }
}
