/*
 * Holds two GUIDs as one value that compares by both halves and serializes itself to a Packet as
 * the first GUID followed by the second. Instances come from the two-GUID constructor, from the
 * packet constructor or static Read, and go out through WriteTo; all readers must consume the
 * halves in the same order WriteTo writes them.
 */
using System;
using JalraZo.Buffer;

namespace JalraZo.Etc
{
    public struct PairGuid : IPacket, IComparable
    {
        /// <summary>
        /// Both halves are Guid.Empty, so IsNull is true for this value and == matches any
        /// default-constructed PairGuid.
        /// </summary>
        public static readonly PairGuid Empty = new PairGuid(Guid.Empty, Guid.Empty);

        private Guid _first_guid;
        private Guid _second_guid;

        public PairGuid(Guid first_guid, Guid second_guid)
        {
            _first_guid = first_guid;
            _second_guid = second_guid;
        }

        public PairGuid(Packet packet)
        {
            // A struct constructor must assign every field before calling an instance method, so
            // both halves are cleared before ReadFrom overwrites them.
            _first_guid = Guid.Empty;
            _second_guid = Guid.Empty;

            ReadFrom(packet);
        }

        public Guid FirstGuid { get { return _first_guid; } set { _first_guid = value; } }
        public Guid SecondGuid { get { return _second_guid; } set { _second_guid = value; } }

        public void Clear()
        {
            _first_guid = Guid.Empty;
            _second_guid = Guid.Empty;
        }

        public bool IsNull
        {
            get 
            {
                if (Guid.Empty == _first_guid && Guid.Empty == _second_guid)
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsNotNull
        {
            get 
            {
                // True only when both halves are non-empty, so a pair with exactly one empty half
                // reports false for both IsNull and IsNotNull.
                if (Guid.Empty != _first_guid && Guid.Empty != _second_guid)
                {
                    return true;
                }

                return false;
            }
        }

        public int CompareTo(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return 0;
            }

            if (obj is PairGuid)
            {
                PairGuid other = (PairGuid)obj;
                int result = _first_guid.CompareTo(other._first_guid);
                return 0 != result ? result : _second_guid.CompareTo(other._second_guid);
            }

            // Any object that is not a PairGuid, including null, yields -1.
            return -1;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is PairGuid)
            {
                return this == (PairGuid)obj;
            }

            return false;
        }

        /// <summary>
        /// Adds the two halves' hashes, so values equal under == always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _first_guid.GetHashCode() + _second_guid.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("[{0}]/[{1}]", _first_guid.ToString(), _second_guid.ToString());
        }

        /// <summary>
        /// Same read order as ReadFrom, but builds a fresh value instead of filling an existing
        /// one.
        /// </summary>
        public static PairGuid Read(Packet packet)
        {
            return new PairGuid()
            {
                FirstGuid = packet.ReadGuid(),
                SecondGuid = packet.ReadGuid()
            };
        }

        #region IPacket Members

        public ushort PacketID { get { return 0; } }

        public void ReadFrom(Packet packet)
        {
            packet.Read(ref _first_guid);
            packet.Read(ref _second_guid);
        }

        public void WriteTo(Packet packet)
        {
            packet.Write(_first_guid);
            packet.Write(_second_guid);
        }

        public Packet CreatePacket()
        {
            return null;
        }

        #endregion

        public static bool operator !=(PairGuid a, PairGuid b)
        {
            return !(a == b);
        }

        public static bool operator ==(PairGuid a, PairGuid b)
        {
            if (a.FirstGuid == b.FirstGuid && a.SecondGuid == b.SecondGuid)
            {
                return true;
            }

            return false;
        }
    }
}
