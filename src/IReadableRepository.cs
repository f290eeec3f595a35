/*
 * Read contract that returns one item by key or a queryable range; the OData query options are
 * optional and null by default.
 */
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData.Query;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IReadableRepository<in TContext, T, in TKey>
    {
        IQueryable<T> GetRange(TContext context, ODataQueryOptions options = null);
        T Get(TContext context, TKey id);
    }
}
