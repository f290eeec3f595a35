/*
 * Contract for entities keyed by a generic Id, with a row version and a check for new state.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IEntity<TKey>
    {
        TKey Id { get; set; }
        long RowVersion { get; set; }
        bool IsNew();
    }
}
