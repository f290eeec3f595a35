using System;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    // this attribute can be used against an integer value only
    // it is used by the API to ensure that a required parameter is present
    // and that invalid values are not supplied. 
    
    // this attribute is aware of the context operation and will only evaluate the supplied
    // value against known certain known contexts and operations

    [AttributeUsage(AttributeTargets.Property)]
    public class NotNegativeRequiredDuringAttribute : ValidationDuringOperationAttribute
    {
        public NotNegativeRequiredDuringAttribute(string operation): base(operation, ValidationErrorCodes.NotNegativeRequired)
        {}

        public NotNegativeRequiredDuringAttribute() : base(ValidationErrorCodes.NotNegativeRequired)
        { }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) != ValidationResult.Success)
            {
                // Dynamic comparison works for any numeric type. A null value gives false and
                // passes, while a non-numeric value throws at run time.
                if ((dynamic)value < (short)0) return CreateNewResult(validationContext);
            }
            return ValidationResult.Success;
        }
    }
}
