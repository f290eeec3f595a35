using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    public abstract class ValidationDuringOperationAttribute : ValidationAttribute
    {
        protected ValidationErrorCodes ValidationErrorCode { get; private set; }

        /// <summary>
        /// A single named operation restricts the check to that verb; the other constructors
        /// default to both PUT and POST.
        /// </summary>
        protected ValidationDuringOperationAttribute(string operation, ValidationErrorCodes validationErrorCode)
        {
            ValidationErrorCode = validationErrorCode;
            Operations = new[] {operation};
        }
        protected ValidationDuringOperationAttribute(ValidationErrorCodes validationErrorCode)
        {
            ValidationErrorCode = validationErrorCode;
            Operations = new[] { "PUT", "POST" };
        }

        /// <summary>
        /// Leaves ValidationErrorCode at the enum default, so results from CreateNewResult(context)
        /// carry that default code.
        /// </summary>
        protected ValidationDuringOperationAttribute()
        {
            Operations = new[] { "PUT", "POST" };
        }

        protected string[] Operations { get; private set; }
        /// <summary>
        /// Inverted sense: Success here means "skip the check", and a non-Success result means the
        /// current operation is in scope, so derived classes must carry on validating. Context
        /// items lacking "Operation", a non-string operation or an unlisted verb all skip.
        /// </summary>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (!validationContext.Items.ContainsKey(ValidationContextKeys.Operation))
            {
                return ValidationResult.Success; // Where the operation is not passed in the ValidationContext
            }

            var operation = validationContext.Items[ValidationContextKeys.Operation] as string;
            if  ((operation == null) || (Operations.All(x => x != operation)))
            {
                return ValidationResult.Success;
            }
          
            // Only a marker; derived classes compare against Success by reference and never return
            // this result.
            return new ValidationResult("");
        }

        protected static ValidationResult CreateNewResult(ValidationContext validationContext, ValidationErrorCodes validationError)
        {
            // The message is the fully qualified enum member name, for example
            // "...ValidationErrorCodes.ValueMissing", so it can be mapped to a code later, and the
            // member name is the display name.
            return new ValidationResult(typeof (ValidationErrorCodes).FullName + "." + validationError, 
                                        new[] { validationContext.DisplayName });
        }

        protected ValidationResult CreateNewResult(ValidationContext validationContext)
        {
            return CreateNewResult(validationContext, ValidationErrorCode);
        }
    }

    // This attribute is used to include or exclude particular values in API parameters
    // Typically used to enabling an API call to differentiate a default value of 0 vs
    // a truly valid value of 0, eg, to discriminate between true/false/default.
    // By including 0 into this list, it effectively makes the default value valid
    // for the specified operation.
    // If no operation is supplied, any value in the list will be valid at all times
    // (this allows this attribute to also be used to enumerate valid enums in future)
    [AttributeUsage(AttributeTargets.Property)]
    public class AcceptedValuesDuringAttribute : ValidationDuringOperationAttribute
    {
        private readonly int[] _acceptedIntValues;

        /// <summary>
        /// No accepted values and no code-specific operation, so during PUT or POST every value
        /// fails, including 0.
        /// </summary>
        public AcceptedValuesDuringAttribute() : base(ValidationErrorCodes.EnumValueNotAllowed)
        {
            _acceptedIntValues = new int[0];
        }

        public AcceptedValuesDuringAttribute(string operation, params int[] value) : base(operation, ValidationErrorCodes.EnumValueNotAllowed)
        {
            _acceptedIntValues = value;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
                return ValidationResult.Success;

            // Only boxed int values can match; a value of any other type, enums included, always
            // fails during an in-scope operation.
            if (value is int && _acceptedIntValues.Any(t => t == (int)value))
                    return ValidationResult.Success;

            return CreateNewResult(validationContext);
        }
    }
}
