/*
 * Reproduces C socket-address structures in C#, pinning each field to a fixed byte offset and
 * giving each explicit struct a fixed total size. in_addr overlays bytes, 16-bit words and one
 * 32-bit value on the same four bytes. addrinfo records link through ai_next and point at a
 * sockaddr.
 */
using System;

namespace winsock
{
    public unsafe struct sockaddr
    {

        public ushort sa_family;           /// unsigned short
        /// <summary>
        /// The 2-byte family plus 14 data bytes make 16 bytes, the same size as sockaddr_in.
        /// </summary>
        public fixed byte sa_data[14];
    }

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Size = 4)]
    public unsafe struct in_addr
    {
        /// <summary>
        /// All three views start at offset 0, so writing S_addr rewrites S_un_b and S_un_w. Which
        /// byte of S_addr lands in S_un_b[0] depends on the machine's byte order.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        public fixed byte S_un_b[4];
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        public fixed ushort S_un_w[2];
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        public uint S_addr;
    }

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Size = 16)]
    public unsafe struct sockaddr_in
    {
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        public ushort sin_family;
        [global::System.Runtime.InteropServices.FieldOffset(2)]
        public ushort sin_port;
        [global::System.Runtime.InteropServices.FieldOffset(4)]
        public in_addr sin_addr;
        /// <summary>
        /// Pads from offset 8 up to the declared 16 bytes.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(8)]
        public fixed byte sin_zero[8];
    }

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Size = 28)]
    public unsafe struct sockaddr_in6
    {
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        public ushort sin6_family;
        [global::System.Runtime.InteropServices.FieldOffset(2)]
        public ushort sin6_port;
        [global::System.Runtime.InteropServices.FieldOffset(4)]
        public uint sin6_flowinfo;
        [global::System.Runtime.InteropServices.FieldOffset(8)]
        public fixed byte sin6_addr[16];
        /// <summary>
        /// The 16 address bytes run from offset 8 to 24, so the scope id ends at 28, the declared
        /// size.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(24)]
        public uint sin6_scope_id;
    }

    public unsafe struct addrinfo
    {
        public int ai_flags;
        public int ai_family;
        public int ai_socktype;
        public int ai_protocol;
        public nuint ai_addrlen;
        public char* ai_canonname;
        public sockaddr* ai_addr;
        public addrinfo* ai_next;
    }

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit, Size = 128)]
    public struct sockaddr_storage
    {
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        public ushort ss_family;

        /// <summary>
        /// The 8-byte long makes the struct 8-byte aligned. Its 128 bytes hold any address struct
        /// above, the largest being 28 bytes.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(8)]
        public long __ss_align;
    }
}
