/*
 * Contract exposing a single Error, marked obsolete by its own attribute.
 */
using System;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    [Obsolete("Only required for backward compatibility support of 2013.0")]
    public interface IValidationResult
    {
        Error Error { get; }
    }
}
