/*
 * Contract for asking whether the company file in a given context is read-only.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface ICompanyFileLicenceRepository<TContext> where TContext : IRepositoryContext
    {
        bool IsReadOnly(TContext companyFile);
    }
}
