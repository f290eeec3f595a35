using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace VALNEVIK.AccountRight.API.Core.Domain
{
    /// <summary>
    /// An error. This class is redundant and will soon be removed from the build. It remains here only to provide
    /// backward compatibility support to the POC clients written for the 1st release.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obsolete("Only required for backward compatibility support of 2013.0")]
    public class Error
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string AdditionalDetails { get; set; }
        [DataMember]
        public int ErrorCode { get; set; }
    }

    [DataContract]
    [Obsolete("Only required for backward compatibility support of 2013.0")]
    // This object is redundant and will soon be removed from the design. The resource designs were already completed
    // when the decision to alter the error handling was made and shared with the SDK team, who have started
    // to develop against this error handling. Changing the error handling now would affect all the other resources
    // documentation and coding.
    public class ErrorList
    {
        /// <summary>
        /// Materialises the sequence once, so a deferred query is enumerated here and later changes
        /// to the source do not show. A null argument throws.
        /// </summary>
        public ErrorList(IEnumerable<Error> errors)
        {
            Errors = errors.ToArray();
            Information = "Warning, error messages have not been finalised in this release and may change";
        }

        [DataMember]
        public Error[] Errors { get; set; }
        [DataMember]
        public string Information { get; set; }
    }
}
