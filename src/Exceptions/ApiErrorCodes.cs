/*
 * Turns internal error codes into messages shown to API callers, through one extension method per
 * error-code enum: internal server errors, forbidden access and resource-not-found conditions.
 * Each method is a plain switch that returns a fixed message for the codes it lists. Any code a
 * switch does not list returns null, so a caller must cope with having no message. The file also
 * defines ValidationError, a simple holder that pairs a numeric code with a name and a message.
 */
namespace VALNEVIK.AccountRight.API.Core.Domain.Exceptions
{
    public static class InternalServerErrorExtensions
    {
        public static string ToMessage(this InternalServerErrorCode errorCode)
        {
            switch (errorCode)
            {
                case InternalServerErrorCode.CompanyFileIsCorrupted:
                    // The message shows the same text whether the file is really corrupt or only
                    // looks that way.
                    return "There’s a problem with the company file. It might be corrupt.";
                case InternalServerErrorCode.CompanyFileIsLocked:
                    return "The company file is locked. It might be checked out, or is a read-only file.";
                case InternalServerErrorCode.CannotConnectToLibrary:
                    return "Cannot connect to Library Service.";
                case InternalServerErrorCode.CannotReadCompanyFileSchemaVersionFromLibraryService:
                    return "Company File schema version cannot be determined.";
                // Covers enum values added later and undefined casts such as
                // (InternalServerErrorCode)999, so the caller gets null here rather than an
                // exception.
                default:
                    return null;
            }
        }
    }

    public static class ForbiddenErrorCodeExtensions
    {
        public static string ToMessage(this ForbiddenErrorCode errorCode)
        {
            switch (errorCode)
            {
                case ForbiddenErrorCode.CompanyFileNotAvailableToUser:
                    // Forbidden access is explained for one condition only; every other forbidden
                    // code returns null.
                    return "The Company File is not available to current user";
                default:
                    return null;
            }
        }
    }

    public static class ResourceNotFoundExtensions
    {
        public static string ToMessage(this ResourceNotFoundErrorCode errorCode)
        {
            switch (errorCode)
            {
                // Restoring, upgrading, maintenance and unsupported version or feature set are all
                // filed as not-found conditions beside truly missing files and resources, so a
                // client sees them under the same category.
                case ResourceNotFoundErrorCode.CompanyFileIsRestoring:
                    return "The Company File is restoring.";
                case ResourceNotFoundErrorCode.CompanyFileIsUpgrading:
                    return "The Company File is upgrading.";
                case ResourceNotFoundErrorCode.CompanyFileVersionIsNotSupported:
                    return "The Company File version is not supported.";
                case ResourceNotFoundErrorCode.CompanyFileFeatureSetNotSupported:
                    return "The Company File feature set is not supported.";
                case ResourceNotFoundErrorCode.CompanyFileDoesNotExist:
                    return "The company file can't be found. It might have been deleted.";
                case ResourceNotFoundErrorCode.ResourceDoesNotExist:
                    return "The resource can't be found. It might have been deleted.";
                case ResourceNotFoundErrorCode.CompanyFileIsUndergoingMaintenance:
                    return "The company file is undergoing maintenance and will be available shortly.";
                case ResourceNotFoundErrorCode.DocumentOutputIsNotSupported:
                    // The only message that gives possible causes for the failure.
                    return "The Document output is not supported against the current company file. Possible causes: Pdf format is requested against an older CF version.";
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Code is a plain int with no tie to any enum, so any number can be stored in it.
    /// </summary>
    public class ValidationError
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
    }
}
