namespace TrackIt.Core.ClientSession
{
    using System;

    /// <summary>
    /// Identifies a client session: a new unique value, equal to another only when their values are equal.
    /// </summary>
    [Serializable]
    public sealed class ClientSessionIdentifier
    {
        /// <summary>
        /// The value of the identifier.
        /// </summary>
        private Guid _value = Guid.NewGuid();

        /// <summary>
        /// Returns whether the object is an identifier of the same value.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The "as" cast yields null both for null and for any other type, so Equals returns
            // false in those cases instead of throwing.
            ClientSessionIdentifier other = obj as ClientSessionIdentifier;
            return other != null && other._value == _value;
        }

        /// <summary>
        /// Returns the hash code of the value.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the Guid alone, as Equals does, so equal identifiers hash alike
            // when used as keys.
            return _value.GetHashCode();
        }

        /// <summary>
        /// Returns the value as text.
        /// </summary>
        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
