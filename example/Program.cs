/*
 * Validates a sample invoice as a POST and prints each failure as its member path and its error
 * code, then prints the message for one not-found error code. Invoice, InvoiceLine and
 * CustomerLink carry the library's validation attributes, and Validate reads those attributes as
 * it walks the invoice and its lines and link.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.AccountRight.API.Adapter.Common;
using VALNEVIK.AccountRight.API.Core.Domain.Exceptions;
using VALNEVIK.AccountRight.API.Core.Domain.Validation;

namespace VALNEVIK.AccountRight.API.Example
{
    public class Invoice : BaseUriEntity2
    {
        [DateTimeRequiredDuring("POST")]
        public DateTime Date { get; set; }

        [RequiredCollectionDuring("POST")]
        public List<InvoiceLine> Lines { get; set; }

        public CustomerLink Customer { get; set; }
    }

    public class InvoiceLine
    {
        [DecimalPositiveRequiredDuring]
        public decimal Amount { get; set; }
    }

    [BaseLinkValidation]
    public class CustomerLink : BaseLink
    {
    }

    public static class Program
    {
        public static void Main()
        {
            // The second line's zero amount and the customer link with no UID are the values meant
            // to fail, while the date and lines meet the POST checks.
            var invoice = new Invoice
            {
                Date = new DateTime(2026, 1, 2),
                Lines = new List<InvoiceLine> { new InvoiceLine { Amount = 120m }, new InvoiceLine { Amount = 0m } },
                Customer = new CustomerLink()
            };

            // Each message is the failure's code, such as "...ValidationErrorCodes.ValueMissing".
            foreach (var result in invoice.Validate(null, "POST"))
            {
                // LastIndexOf gives -1 when the message has no dot, so adding 1 starts Substring
                // at 0 and the whole message prints; "X.ValueMissing" prints as "ValueMissing".
                var code = result.ErrorMessage.Substring(result.ErrorMessage.LastIndexOf('.') + 1);
                Console.WriteLine("{0}: {1}", string.Join(", ", result.MemberNames), code);
            }

            Console.WriteLine(ResourceNotFoundErrorCode.CompanyFileDoesNotExist.ToMessage());
        }
    }
}
