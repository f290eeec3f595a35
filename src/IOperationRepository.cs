/*
 * Contract for running one request against a context and returning a response.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IOperationRepository<in TContext, TRequest, TResponse>
    {
        TResponse Execute(TContext context, TRequest request);
    }
}
