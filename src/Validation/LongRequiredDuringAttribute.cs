/*
 * Property validation attribute that fails when a long is missing or equals SkipValue and reports
 * the GuidEmpty code, unless the base class check returns Success first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LongRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public LongRequiredDuringAttribute(string operation)
            : base(operation, ValidationErrorCodes.GuidEmpty)
        {
            // Same as the property's default of zero.
            SkipValue = 0;
        }

        public LongRequiredDuringAttribute()
            : base(ValidationErrorCodes.GuidEmpty)
        {
        }

        /// <summary>
        /// The value treated as not supplied. It is 0 unless set, for example through a named
        /// attribute argument.
        /// </summary>
        public long SkipValue { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // Null, and anything that is not a boxed long (such as a boxed int), falls back to
            // SkipValue and so fails. With SkipValue 0, a value of 5L passes and 0L fails.
            var longValue = value as long?;
            if (longValue.GetValueOrDefault(SkipValue) != SkipValue)
            {
                return ValidationResult.Success;
            }
            return CreateNewResult(validationContext);
        }
    }
}
