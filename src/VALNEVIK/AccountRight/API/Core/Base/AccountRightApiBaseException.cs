using System;
using System.Runtime.Serialization;

namespace VALNEVIK.AccountRight.API.Core.Base
{
    /// <summary>
    /// Base of the API's own exceptions; serializable, so that they can cross a serialization
    /// boundary.
    /// </summary>
    [Serializable]
    public class AccountRightApiBaseException : Exception
    {
        public AccountRightApiBaseException()
        {
        }

        protected AccountRightApiBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
