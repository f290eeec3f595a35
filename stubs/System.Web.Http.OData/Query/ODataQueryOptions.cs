// Stand-in for Web API OData 5 (System.Web.Http.OData), which no package registry here serves:
// only the members that this library's callers use.
using System.Net.Http;

namespace System.Web.Http.OData.Query
{
    /// <summary>
    /// Keeps the query context and the request, for the caller that pages by them.
    /// </summary>
    public class ODataQueryOptions
    {
        public ODataQueryOptions(ODataQueryContext context, HttpRequestMessage request)
        {
            Context = context;
            Request = request;
        }

        public ODataQueryContext Context { get; private set; }

        public HttpRequestMessage Request { get; private set; }
    }

    public class ODataQueryOptions<TEntity> : ODataQueryOptions
    {
        public ODataQueryOptions(ODataQueryContext context, HttpRequestMessage request) : base(context, request)
        {
        }
    }
}
