/*
 * Checks that the unmanaged record structs turn raw bytes into fields as intended. Read
 * reinterprets a byte array as a struct. One test fills bytes with distinct values and checks what
 * each header field picks up. A theory compares marshalled sizes and field offsets against fixed
 * numbers. A last test decodes a tag record and pins enum members to their stored numbers.
 */
using System;
using System.Runtime.InteropServices;
using Layouts.Buffered;
using Layouts.Descriptor;
using Layouts.Envelope;
using Layouts.Header;
using Layouts.IndexedDescriptor;
using Layouts.Pair;
using Layouts.PropertyEntry;
using Layouts.Triple;
using Layouts.TypedTag;
using Layouts.TypedValue;
using Layouts.Wide;
using XstReader;
using Xunit;

namespace Layouts.Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// Pinning keeps the garbage collector from moving the array while its address is cast to
        /// T*. The read takes sizeof(T) bytes with no length check, so the array must be at least
        /// that long.
        /// </summary>
        private static unsafe T Read<T>(byte[] bytes) where T : unmanaged
        {
            fixed (byte* pointer = bytes)
            {
                return *(T*)pointer;
            }
        }

        [Fact]
        public void HeaderRecordReadsEachFieldFromItsOwnBytes()
        {
            var bytes = new byte[24];
            // Each byte holds its index plus one, so every field's expected value shows exactly
            // which bytes it was read from.
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)(i + 1);
            }

            var header = Read<HeaderRecord>(bytes);

            // Bytes 01 02 03 04 read little-endian give 0x04030201, which places Checksum at
            // offset 0.
            Assert.Equal(0x04030201u, header.Checksum);
            Assert.Equal(0x08070605u, header.Sequence);
            Assert.Equal((ushort)0x0A09, header.Flags);
            Assert.Equal((ushort)0x0C0B, header.Version);
            Assert.Equal((ushort)0x0E0D, header.Length);
            // Kind gets 0x0F, the fifteenth byte, so it sits at offset 14 right after Length.
            Assert.Equal((byte)0x0F, header.Kind);
            Assert.Equal((byte)0x10, header.Reserved);
            Assert.Equal(0x14131211u, header.Offset);
            Assert.Equal(0x18171615u, header.Size);
        }

        /// <summary>
        /// A null field checks the record's whole size; otherwise the field's offset.
        /// </summary>
        [Theory]
        [InlineData(typeof(PairRecord), null, 6)]
        [InlineData(typeof(WideRecord), null, 16)]
        [InlineData(typeof(WideRecord), "Address", 8)]
        [InlineData(typeof(TripleRecord), null, 24)]
        [InlineData(typeof(BufferedRecord), "Flags", 4056)]
        [InlineData(typeof(BufferedRecord), "Descriptor", 4072)]
        [InlineData(typeof(EnvelopeRecord), "Flags", 496)]
        [InlineData(typeof(EnvelopeRecord), "Range", 500)]
        [InlineData(typeof(EnvelopeRecord), null, 512)]
        [InlineData(typeof(PropertyEntryRecord), "Value", 4)]
        [InlineData(typeof(DescriptorRecord), "Node", 16)]
        [InlineData(typeof(IndexedDescriptorRecord), "Node", 4)]
        [InlineData(typeof(TypedTagRecord), null, 4)]
        [InlineData(typeof(TypedTagRecord), "Count", 2)]
        [InlineData(typeof(TypedValueRecord), null, 8)]
        [InlineData(typeof(TypedValueRecord), "Value", 4)]
        public void RecordsHaveTheirDocumentedSizesAndOffsets(Type record, string field, int expected)
        {
            // OffsetOf returns an IntPtr, so it is cast to int before comparing.
            var actual = field == null ? Marshal.SizeOf(record) : (int)Marshal.OffsetOf(record, field);

            Assert.Equal(expected, actual);
        }

        [Fact]
        public void StoredValuesMapToTheDocumentedEnumMembers()
        {
            // Count sits at offset 2, as the theory above requires, so the bytes 05 00 read
            // little-endian give a Count of 5.
            var tag = Read<TypedTagRecord>(new byte[] { 0x02, 0x07, 0x05, 0x00 });
            Assert.Equal(EbType.bTypeS, tag.Type);
            Assert.Equal((ushort)5, tag.Count);

            Assert.Equal(EbCryptMethod.NDB_CRYPT_NONE, (EbCryptMethod)0);
            Assert.Equal(EbCryptMethod.NDB_CRYPT_PERMUTE, (EbCryptMethod)1);
            Assert.Equal(EbCryptMethod.NDB_CRYPT_CYCLIC, (EbCryptMethod)2);
            Assert.Equal(AttachMethods.afStorage, (AttachMethods)6);
            Assert.Equal(5u, (uint)(AttachFlags.attInvisibleInHtml | AttachFlags.attRenderedInBody));
            // default gives the zero value, so this requires Undefined to be the member numbered
            // 0.
            Assert.Equal(BodyType.Undefined, default(BodyType));
        }
    }
}
