/*
 * Walks an object graph with data-annotation validation: it checks the root, then reads each
 * public instance property that has a parameterless getter and recurses into the property values
 * and into the items of enumerables. Each validation context carries the operation name, the
 * JSON-style path to the current object and a company file version, stored under the
 * ValidationContextKeys keys. Each result's member name is rewritten as the full path from the
 * root with JSonPath.PathCombine. One visited set, shared across the whole walk, stops cycles and
 * repeat checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace VALNEVIK.AccountRight.API.Core.Domain.Validation
{
    public static class DataContractExtensions
    {
        /// <summary>
        /// Returns every result as one flat list, which is empty when the graph is valid or the
        /// target is null. When no version is given, validation runs as version 1.0.
        /// </summary>
        public static IList<ValidationResult> Validate(this object validationTarget, Version cfVersion = null, string operation = null)
        {
            var results = new List<ValidationResult>();
            var visited = new HashSet<object>();

            // Starts from an empty root path so top-level member names come out bare, for example
            // Name rather than .Name.
            Validate(validationTarget, operation, results, visited, string.Empty, cfVersion ?? new Version(1, 0));

            return results;
        }

        private static void Validate(
            object validationTarget,
            string operation,
            List<ValidationResult> aggregatedResults,
            ISet<object> visited,
            string objectRootPath,
            Version cfVersion
            )
        {
            if (validationTarget == null)
            {
                return;
            }

            // The set compares objects with their own equality, so it ends cycles such as a child
            // pointing back to its parent. It also skips any object equal to one already checked.
            if (visited.Contains(validationTarget))
            {
                return;
            }
            visited.Add(validationTarget);

            // Attributes learn the operation, path and version from this items dictionary.
            var propertyContext = new ValidationContext(validationTarget, null, new Dictionary<object, object>
                {
                    { ValidationContextKeys.Operation, operation },
                    { ValidationContextKeys.RootPath, objectRootPath },
                    { ValidationContextKeys.Version, cfVersion }
                });


            var results = new List<ValidationResult>();
            // Passing true evaluates every validation attribute, not only Required. Results go to
            // a local list so their member names can be rewritten before they are merged.
            Validator.TryValidateObject(validationTarget, propertyContext, results,true);

            // Each result keeps its message and gets one member name prefixed with the current
            // path: at root Lines[0], a failure on Account becomes Lines[0].Account.
            aggregatedResults.AddRange(results.Select(validationResult => new ValidationResult(
                validationResult.ErrorMessage,
                new[] { JSonPath.PathCombine(objectRootPath, validationResult.MemberNames.FirstOrDefault()) })));

            // Public instance properties with parameterless getters only, so indexers and static
            // properties such as DateTime.Now, which would never end the walk, are left out.
            var classProperties = validationTarget.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(
                prop => prop.CanRead &&
                        !prop.GetGetMethod().GetParameters().Any()
                );

            foreach (var prop in classProperties)
            {
                // A getter that throws ends the whole walk, with the exception wrapped in a
                // TargetInvocationException by reflection.
                var value = prop.GetGetMethod().Invoke(validationTarget, null);

                if (value == null)
                {
                    continue;
                }

                // Any enumerable value is treated as a collection: its items are validated, not
                // the collection object, each under Property[index]. For property Lines under root
                // Order, the third item's path is Order.Lines[2].
                if (value is IEnumerable)
                {
                    var collection = value as IEnumerable;
                    var i = 0;

                    // ReSharper disable once PossibleNullReferenceException
                    foreach (var item in collection)
                    {
                        Validate(item, operation, aggregatedResults, visited, JSonPath.PathCombine(objectRootPath, string.Format("{0}[{1}]", prop.Name, i)), cfVersion);
                        i++;
                    }

                    continue;
                }

                // Any other value is validated as a nested object under root.PropertyName.
                Validate(value, operation, aggregatedResults, visited, JSonPath.PathCombine(objectRootPath, prop.Name), cfVersion);
            }
        }
    }
}
