/*
 * Fixed byte layouts for records read from a binary file, plus the enums that type some of their
 * fields and an unrelated search-event enum. Every struct is declared sequential with Pack = 1, so
 * fields sit back to back in declared order with no padding, and a struct's size is the sum of its
 * fields. Larger records embed smaller ones inline: BufferedRecord ends with a TrailerRecord,
 * EnvelopeRecord with a TypedRangeRecord, and several records hold ReferenceRecord, OwnerRecord or
 * NodeRecord. Enum-typed fields take their enum's underlying size, one byte for EbType and Eptype
 * and two for the property enums.
 */
using System.Runtime.InteropServices;

namespace Layouts.Header
{
    /// <summary>
    /// The struct is 24 bytes with no padding: Flags, Version and Length sit at offsets 8, 10 and
    /// 12, Kind at 14, Reserved at 15, and Offset and Size at 16 and 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct HeaderRecord
    {
        public uint Checksum;

        public uint Sequence;

        public ushort Flags;

        public ushort Version;

        public ushort Length;

        public byte Kind;

        public byte Reserved;

        public uint Offset;

        public uint Size;
    }
}

namespace Layouts.Pair
{
    /// <summary>
    /// The struct is 6 bytes, and no padding follows Tag, so an array of these steps by 6 bytes
    /// rather than 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PairRecord
    {
        public uint Id;

        public ushort Tag;
    }
}

namespace Layouts.Wide
{
    /// <summary>
    /// The struct is 16 bytes, and Address starts at offset 8, so packing changes nothing in this
    /// layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct WideRecord
    {
        public ushort Kind;

        public ushort Flags;

        public uint Count;

        public ulong Address;
    }
}

namespace Layouts.Array
{
    /// <summary>
    /// Only Count is stored inline, while Entries and Payload are managed array references, so the
    /// struct's size does not include their elements.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ArrayRecord
    {
        public uint Count;

        public uint[] Entries;

        public byte[] Payload;
    }
}

namespace Layouts.Triple
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TripleRecord
    {
        public ulong First;

        public ulong Second;

        public ulong Third;
    }
}

namespace Layouts.LongPair
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LongPairRecord
    {
        public ulong Low;

        public ulong High;
    }
}

namespace Layouts.Buffered
{
    /// <summary>
    /// Body fills offsets 0 to 4055, and the small fields follow it: Flags at 4056, Type at 4058,
    /// Level at 4060, Status at 4061, Index at 4062, Start at 4064 and End at 4068. The 16-byte
    /// Descriptor sits at 4072, making 4088 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct BufferedRecord
    {
        public fixed byte Body[4056];

        public ushort Flags;

        public ushort Type;

        public byte Level;

        public byte Status;

        public ushort Index;

        public uint Start;

        public uint End;

        public Layouts.Trailer.TrailerRecord Descriptor;
    }
}

namespace Layouts.Link
{
    /// <summary>
    /// The struct is 12 bytes: a 4-byte Weight followed by an inline 8-byte ReferenceRecord at
    /// offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LinkRecord
    {
        public uint Weight;

        public Layouts.Reference.ReferenceRecord Target;
    }
}

namespace Layouts.Word
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct WordRecord
    {
        public ushort Low;

        public ushort High;
    }
}

namespace Layouts.TypedTag
{
    /// <summary>
    /// The struct is 4 bytes because EbType is byte-backed: Type is at 0, Mode at 1 and Count at 2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TypedTagRecord
    {
        public XstReader.EbType Type;

        public byte Mode;

        public ushort Count;
    }
}

namespace Layouts.Quad
{
    /// <summary>
    /// The 16-byte OwnerRecord comes first, so the four ushorts sit at offsets 16, 18, 20 and 22,
    /// for 24 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct QuadRecord
    {
        public Layouts.Owner.OwnerRecord Owner;

        public ushort First;

        public ushort Second;

        public ushort Third;

        public ushort Fourth;
    }
}

namespace Layouts.TypedRange
{
    /// <summary>
    /// The struct is 12 bytes; each Eptype field takes one byte, so Count sits at 2, Start at 4 and
    /// End at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TypedRangeRecord
    {
        public XstReader.Eptype StartType;

        public XstReader.Eptype EndType;

        public ushort Count;

        public uint Start;

        public uint End;
    }
}

namespace Layouts.Envelope
{
    /// <summary>
    /// Header takes 496 bytes and the four single bytes follow at 496 to 499. The 12-byte Range
    /// starts at 500, so the record ends at exactly 512 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct EnvelopeRecord
    {
        public fixed byte Header[496];

        public byte Flags;

        public byte Format;

        public byte Priority;

        public byte Sensitivity;

        public Layouts.TypedRange.TypedRangeRecord Range;
    }
}

namespace Layouts.PropertyEntry
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PropertyEntryRecord
    {
        public XstReader.EpropertyTag Tag;

        public XstReader.EpropertyType Type;

        public Layouts.PropertyValue.PropertyValueRecord Value;
    }
}

namespace Layouts.Descriptor
{
    /// <summary>
    /// The struct is 20 bytes: a 16-byte Key followed by a 4-byte NodeRecord at offset 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct DescriptorRecord
    {
        public fixed byte Key[16];

        public Layouts.Node.NodeRecord Node;
    }
}

namespace Layouts.IndexedDescriptor
{
    /// <summary>
    /// The struct is 8 bytes: four raw Index bytes followed by the NodeRecord at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct IndexedDescriptorRecord
    {
        public fixed byte Index[4];

        public Layouts.Node.NodeRecord Node;
    }
}

namespace SearchTextBox
{
    /// <summary>
    /// The values are 0, 1 and 2, in declared order.
    /// </summary>
    public enum SearchEventType
    {
        Search,
        Next,
        Previous
    }
}

namespace Layouts.TableHeader
{
    /// <summary>
    /// The struct is 40 bytes: five uints fill offsets 0 to 19, First and Second sit at 20 and 28,
    /// then Level is at 36, Flags at 37 and Reserved at 38.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TableHeaderRecord
    {
        public uint RowCount;

        public uint ColumnCount;

        public uint IndexOffset;

        public uint DataOffset;

        public uint Mask;

        public Layouts.Reference.ReferenceRecord First;

        public Layouts.Reference.ReferenceRecord Second;

        public byte Level;

        public byte Flags;

        public ushort Reserved;
    }
}

namespace Layouts.TypedValue
{
    /// <summary>
    /// The struct is 8 bytes, with Size at offset 2 and Value at 4. TypedCellRecord has the same
    /// field layout, so their bytes map onto each other field by field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TypedValueRecord
    {
        public XstReader.EbType Type;

        public byte Flags;

        public ushort Size;

        public uint Value;
    }
}

namespace Layouts.TypedCell
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TypedCellRecord
    {
        public XstReader.EbType Type;

        public byte Flags;

        public ushort Size;

        public uint Value;
    }
}

namespace Layouts.Trailer
{
    /// <summary>
    /// 16 bytes: the page type and its repeat, a signature, a checksum and the page's 64-bit id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TrailerRecord
    {
        public XstReader.Eptype Type;

        public XstReader.Eptype TypeRepeat;

        public ushort Signature;

        public uint Checksum;

        /// <summary>
        /// Id starts at offset 8, after 1 + 1 + 2 + 4 bytes.
        /// </summary>
        public ulong Id;
    }
}

namespace Layouts.Reference
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ReferenceRecord
    {
        public uint Id;

        public uint Offset;
    }
}

namespace Layouts.Owner
{
    /// <summary>
    /// The struct is 16 bytes: two ulongs, with Offset at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct OwnerRecord
    {
        public ulong Id;

        public ulong Offset;
    }
}

namespace Layouts.PropertyValue
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PropertyValueRecord
    {
        public uint Value;
    }
}

namespace Layouts.Node
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct NodeRecord
    {
        public uint Id;
    }
}

namespace XstReader
{
    /// <summary>
    /// Undefined is 0, the default value of an unset field of this type.
    /// </summary>
    public enum BodyType
    {
        Undefined,
        PlainText,
        RTF,
        HTML,
        ClearSigned
    }

    /// <summary>
    /// The enum is byte-backed, so its values 0, 1 and 2 fit a one-byte field.
    /// </summary>
    public enum EbCryptMethod : byte
    {
        NDB_CRYPT_NONE,
        NDB_CRYPT_PERMUTE,
        NDB_CRYPT_CYCLIC
    }

    public enum EbType : byte
    {
        bTypeX = 1,
        /// <summary>
        /// This member's value is implicitly 2, one past bTypeX.
        /// </summary>
        bTypeS,
        bTypeTC = 124,
        bTypeBTH = 181,
        bTypePC = 188
    }

    public enum AttachMethods
    {
        afByValue = 1,
        afEmbeddedMessage = 5,
        /// <summary>
        /// This member's value is implicitly 6, one past afEmbeddedMessage.
        /// </summary>
        afStorage
    }

    /// <summary>
    /// The values are distinct bits, 1 and 4, so they can be combined with | and tested with &amp;;
    /// a value of 5 carries both flags.
    /// </summary>
    public enum AttachFlags : uint
    {
        attInvisibleInHtml = 1u,
        attRenderedInBody = 4u
    }

    /// <summary>
    /// Byte-backed like EbType: a page type takes one byte.
    /// </summary>
    public enum Eptype : byte
    {
    }

    /// <summary>
    /// A property id takes two bytes.
    /// </summary>
    public enum EpropertyTag : ushort
    {
    }

    /// <summary>
    /// A property type takes two bytes, so PropertyEntryRecord.Value sits at offset 4.
    /// </summary>
    public enum EpropertyType : ushort
    {
    }
}
