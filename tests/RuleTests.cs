/*
 * Pins down each validation attribute's rule and the operations it applies to, the walk's handling
 * of entity keys and of cycles, PathFor's indexes, keys and refusals, and how RowVersion is read
 * from JSON. Small nested types carry one attribute per property, so each failure maps to one
 * "property: Code" line from Failures.Of.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VALNEVIK.AccountRight.API.Adapter.Common;
using VALNEVIK.AccountRight.API.Core.Domain.Validation;
using Xunit;

namespace VALNEVIK.AccountRight.API.Core.Domain.Tests
{
    // The rules, branches and error paths that the jobs rest on.
    public class RuleTests
    {
        /// <summary>
        /// NotSet is 0, the value an unset Kind property holds.
        /// </summary>
        public enum Kind { NotSet, Sale }

        public class Scoped
        {
            /// <summary>
            /// Scoped to PUT only, while the form with no argument applies to both PUT and POST, as
            /// the first test shows.
            /// </summary>
            [GuidRequiredDuring("PUT")]
            public Guid PutOnly { get; set; }

            [GuidRequiredDuring]
            public Guid PutAndPost { get; set; }
        }

        public class Rules
        {
            [GuidRequiredDuring] public Guid Guid { get; set; }
            [LongRequiredDuring] public long Long { get; set; }
            /// <summary>
            /// The tests below expect -1 to fail with ValueMissing and 0 to pass.
            /// </summary>
            [IntRequiredDuring(SkipValue = -1)] public int Int { get; set; }
            [DateTimeRequiredDuring] public DateTime Date { get; set; }
            [DecimalPositiveRequiredDuring] public decimal Amount { get; set; }
            [NotNegativeRequiredDuring] public int Count { get; set; }
            [PositiveRequiredDuring] public decimal Price { get; set; }
            [RequiredDuring] public string Name { get; set; }
            [RequiredCollectionDuring] public List<string> Tags { get; set; }
            [CollectionItemNotNullDuring] public List<string> Notes { get; set; }
            [EnumRequiredDuring] public Kind Kind { get; set; }
            /// <summary>
            /// Undefined gets (Kind)9, outside the enum, in the failing case, and Kind is left at
            /// NotSet.
            /// </summary>
            [EnumRequiredDuring] public Kind Undefined { get; set; }
            /// <summary>
            /// Only 1 or 2 pass on POST; 3 fails with EnumValueNotAllowed.
            /// </summary>
            [AcceptedValuesDuring("POST", 1, 2)] public int Accepted { get; set; }
        }

        public class NotAnEnum
        {
            /// <summary>
            /// EnumRequiredDuring on an int property makes Validate throw
            /// InvalidOperationException.
            /// </summary>
            [EnumRequiredDuring] public int Kind { get; set; }
        }

        public class Node
        {
            [GuidRequiredDuring] public Guid Id { get; set; }
            /// <summary>
            /// Next lets a test link two nodes into a cycle.
            /// </summary>
            public Node Next { get; set; }
        }

        public class Ledger
        {
            public string Name { get; set; }
            public List<InvoiceLine> Lines { get; set; }
            /// <summary>
            /// ByUid's Guid key is the indexer PathFor refuses, since it is neither a string nor an
            /// integer.
            /// </summary>
            public Dictionary<string, InvoiceLine> ByName { get; set; }
            public Dictionary<Guid, InvoiceLine> ByUid { get; set; }
        }

        [Fact]
        public void Attributes_check_only_the_operations_they_name()
        {
            var scoped = new Scoped();

            // Neither calling without an operation nor calling with GET triggers either attribute.
            Assert.Empty(scoped.Validate());
            Assert.Empty(scoped.Validate(null, "GET"));
            Assert.Equal(new[] { "PutAndPost: GuidEmpty" }, Failures.Of(scoped.Validate(null, "POST")));
            Assert.Equal(new[] { "PutAndPost: GuidEmpty", "PutOnly: GuidEmpty" }, Failures.Of(scoped.Validate(null, "PUT")));
        }

        [Fact]
        public void Each_attribute_fails_on_its_own_rule()
        {
            // The codes are matched exactly: Long and Name report GuidEmpty, a negative Price
            // reports ValueEmpty, and empty Tags report ValueMissing.
            var failing = new Rules
            {
                Int = -1, Count = -1, Price = -1m, Tags = new List<string>(), Notes = new List<string> { null },
                Undefined = (Kind)9, Accepted = 3
            };

            Assert.Equal(new[]
            {
                "Accepted: EnumValueNotAllowed", "Amount: DecimalNonZeroRequired", "Count: NotNegativeRequired",
                "Date: ValueMissing", "Guid: GuidEmpty", "Int: ValueMissing", "Kind: ValueMissing", "Long: GuidEmpty",
                "Name: GuidEmpty", "Notes: CollectionContainedNull", "Price: ValueEmpty", "Tags: ValueMissing",
                "Undefined: ValueMissing"
            }, Failures.Of(failing.Validate(null, "POST")));

            // These are boundary values that pass: Int 0, Count 0, Price 0, and an empty Name,
            // which RequiredDuring accepts although null fails.
            var passing = new Rules
            {
                Guid = Guid.NewGuid(), Long = 5, Int = 0, Date = new DateTime(2026, 1, 2), Amount = 1m, Count = 0, Price = 0m,
                Name = "", Tags = new List<string> { "a" }, Notes = new List<string> { "b" }, Kind = Kind.Sale,
                Undefined = Kind.Sale, Accepted = 2
            };
            Assert.Empty(passing.Validate(null, "POST"));

            Assert.Throws<InvalidOperationException>(() => new NotAnEnum { Kind = 1 }.Validate(null, "POST"));
        }

        [Fact]
        public void A_payload_holding_dates_validates_instead_of_crashing()
        {
            // LastModified is set and Date is left at its default, and the only failure expected
            // is Date: ValueMissing.
            var invoice = new Invoice { LastModified = new DateTime(2026, 1, 3), Lines = new List<InvoiceLine> { new InvoiceLine { Amount = 1m } } };

            Assert.Equal(new[] { "Date: ValueMissing" }, Failures.Of(invoice.Validate(null, "POST")));

            invoice.Date = new DateTime(2026, 1, 2);
            Assert.Empty(invoice.Validate(null, "POST"));
        }

        [Fact]
        public void The_walk_checks_entity_keys_on_PUT_only_and_ends_at_a_cycle()
        {
            var invoice = new Invoice { Date = new DateTime(2026, 1, 2), Lines = new List<InvoiceLine> { new InvoiceLine { Amount = 1m } } };

            // On PUT the entity's own UID and RowVersion are required; on POST they are not
            // checked.
            Assert.Equal(new[] { "RowVersion: GuidEmpty", "UID: GuidEmpty" }, Failures.Of(invoice.Validate(null, "PUT")));
            Assert.Empty(invoice.Validate(null, "POST"));

            var first = new Node { Id = Guid.NewGuid() };
            // first.Next.Next is first again; the walk reports the second node's empty Id once, as
            // Next.Id, and ends instead of looping.
            first.Next = new Node { Next = first };
            Assert.Equal(new[] { "Next.Id: GuidEmpty" }, Failures.Of(first.Validate(null, "POST")));
        }

        [Fact]
        public void PathFor_reads_indexes_and_keys()
        {
            var i = 3;

            // The captured local i is evaluated, so the index reads 3, and i + 1 reads 4.
            Assert.Equal("Lines[3].Amount", JSonPath.PathFor((Ledger x) => x.Lines[i].Amount));
            Assert.Equal("Lines[4]", JSonPath.PathFor((Ledger x) => x.Lines[i + 1]));
            // String keys are quoted and an inner quote is escaped, so the key a"b becomes
            // ["a\"b"].
            Assert.Equal("ByName[\"a\\\"b\"].Amount", JSonPath.PathFor((Ledger x) => x.ByName["a\"b"].Amount));
        }

        [Fact]
        public void PathFor_refuses_what_has_no_path()
        {
            var other = new Ledger();

            // Each shape without a path throws a plain Exception with a fixed message: a method
            // call, an expression not rooted in the lambda's parameter, and a Guid indexer.
            Assert.Equal("Cannot call methods on accessor", Assert.Throws<Exception>(() => JSonPath.PathFor((Ledger x) => x.Name.Trim())).Message);
            Assert.Equal("Unrecognised expression", Assert.Throws<Exception>(() => JSonPath.PathFor((Ledger x) => other.Name)).Message);
            Assert.Equal("Indexer must be string or integer", Assert.Throws<Exception>(() => JSonPath.PathFor((Ledger x) => x.ByUid[Guid.Empty])).Message);
        }

        [Fact]
        public void Null_validation_results_stay_null_across_serialization()
        {
            // A null results array comes back as null, not as an empty one.
            Assert.Null(JobTests.BinaryRoundTrip(new DataContractValidationException(null)).ValidationResults);
        }

        [Fact]
        public void RowVersion_travels_as_a_string_and_reads_as_0_when_unparsable()
        {
            var invoice = new Invoice { RowVersion = 5 };
            // An unparsable string replaces the earlier 5 with 0 instead of throwing.
            JsonConvert.PopulateObject("{\"RowVersion\":\"not a number\"}", invoice);
            Assert.Equal(0, invoice.RowVersion);

            // BaseUriEntity<int> also writes RowVersion as a string.
            Assert.Contains("\"RowVersion\":\"7\"", JsonConvert.SerializeObject(new BaseUriEntity<int> { Id = 3, RowVersion = 7 }));
        }
    }
}
