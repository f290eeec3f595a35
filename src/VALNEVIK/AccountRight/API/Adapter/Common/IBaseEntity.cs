/*
 * Contract that lets callers set an entity's new-state flag.
 */
namespace VALNEVIK.AccountRight.API.Adapter.Common
{
    public interface IBaseEntity
    {
        void SetIsNew(bool isNew);
    }
}
