/*
 * Property validation attribute that rejects values whose text form starts with a minus sign and
 * reports the ValueEmpty code. Null and zero pass, and the base class check can accept a value
 * first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PositiveRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public PositiveRequiredDuringAttribute(string operation)
            : base(operation, ValidationErrorCodes.ValueEmpty)
        {
        }

        public PositiveRequiredDuringAttribute()
            : base(ValidationErrorCodes.ValueEmpty)
        {
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // A missing value passes this check.
            if (value == null)
            {
                return ValidationResult.Success;
            }

            // The sign is judged on the ToString output: -3 gives "-3" and fails, while 0 and 3
            // pass. Any type is accepted, so a string that starts with a dash also fails.
            if (!value.ToString().StartsWith("-"))
            {
                return ValidationResult.Success;
            }

            return CreateNewResult(validationContext);
        }
    }
}
