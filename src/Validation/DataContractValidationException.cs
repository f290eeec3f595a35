/*
 * Exception that carries the data-annotation results of a failed validation. When serialized, the
 * results are stored under the ValidationResults key as an array of the nested Result type, which
 * holds only the message and member names. The deserialization constructor rebuilds them into
 * ValidationResult objects. GetObjectData and that constructor must use the same key and element
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.AccountRight.API.Core.Base;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    [Serializable]
    public class DataContractValidationException : AccountRightApiBaseException
    {
        /// <summary>
        /// Stores the given sequence as it is, so a lazy query is enumerated again on each read and
        /// again on serialization.
        /// </summary>
        public DataContractValidationException(IEnumerable<ValidationResult> validationResults)
        {
            ValidationResults = validationResults;
        }

        public IEnumerable<ValidationResult> ValidationResults { get; private set; }

        /// <summary>
        /// Serializable carrier for one result's message and member names, converted to and from
        /// ValidationResult.
        /// </summary>
        [Serializable]
        internal class Result
        {
            public string ErrorMessage { get; set; }
            public string[] MemberNames { get; set; }

            public ValidationResult ToResult()
            {
                return new ValidationResult(ErrorMessage, MemberNames);
            }

            public static Result MakeResult(ValidationResult result)
            {
                return new Result
                {
                    ErrorMessage = result.ErrorMessage,
                    MemberNames = result.MemberNames.ToArray()
                };
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        protected DataContractValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A null array written by GetObjectData leaves ValidationResults null.
            var values = (Result[])info.GetValue("ValidationResults", typeof(Result[]));
            if (values != null)
            {
                // Deferred: each enumeration builds fresh ValidationResult objects from the stored
                // array.
                ValidationResults = values.Select(v => v.ToResult());
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The results are copied into a Result array at this point, member names included, so
            // later changes to the source sequence are not carried over.
            info.AddValue("ValidationResults", ValidationResults != null
                ? ValidationResults.Select(Result.MakeResult).ToArray()
                : null);

            base.GetObjectData(info, context);
        }
    }
}
