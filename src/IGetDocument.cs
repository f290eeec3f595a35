/*
 * Contract for fetching a document's bytes from a context, a Guid id and a URI.
 */
using System;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IGetDocument<in TContext>
    {
        byte[] GetDocument(TContext context, Guid id, Uri uri);
    }
}
