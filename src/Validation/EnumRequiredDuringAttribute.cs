using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    // this attribute can be used against an enum value to ensure it has been set
    // it will not work against a null object, nor against a non-enum object.

    // this attribute is aware of the context operation and will only evaluate the supplied
    // value against known certain known contexts and operations

    public class EnumRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        /// <summary>
        /// An enum member with this name counts as unset; set it to use another sentinel name.
        /// </summary>
        public string SkipValue { get; set; }

        public EnumRequiredDuringAttribute(string operation) : base(operation, ValidationErrorCodes.ValueMissing)
        {
            SkipValue = "NotSet";
        }

        public EnumRequiredDuringAttribute() : base(ValidationErrorCodes.ValueMissing)
        {
            SkipValue = "NotSet";
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            if (value != null)
            {
                // Non-enum values are a misuse of the attribute and throw, rather than being
                // reported as validation errors.
                if (!value.GetType().IsEnum)
                    throw new InvalidOperationException();

                // Undefined numeric values have no name and fail, as do null values and the member
                // named SkipValue.
                var name = Enum.GetName(value.GetType(), value);

                if (!String.IsNullOrEmpty(name) && name != SkipValue)
                    return ValidationResult.Success;
            }

            return CreateNewResult(validationContext);
        }
    }
}
