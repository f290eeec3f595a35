/*
 * Class-level check that a BaseLink has a non-empty UID. It has no constructor of its own, so the
 * base default applies and the check runs only during PUT or POST.
 */
using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Adapter.Common;
using VALNEVIK.AccountRight.API.Core.Base;
using VALNEVIK.AccountRight.API.Core.Domain.Validation;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BaseLinkValidationAttribute : ValidationDuringOperationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A Success from the base means no operation is in the context or it is not one of the
            // configured ones; only then is the UID check skipped.
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // A null value passes; any value that is not a BaseLink throws InvalidCastException.
            var baseLink = (BaseLink) value;

            if ((baseLink != null) && (baseLink.UID == Guid.Empty))
            {
                // The member reported is always "UID", not the context DisplayName that
                // CreateNewResult uses.
                return new ValidationResult(typeof(ValidationErrorCodes).FullName + "." + ValidationErrorCodes.ValueMissing,
                                            new[] { "UID"});
            }
            return ValidationResult.Success;
        }
    }
}
