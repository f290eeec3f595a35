using System.Net.Http;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    // This custom Query Options class allows a paging operation to be done directly on
    // a data query source, rather than by applying all the query options to an IQuerable
    // and returning that. This approach allows a more efficient and optimised query plan
    // to be created by the relatively limited query support offered by LinqToSql.
    public class ApiODataQueryOptions<T>: ODataQueryOptions<T>
    {
        /// <summary>
        /// The request is passed through unchanged; whether paging was already applied is signalled
        /// only by the two properties below, which callers set themselves.
        /// </summary>
        public ApiODataQueryOptions(ODataQueryContext context, HttpRequestMessage request) : base(context, request) { }

        // This indicates whether or not the paging query options have been applied to the items
        // directly in the persistence layer, ie, via appropriate orders, skips, takes
        // that avoids subsequent requirement to call .ApplyTo() directly.
        public bool PagingAppliedDirectly { get; set; }

        // This is a stop-gap measure for populating the InlineCount before the query options
        // are applied to the datasource, and that data source is run through a query that could
        // alter the numbers of items returned (ie, the takes and skips concept being counted)
        public int PrePagedInlineCount { get; set; }
    }
}
