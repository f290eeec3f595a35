/*
 * Codes for not-found errors, grouped by range: the 1000s for company file states, 2000 for a
 * missing file, 3000 for a missing resource, and 4000 for unsupported document output.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain.Exceptions
{
    public enum ResourceNotFoundErrorCode
    {
        CompanyFileIsRestoring = 1000,
        CompanyFileIsUpgrading = 1001,
        CompanyFileVersionIsNotSupported = 1002,
        CompanyFileFeatureSetNotSupported = 1003,
        CompanyFileIsUndergoingMaintenance = 1010,
        CompanyFileDoesNotExist = 2000,
        ResourceDoesNotExist = 3000,
        DocumentOutputIsNotSupported = 4000,
    }
}
