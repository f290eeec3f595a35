/*
 * Carries per-request settings: the HTTP method, an optional Guid Id and a warnings-as-errors
 * flag.
 */
using System;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    [Serializable]
    public class OperationContext
    {
        public bool WarningsAsErrors { get; set; }
        public string HttpMethod { get; set; }
        public Guid? Id { get; set; }
    }
}
