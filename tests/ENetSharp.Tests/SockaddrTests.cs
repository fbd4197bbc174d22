/*
 * Checks that the sockaddr and addrinfo structs hold bytes the way the platform does. Endpoint
 * bytes from IPEndPoint.Serialize are compared with a filled struct or copied into one and read
 * back through its fields and union views. The addrinfo test fixes the struct's size and field
 * offsets and walks a two-node list.
 */
using System;
using System.Net;
using Xunit;
using winsock;

public unsafe class SockaddrTests
{
    /// <summary>
    /// On a little-endian host 5000 (0x1388) becomes 0x8813, which is stored as the bytes 0x13
    /// 0x88, as sin_port appears in the serialized bytes.
    /// </summary>
    static readonly ushort Port = (ushort)IPAddress.HostToNetworkOrder((short)5000);

    static byte[] Os(IPAddress ip) => new IPEndPoint(ip, 5000).Serialize().Buffer.ToArray();

    [Fact]
    public void Ipv4EndpointMatchesOsBytesAndInAddrViewsAgree()
    {
        var ip = IPAddress.Parse("127.1.2.3");
        var sin = new sockaddr_in { sin_family = 2, sin_port = Port };
        ip.GetAddressBytes().CopyTo(new Span<byte>(sin.sin_addr.S_un_b, 4));
        Assert.Equal(Os(ip), new Span<byte>(&sin, sizeof(sockaddr_in)).ToArray());
        Assert.Equal(ip, new IPAddress(sin.sin_addr.S_addr));
        // S_un_w[1] covers address bytes 2 and 3, which here are 2 and 3, read in host order like
        // BitConverter.
        Assert.Equal(BitConverter.ToUInt16(ip.GetAddressBytes(), 2), sin.sin_addr.S_un_w[1]);
    }

    [Fact]
    public void Ipv6EndpointFromOsIsReadByFamily()
    {
        var ip = IPAddress.Parse("fe80::1%3");
        var s = new sockaddr_storage();
        Os(ip).CopyTo(new Span<byte>(&s, sizeof(sockaddr_storage)));
        Assert.Equal(10, s.ss_family);
        Assert.Equal(10, ((sockaddr*)&s)->sa_family);
        var sin6 = (sockaddr_in6*)&s;
        Assert.Equal(Port, sin6->sin6_port);
        Assert.Equal(ip, new IPAddress(new ReadOnlySpan<byte>(sin6->sin6_addr, 16), sin6->sin6_scope_id));
    }

    [Fact]
    public void AddrinfoHasWinsockOffsetsAndWalksThroughNext()
    {
        var last = new addrinfo { ai_family = 10 };
        var first = new addrinfo { ai_family = 2, ai_next = &last };
        var at = (byte*)&first;
        Assert.Equal(48, sizeof(addrinfo));
        // These offsets assume 8-byte pointers: four ints fill 16 bytes, and ai_canonname comes
        // before ai_addr as in Winsock.
        Assert.Equal((16L, 24L, 32L, 40L), ((byte*)&first.ai_addrlen - at, (byte*)&first.ai_canonname - at, (byte*)&first.ai_addr - at, (byte*)&first.ai_next - at));
        var seen = "";
        for (var ai = &first; ai != null; ai = ai->ai_next)
            seen += ai->ai_family + " ";
        Assert.Equal("2 10 ", seen);
    }
}
