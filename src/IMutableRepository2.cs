/*
 * Save and delete contract for Guid-keyed entities: save takes no key argument, and delete takes a
 * separate key type.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IMutableRepository2<in TContext, T, in TKey> where TContext : IRepositoryContext where T : IEntityUid
    {
        T SaveByUid(TContext context, T instance);
        void Delete(TContext context, TKey id);
    }
}
