using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using VALNEVIK.AccountRight.API.Core.Domain;
using VALNEVIK.AccountRight.API.Core.Domain.Validation;

namespace VALNEVIK.AccountRight.API.Adapter.Common
{
    // This base class should no longer be used. All VALNEVIK APIs should be
    // based on BaseEntity2 which is generally consistent with the VALNEVIK
    // Style guidelines - not all derived classes are yet updated because
    // the change to a UID/URI based approach would be incompatible.
    [Serializable, DataContract(Namespace = "")]
    public class BaseEntity<TKey> : IEntity<TKey>, IBaseEntity
    {
        [DataMember]
        public TKey Id { get; set; }

        private long _rowVersion;

        [IgnoreDataMember]
        public long RowVersion
        {
            get { return _rowVersion; }
            set { _rowVersion = value; }
        }

        /// <summary>
        /// Row version travels on the wire as an invariant-culture string, so 1234567 serialises as
        /// "1234567" with no group separators. A missing or unparsable string leaves the version at
        /// 0.
        /// </summary>
        [DataMember(Name = "RowVersion")]
        string RowVersionStr
        {
            get
            {
                return _rowVersion.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                long rowVersion;
                // The parse result is ignored; on failure TryParse yields 0, which is what gets
                // stored.
                long.TryParse(value, out rowVersion);
                _rowVersion = rowVersion;
            }
        }

        private bool _isNew;

        /// <summary>
        /// The new flag can only be set through the explicit IBaseEntity interface, so callers
        /// holding the concrete type can read it but not change it.
        /// </summary>
        public bool IsNew()
        {
            return _isNew;
        }

        void IBaseEntity.SetIsNew(bool isNew)
        {
            _isNew = isNew;
        }

        /// <summary>
        /// Used internally by the Import to record mapping between payload records and our own records
        /// </summary>
        [IgnoreDataMember]
        public int RawRecordId { get; set; }

        /// <summary>
        /// Always false, so any serializer honouring the ShouldSerialize pattern never writes
        /// RawRecordId, even though it is a public property.
        /// </summary>
        public bool ShouldSerializeRawRecordId()
        {
            return false;
        }

    }

    [Serializable, DataContract(Namespace = "")]
    public class BaseUriEntity<TKey> : BaseEntity<TKey>, IUriEntity
    {
        [DataMember]
        public Uri Uri { get; set; }
    }


    [Serializable, DataContract(Namespace = "")]
    public abstract class BaseEntity2: IBaseEntity, IEntityUid
    {
        /// <summary>
        /// Order 0 keeps UID first in the payload, while URI at 2000 and RowVersion at 2001 stay
        /// last, with derived members able to fill the gap between.
        /// </summary>
        [DataMember(Order = 0)]
        [GuidRequiredDuring("PUT")]
        public Guid UID { get; set; }

        /// <summary>
        /// Derived types override this to hide UID from output; the PUT requirement on the property
        /// still applies during validation.
        /// </summary>
        protected virtual bool ShowUid
        {
            get { return true; }
        }

        public bool ShouldSerializeUID()
        {
            return ShowUid;
        }

        private long _rowVersion;

        [IgnoreDataMember]
        [LongRequiredDuring("PUT")]
        public long RowVersion
        {
            get { return _rowVersion; }
            set { _rowVersion = value; }
        }

        /// <summary>
        /// Serialised as a string at order 2001, after URI at 2000, so it is always the final
        /// member when shown.
        /// </summary>
        [DataMember(Name = "RowVersion", Order=2001)] // Last item
        string RowVersionStr
        {
            get
            {
                return _rowVersion.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                long rowVersion;
                long.TryParse(value, out rowVersion);
                _rowVersion = rowVersion;
            }
        }
        protected virtual bool ShowRowVersion
        {
            get { return true; }
        }
        public bool ShouldSerializeRowVersionStr()
        {
            return ShowRowVersion;
        }


        private bool _isNew;

        public bool IsNew()
        {
            return _isNew;
        }

        void IBaseEntity.SetIsNew(bool isNew)
        {
            _isNew = isNew;
        }

        [DataMember(Order = 1800)]
        [Obsolete("Not currently supported - required backward compatibility")]
        public DateTime? Created { get; set; }
        /// <summary>
        /// Written only when a value is present, so a null Created is left out of the payload
        /// rather than sent as null.
        /// </summary>
        public bool ShouldSerializeCreated()
        {
            // Not supported by ODATA v3
            return Created.HasValue;
        }

        [DataMember(Order = 1801)]
        public DateTime? LastModified { get; set; }
        public bool ShouldSerializeLastModified()
        {
            // Not supported by ODATA v3
            return LastModified.HasValue;
        }

        /// <summary>
        /// Used internally by the Import to record mapping between payload records and our own records
        /// </summary>
        [IgnoreDataMember]
        public int RawRecordId { get; set; }
        public bool ShouldSerializeRawRecordId()
        {
            return false;
        }
    }


    [Serializable, DataContract(Namespace = "")]
    public abstract class BaseUriEntity2: BaseEntity2, IUriEntity
    {
        /// <summary>
        /// Serialised under the name "URI", not the property name, and at order 2000 just before
        /// RowVersion.
        /// </summary>
        [DataMember(Name = "URI", Order=2000)]
        public Uri Uri { get; set; }

        protected virtual bool ShowUri
        {
            get { return true; }
        }
        public bool ShouldSerializeUri()
        {
            return ShowUri;
        }
    }

    /// <summary>
    /// Used to replace links to related objects within our own payload 
    /// </summary>
    [Serializable, DataContract(Namespace = "")]
    public class BaseLink
    {
        /// <summary>
        /// Used internally by the Import to record mapping between payload records and our own records
        /// </summary>
        [IgnoreDataMember]
        public int RecordId { get; set; }

        public bool ShouldSerializeRecordId()
        {
            return false;
        }

        /// <summary>
        /// Same names and orders as BaseEntity2 and BaseUriEntity2, so a link shows UID first and
        /// URI last just like the entity it points to.
        /// </summary>
        [DataMember(Order = 0)]
        public Guid UID { get; set; }
        [DataMember(Name = "URI", Order = 2000)]
        public Uri Uri { get; set; }
    }
}
