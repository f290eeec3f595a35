/*
 * Defines the resource graph that the tests validate and serialize: an invoice with a date and
 * line list required on POST, lines whose amount must be non-zero, and a customer link checked by
 * BaseLinkValidation. The empty DataContract namespace and the DataMember marks shape what
 * DataContractSerializer writes and reads. Failures reduces validation results to sorted "path:
 * Code" strings, so that a test compares a whole set of failures whatever order Validate yields
 * them in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using VALNEVIK.AccountRight.API.Adapter.Common;
using VALNEVIK.AccountRight.API.Core.Domain.Validation;

namespace VALNEVIK.AccountRight.API.Core.Domain.Tests
{
    // A caller's resource, as the web API defines it on the library's base entities and attributes.
    [DataContract(Namespace = "")]
    public class Invoice : BaseUriEntity2
    {
        [DataMember]
        [DateTimeRequiredDuring("POST")]
        public DateTime Date { get; set; }

        [DataMember]
        [RequiredCollectionDuring("POST")]
        public List<InvoiceLine> Lines { get; set; }

        [DataMember]
        public CustomerLink Customer { get; set; }
    }

    [DataContract(Namespace = "")]
    public class InvoiceLine
    {
        [DataMember]
        [DecimalPositiveRequiredDuring]
        public decimal Amount { get; set; }

        /// <summary>
        /// A line's own customer link gives the tests a nested path such as
        /// "Lines[2].Customer.UID".
        /// </summary>
        [DataMember]
        public CustomerLink Customer { get; set; }
    }

    [BaseLinkValidation]
    [DataContract(Namespace = "")]
    public class CustomerLink : BaseLink
    {
    }

    public static class Failures
    {
        /// <summary>
        /// The enum's namespace and type name plus a dot, which each result's message carries
        /// before the code's name.
        /// </summary>
        private const string CodePrefix = "VALNEVIK.AccountRight.API.Core.Base.ValidationErrorCodes.";

        // Each failure as "path: Code", sorted; a message without the code prefix shows whole.
        public static string[] Of(IEnumerable<ValidationResult> results)
        {
            // Several member names join with "|"; the ordinal sort fixes the expected order, so
            // "Amount: ..." comes before "Count: ..." and "Customer.UID" before "Lines[1].Amount".
            return results.Select(r => string.Join("|", r.MemberNames) + ": " + r.ErrorMessage.Replace(CodePrefix, ""))
                          .OrderBy(s => s, StringComparer.Ordinal)
                          .ToArray();
        }
    }
}
