/*
 * Extends the single-request operation contract with reads by string id or as a queryable range,
 * both of which take the original request URI. It also adds an update that takes an
 * OperationContext. GetRange's OData options default to null.
 */
using System.Linq;
using System.Web.Http;
using System.Web.Http.OData.Query;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IOperationRepositoryEx<in TContext, TRequest, TResponse> : IOperationRepository<TContext, TRequest, TResponse>
    {
        TResponse Get(TContext companyFile, string id, string originalRequestUri);
        IQueryable<TResponse> GetRange(TContext companyFile, string originalRequestUri, ODataQueryOptions oDataQueryOptions = null);
        TResponse Update(TContext companyFile, TRequest request, OperationContext operationContext);
    }
}
