/*
 * Contract for entities keyed by a Guid, with a row version, a check for new state and an optional
 * last-modified time.
 */
using System;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IEntityUid
    {
        Guid UID { get; set; }
        long RowVersion { get; set; }
        bool IsNew();
        DateTime? LastModified { get; }
    }
}
