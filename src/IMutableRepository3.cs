/*
 * Save and delete contract for Guid-keyed entities whose calls also take an OperationContext;
 * TContext has no constraint here.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IMutableRepository3<in TContext, T, in TKey> where T : IEntityUid
    {
        T Save(TContext apiCompanyFile, OperationContext context, T instance);
        void Delete(TContext apiCompanyFile, OperationContext context, TKey id);
    }
}
