/*
 * Property validation attribute that fails when a Guid is missing or empty and reports the
 * GuidEmpty code, unless the base class check returns Success first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class GuidRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public GuidRequiredDuringAttribute(string operation)
            : base(operation, ValidationErrorCodes.GuidEmpty)
        {
        }

        public GuidRequiredDuringAttribute()
            : base(ValidationErrorCodes.GuidEmpty)
        {
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // When the base check succeeds, the value is accepted without being examined.
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // Null, and any value that is not a Guid, becomes Guid.Empty here and fails; any
            // non-empty Guid passes.
            var guidValue = value as Guid?;
            if (guidValue.GetValueOrDefault() != Guid.Empty)
            {
                return ValidationResult.Success;
            }

            return CreateNewResult(validationContext);
        }
    }
}
