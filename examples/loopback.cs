// Example: libc stands in for Winsock here, as Linux takes the same sockaddr bytes.
#:project ../src/ENetSharp/ENetSharp.csproj
#:property AllowUnsafeBlocks=true
using System;
using System.Net;
using System.Runtime.InteropServices;
using winsock;

unsafe
{
    // Family 2 is AF_INET; port 0 lets bind pick a free port, and bytes 127 and 1 form 127.0.0.1.
    var v4 = new sockaddr_in { sin_family = 2 };
    v4.sin_addr.S_un_b[0] = 127; v4.sin_addr.S_un_b[3] = 1;
    // Family 10 is the Linux AF_INET6 value; setting only the last of the 16 address bytes gives
    // ::1.
    var v6 = new sockaddr_in6 { sin6_family = 10 };
    v6.sin6_addr[15] = 1;
    var stores = stackalloc sockaddr_storage[2];
    var nodes = stackalloc addrinfo[2];
    Bind(0, (sockaddr*)&v4, sizeof(sockaddr_in));
    Bind(1, (sockaddr*)&v6, sizeof(sockaddr_in6));
    // Linking must come after both Bind calls, since Bind overwrites each node whole; nodes[1]
    // keeps a null ai_next, which ends the walk.
    nodes[0].ai_next = &nodes[1];

    for (var ai = nodes; ai != null; ai = ai->ai_next)
    {
        var in4 = (sockaddr_in*)ai->ai_addr;
        var in6 = (sockaddr_in6*)ai->ai_addr;
        var (ip, port) = ai->ai_family == 2
            ? (new IPAddress(in4->sin_addr.S_addr), in4->sin_port)
            : (new IPAddress(new ReadOnlySpan<byte>(in6->sin6_addr, 16)), in6->sin6_port);
        // The port is stored in network order, so it is swapped back before printing.
        Console.WriteLine($"family {ai->ai_family}, length {ai->ai_addrlen}: {ip} port {(ushort)IPAddress.NetworkToHostOrder((short)port)}");
    }

    void Bind(int i, sockaddr* addr, int length)
    {
        // got starts as the buffer's capacity, and getsockname replaces it with the length it
        // wrote, for example 16 for IPv4.
        int got = sizeof(sockaddr_storage), fd = socket(addr->sa_family, 2 /* SOCK_DGRAM */, 0);
        if (bind(fd, addr, length) != 0 || getsockname(fd, (sockaddr*)&stores[i], &got) != 0)
            throw new Exception("bind failed");
        nodes[i] = new addrinfo { ai_family = stores[i].ss_family, ai_addrlen = (nuint)got, ai_addr = (sockaddr*)&stores[i] };
    }

    [DllImport("libc")] static extern int socket(int domain, int type, int protocol);
    [DllImport("libc")] static extern int bind(int fd, sockaddr* addr, int length);
    [DllImport("libc")] static extern int getsockname(int fd, sockaddr* addr, int* length);
}
