/*
 * Builds a native PSE_EVENT_STRUCT by hand in unmanaged memory and checks that
 * ProntoEventClient.Event reads its type names and its name/value sequence; a second test checks
 * the server-name check in the ProntoEventClient constructor.
 */
using System;
using System.Runtime.InteropServices;
using Torrira.ProntoEventClient;
using Xunit;

namespace Library.Tests
{
    public class ProntoEventClientTests
    {
        [Fact]
        public void DriverEventIsReadIntoNameValueElements()
        {
            var pairs = new[] { "Project", "12", "State", "Active" };
            IntPtr[] elements = new IntPtr[2];
            // The sequence is an array of two 64-bit pointers, one per element, written at offset
            // 8*i below, so each slot takes 8 bytes.
            IntPtr sequence = Marshal.AllocHGlobal(8 * 2);
            try
            {
                for (int i = 0; i < 2; i++)
                {
                    elements[i] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ProntoEventCDLL.PSE_NAME_VALUE_STRUCT)));
                    // Element i takes pairs[2i] as its name and pairs[2i+1] as its value, so
                    // element 0 is Project=12 and element 1 is State=Active; false tells
                    // StructureToPtr there is no earlier structure at that address to free.
                    Marshal.StructureToPtr(new ProntoEventCDLL.PSE_NAME_VALUE_STRUCT { Name = pairs[2 * i], Value = pairs[2 * i + 1] }, elements[i], false);
                    Marshal.WriteInt64(sequence, 8 * i, elements[i].ToInt64());
                }
                // SequenceLength must match the two pointers written above, because the reader
                // takes its element count from it.
                var native = new ProntoEventCDLL.PSE_EVENT_STRUCT { EventType = 2, StructType = ProntoEventClient.PSE_STRUCT_AGENT, ProntoId = 3, SequenceLength = 2, NameValueSequence = sequence };

                var e = new ProntoEventClient.Event(native);

                Assert.Equal("PSE_UPDATE", e.StrEventType());
                Assert.Equal("PSE_STRUCT_AGENT", e.StrStructType());
                Assert.Equal(new[] { "Project=12", "State=Active" }, e.ElementList.ConvertAll(x => x.Name + "=" + x.Value).ToArray());
            }
            finally
            {
                // Each element is freed on its own before the pointer array; a slot still at
                // IntPtr.Zero was never allocated and is skipped.
                foreach (IntPtr p in elements)
                    if (p != IntPtr.Zero) Marshal.FreeHGlobal(p);
                Marshal.FreeHGlobal(sequence);
            }
        }

        [Fact]
        public void UnknownServerNameIsRejectedBeforeTheDriverLoads()
        {
            // An unknown server name must raise a plain Exception whose message names the refused
            // server.
            var ex = Assert.Throws<Exception>(() => new ProntoEventClient("127.0.0.1", "Other", 1, null, null, "pool"));
            Assert.Equal("Undefined Server name Other", ex.Message);
        }
    }
}
