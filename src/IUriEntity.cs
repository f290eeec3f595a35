/*
 * Contract for entities that expose a URI that can be read and set.
 */
using System;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    public interface IUriEntity
    {
        Uri Uri { get; set; }
    }
}
