/*
 * Key names under which DataContractExtensions.Validate stores the operation, root path and
 * version in the ValidationContext items for attributes to read.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    public class ValidationContextKeys
    {
        public const string Operation = "Operation";
        public const string RootPath = "RootPath";
        public const string Version = "Version";
    }
}
