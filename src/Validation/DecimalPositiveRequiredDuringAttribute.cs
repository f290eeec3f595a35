using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    // This is an example of another attribute that checks that a value is positive when a non-zero value
    // is required. This attribute enforces that constraint only for a specific context (the
    // supplied operation, eg POST, or PUT and POST when none is supplied).
    [AttributeUsage(AttributeTargets.Property)]
    public class DecimalPositiveRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public DecimalPositiveRequiredDuringAttribute(string operation) : base(operation, ValidationErrorCodes.DecimalNonZeroRequired)
        {}
        public DecimalPositiveRequiredDuringAttribute() : base(ValidationErrorCodes.DecimalNonZeroRequired)
        {}

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }
            
            // Unboxing cast: a null or non-decimal value throws instead of failing validation.
            // Zero and negatives both fail.
            if ((decimal)value > 0)
            {
                return ValidationResult.Success;
            }
            
            return CreateNewResult(validationContext);
        }
    }
}
