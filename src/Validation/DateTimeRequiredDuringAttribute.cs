using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    // this attribute can be used against a datetime value only
    // it is used by the API to ensure that a required parameter is present.

    // this attribute is aware of the context operation and will only evaluate the supplied
    // value against known certain known contexts and operations

    [AttributeUsage(AttributeTargets.Property)]
    public class DateTimeRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public DateTime SkipValue { get; set; }

        public DateTimeRequiredDuringAttribute(string operation) : base(operation, ValidationErrorCodes.ValueMissing)
        {
            // The parameterless constructor leaves SkipValue at default(DateTime), which is also
            // MinValue, so both treat an unset date as missing.
            SkipValue = DateTime.MinValue;
        }

        public DateTimeRequiredDuringAttribute() : base(ValidationErrorCodes.ValueMissing)
        { }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // Null and non-DateTime values fall back to SkipValue and therefore fail, as does a
            // date equal to SkipValue.
            if ((value as DateTime? ?? SkipValue) != SkipValue)
                return ValidationResult.Success;
            return CreateNewResult(validationContext);
        }


    }
}
