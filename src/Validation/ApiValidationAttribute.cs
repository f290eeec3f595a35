/*
 * Base for attributes that check a value themselves and return any number of ValidationResult
 * entries, rather than the single result of ValidationAttribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using VALNEVIK.AccountRight.API.Adapter.Common;
using VALNEVIK.AccountRight.API.Core.Base;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    public abstract class ApiValidationAttribute : Attribute
    {
        public abstract IEnumerable<ValidationResult> Validate(object value);
    }
}
