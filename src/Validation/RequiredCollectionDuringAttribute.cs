using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    // this attribute can be used against an IEnumerable - 
    // it is used by the API to ensure that a required collection parameter is present
    // and that empty collections are not supplied. 

    // this attribute is aware of the context operation and will only evaluate the supplied
    // value against known certain known contexts and operations

    [AttributeUsage(AttributeTargets.Property)]
    public class RequiredCollectionDuringAttribute : ValidationDuringOperationAttribute
    {
        public RequiredCollectionDuringAttribute(string operation) : base(operation, ValidationErrorCodes.CollectionNotEmptyRequired)
        { }
        /// <summary>
        /// Defaults to ValueMissing, while the operation-specific constructor reports
        /// CollectionNotEmptyRequired for the same failure.
        /// </summary>
        public RequiredCollectionDuringAttribute() : base(ValidationErrorCodes.ValueMissing)
        { }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }

            // A value-type collection such as List<int> does not cast and so fails as if it were
            // missing, even when it has items.
            var collection = value as IEnumerable<object>;

            if (collection != null && collection.Any()) // We have a collection, it can't be empty
            {
                return ValidationResult.Success;
            }

            return CreateNewResult(validationContext);
        }
    }
}
