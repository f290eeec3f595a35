using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    // this attribute can be used against an integer value only
    // it is used by the API to ensure that a required parameter is present
    // and that invalid values are not supplied. 

    [AttributeUsage(AttributeTargets.Property)]
    public class IntRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public IntRequiredDuringAttribute(string operation) : base(operation, ValidationErrorCodes.ValueMissing)
        {
            // Matches the default that the parameterless constructor leaves in place, so 0 means
            // missing unless SkipValue is set.
            SkipValue = 0;
        }
        public IntRequiredDuringAttribute() : base(ValidationErrorCodes.ValueMissing)
        {}

        public int SkipValue { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // Null or non-int values fall back to SkipValue and fail; only an int different from
            // SkipValue passes, so negative values pass when SkipValue is 0.
            if ((value as int? ?? SkipValue) != SkipValue)
                return ValidationResult.Success;
            return CreateNewResult(validationContext);
        }


    }
}
