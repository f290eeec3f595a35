/*
 * Numeric codes for forbidden-access errors: company file not available to the user, and access
 * denied.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain.Exceptions
{
    public enum ForbiddenErrorCode
    {
        CompanyFileNotAvailableToUser = 1000,
        AccessDenied = 1001
    }
}
