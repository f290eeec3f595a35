/*
 * Numeric codes for internal server errors: 0 for unknown, the 1000s for company file states, and
 * the 2000s for library connection problems.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain.Exceptions
{
    public enum InternalServerErrorCode
    {
        Unknown = 0,
        CompanyFileIsCorrupted = 1000,
        CompanyFileIsLocked = 1001,
        CannotConnectToLibrary = 2000,
        CannotReadCompanyFileSchemaVersionFromLibraryService = 2001
    }
}
