using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VALNEVIK.AccountRight.API.Core.Base;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    // this attribute can be used against an IEnumerable (of type object, whatever)
    // it is used by the API to ensure that no items in the collection are null.
    //
    // this attribute is aware of the context operation and will only evaluate the supplied
    // value against known certain known contexts and operations

    [AttributeUsage(AttributeTargets.Property)]
    public class CollectionItemNotNullDuringAttribute : ValidationDuringOperationAttribute
    {
        public CollectionItemNotNullDuringAttribute(string operation) : base(operation, ValidationErrorCodes.CollectionContainedNull)
        { }
        public CollectionItemNotNullDuringAttribute() : base(ValidationErrorCodes.CollectionContainedNull)
        { }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (base.IsValid(value, validationContext) == ValidationResult.Success)
            {
                return ValidationResult.Success;
            }
            // Covariance lets lists of reference types match IEnumerable<object>, but collections
            // of value types give null here and always pass.
            var collection = value as IEnumerable<object>;
            // Null or empty collections pass; this check only rejects null items, and
            // RequiredCollectionDuring covers presence.
            if (collection == null || !collection.Any())
            {
                return ValidationResult.Success;
            }

            if (collection.Any(c => c == null))
            {
                return CreateNewResult(validationContext);
            }
            return ValidationResult.Success;
        }
    }
}
