/*
 * Property validation attribute that fails only on null and reports the GuidEmpty code, unless the
 * base class check returns Success first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Resources;
using VALNEVIK.AccountRight.API.Core.Base;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class RequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public RequiredDuringAttribute(string operation)
            : base(operation, ValidationErrorCodes.GuidEmpty)
        {
        }

        public RequiredDuringAttribute()
            : base(ValidationErrorCodes.GuidEmpty)
        {
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // Any non-null value passes, including an empty string, a zero or an empty Guid.
            if (value != null)
            {
                return ValidationResult.Success;
            }


            return CreateNewResult(validationContext);
        }
    }
}
