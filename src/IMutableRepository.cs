/*
 * Save and delete contract for IEntity items in a repository context. When Save is not given a
 * key, it receives the key type's default value.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IMutableRepository<in TContext, T, in TKey> where TContext : IRepositoryContext where T : IEntity<TKey>
    {
        T Save(TContext context, T instance, TKey id = default(TKey));
        void Delete(TContext context, TKey id);
    }
}
