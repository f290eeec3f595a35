/*
 * Runs the library's main uses end to end: validation paths during an operation, JSonPath path
 * building, error-code messages, binary serialization of validation exceptions, the JSON and XML
 * shapes of entities, and the legacy ErrorList. Each test builds its objects inline and asserts on
 * output strings or on round-tripped copies. BinaryRoundTrip is shared with RuleTests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using VALNEVIK.AccountRight.API.Adapter.Common;
using VALNEVIK.AccountRight.API.Core.Domain.Exceptions;
using VALNEVIK.AccountRight.API.Core.Domain.Validation;
using Xunit;

namespace VALNEVIK.AccountRight.API.Core.Domain.Tests
{
    // One test a job of JOBS.md, J1 to J6.
    public class JobTests
    {
        [Fact]
        public void J1_Validate_names_each_failure_by_its_path_during_the_operation()
        {
            var invoice = new Invoice
            {
                Date = new DateTime(2026, 1, 2),
                Lines = new List<InvoiceLine> { new InvoiceLine { Amount = 5m }, new InvoiceLine { Amount = 0m } },
                Customer = new CustomerLink()
            };

            // "POST" is the operation that scopes the attributes; null is passed as the first
            // argument.
            var results = invoice.Validate(null, "POST");

            // Indexes show in the path, so the failing line is reported as Lines[1] and the link's
            // key as Customer.UID.
            Assert.Equal(new[] { "Customer.UID: ValueMissing", "Lines[1].Amount: DecimalNonZeroRequired" }, Failures.Of(results));
            // The raw message keeps the enum's full name; only Failures.Of strips it.
            Assert.Contains(results, r => r.ErrorMessage == "VALNEVIK.AccountRight.API.Core.Base.ValidationErrorCodes.ValueMissing");
            // With no operation given, nothing is reported, not even the zero amount or the
            // missing UID.
            Assert.Empty(invoice.Validate());
        }

        [Fact]
        public void J2_Paths_name_a_field()
        {
            // Index(2) stands for the list element inside the expression, and PathFor renders it
            // as [2].
            Assert.Equal("Lines[2].Customer.UID", JSonPath.PathFor((Invoice x) => x.Lines.Index(2).Customer.UID));
            Assert.Equal("Lines[2].Amount", JSonPath.PathCombine("Lines[2]", "Amount"));
            // An empty prefix yields the bare member name, without a leading dot.
            Assert.Equal("Amount", JSonPath.PathCombine("", "Amount"));
            Assert.Equal("Lines[2].Amount", JSonPath.PathWithIndex("Lines", 2, "Amount"));
        }

        [Fact]
        public void J3_Error_codes_give_their_messages()
        {
            Assert.Equal("The company file is locked. It might be checked out, or is a read-only file.", InternalServerErrorCode.CompanyFileIsLocked.ToMessage());
            // A code with no message gives null, as Unknown and AccessDenied show.
            Assert.Null(InternalServerErrorCode.Unknown.ToMessage());
            Assert.Equal("The Company File is not available to current user", ForbiddenErrorCode.CompanyFileNotAvailableToUser.ToMessage());
            Assert.Null(ForbiddenErrorCode.AccessDenied.ToMessage());
            Assert.Equal("The company file can't be found. It might have been deleted.", ResourceNotFoundErrorCode.CompanyFileDoesNotExist.ToMessage());
        }

        [Fact]
        public void J4_Validation_failures_cross_a_serialization_boundary()
        {
            var results = new[] { new ValidationResult("Code.ValueMissing", new[] { "Customer.UID" }) };

            // The copy must keep each result's message and member names through the exception's
            // serialization constructor.
            var copy = BinaryRoundTrip(new DataContractValidationException(results));

            var result = Assert.Single(copy.ValidationResults);
            Assert.Equal("Code.ValueMissing", result.ErrorMessage);
            Assert.Equal(new[] { "Customer.UID" }, result.MemberNames);
        }

        internal static T BinaryRoundTrip<T>(T value)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                // Serialize leaves the stream at its end, so it is rewound before Deserialize
                // reads it back.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void J5_Entities_shape_their_payloads()
        {
            var uid = Guid.NewGuid();
            var invoice = new Invoice { UID = uid, RowVersion = 1234567, Uri = new Uri("http://localhost/Sale/Invoice/" + uid) };

            var json = JsonConvert.SerializeObject(invoice);

            // JSON carries RowVersion as the string "1234567" and the Uri under the key "URI", and
            // it leaves Created and LastModified out.
            Assert.Contains("\"RowVersion\":\"1234567\"", json);
            Assert.Contains("\"URI\":\"http://localhost/Sale/Invoice/" + uid + "\"", json);
            Assert.DoesNotContain("Created", json);
            Assert.DoesNotContain("LastModified", json);
            // Reading back parses the string into RowVersion and restores UID.
            var fromJson = JsonConvert.DeserializeObject<Invoice>(json);
            Assert.Equal(1234567, fromJson.RowVersion);
            Assert.Equal(uid, fromJson.UID);

            // The XML round trip goes through the data contract marks rather than JSON.NET's.
            var serializer = new DataContractSerializer(typeof(Invoice));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, invoice);
                stream.Position = 0;
                var fromXml = (Invoice)serializer.ReadObject(stream);
                Assert.Equal(1234567, fromXml.RowVersion);
                Assert.Equal(invoice.Uri, fromXml.Uri);
            }

            // IsNew is false here and then follows SetIsNew, which is reached through the
            // IBaseEntity interface.
            Assert.False(invoice.IsNew());
            ((IBaseEntity)invoice).SetIsNew(true);
            Assert.True(invoice.IsNew());
        }

#pragma warning disable 618 // Error and ErrorList are kept for 2013.0 clients
        [Fact]
        public void J6_ErrorList_takes_the_errors_once_for_legacy_clients()
        {
            // names grows after the ErrorList is built from a lazy Select, so only "First"
            // surviving shows that the sequence was read once, at construction.
            var names = new List<string> { "First" };
            var list = new ErrorList(names.Select(n => new Error { Name = n, ErrorCode = 7 }));
            names.Add("Second");

            var serializer = new DataContractSerializer(typeof(ErrorList));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, list);
                stream.Position = 0;
                var copy = (ErrorList)serializer.ReadObject(stream);
                var error = Assert.Single(copy.Errors);
                Assert.Equal("First", error.Name);
                Assert.Equal(7, error.ErrorCode);
                // The copy also carries a fixed notice in Information, alongside the errors.
                Assert.Equal("Warning, error messages have not been finalised in this release and may change", copy.Information);
            }
        }
#pragma warning restore 618
    }
}
