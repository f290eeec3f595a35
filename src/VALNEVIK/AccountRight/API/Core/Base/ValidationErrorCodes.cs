namespace VALNEVIK.AccountRight.API.Core.Base
{
    /// <summary>
    /// Codes of validation failures; a result's message is the code's full name, such as
    /// "VALNEVIK.AccountRight.API.Core.Base.ValidationErrorCodes.ValueMissing".
    /// </summary>
    public enum ValidationErrorCodes
    {
        ValueMissing,
        GuidEmpty,
        ValueEmpty,
        NotNegativeRequired,
        DecimalNonZeroRequired,
        CollectionNotEmptyRequired,
        CollectionContainedNull,
        EnumValueNotAllowed
    }
}
