// Stands in for the game's server: listens on 127.0.0.1:P and answers each connection from a script of replies.
// Usage: GameServer --port P --script FILE. Script lines: "<in> -> <out> <field> ..." or "<in>#<n> -> ..." (only the n-th arrival);
// fields b:-1 (sbyte), z:1 (bool), h:300 (short), i:5000 (int), l:9 (long), s:text, s:"two words", s:"".
// Prints "recv <cmd> <payload in hex>" for each frame received and "send <cmd>" for each frame sent.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

class GameServer
{
    static List<(sbyte input, int nth, byte[] frame)> rules;

    static void Main(string[] args)
    {
        int port = int.Parse(args[Array.IndexOf(args, "--port") + 1]);
        rules = File.ReadAllLines(args[Array.IndexOf(args, "--script") + 1]).Select(l => l.Trim())
            .Where(l => l.Length > 0 && !l.StartsWith('#')).Select(parse).ToList();
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => serve(client)).Start();
        }
    }

    static (sbyte, int, byte[]) parse(string line)
    {
        string[] sides = line.Split("->");
        string[] input = sides[0].Trim().Split('#');
        string[] tokens = Regex.Matches(sides[1], "\\S+?:\"[^\"]*\"|\\S+").Select(m => m.Value).ToArray();
        byte[] payload = tokens.Skip(1).SelectMany(field).ToArray();
        byte[] frame = be(sbyte.Parse(tokens[0]), 1).Concat(be(payload.Length, 4)).Concat(payload).ToArray();
        return (sbyte.Parse(input[0]), input.Length > 1 ? int.Parse(input[1]) : 0, frame);
    }

    static byte[] field(string token)
    {
        string v = token.Substring(2);
        switch (token[0])
        {
            case 'b': return be(sbyte.Parse(v), 1);
            case 'z': return be(int.Parse(v), 1);
            case 'h': return be(short.Parse(v), 2);
            case 'i': return be(int.Parse(v), 4);
            case 'l': return be(long.Parse(v), 8);
            case 's':
                byte[] s = Encoding.UTF8.GetBytes(v.StartsWith('"') ? v[1..^1] : v);
                return be(s.Length, 2).Concat(s).ToArray();
        }
        throw new FormatException("bad field: " + token);
    }

    static byte[] be(long v, int n)
    {
        return Enumerable.Range(0, n).Select(i => (byte)(v >> (8 * (n - 1 - i)))).ToArray();
    }

    static void serve(TcpClient client)
    {
        Dictionary<sbyte, int> arrivals = new Dictionary<sbyte, int>();
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[5];
                while (true)
                {
                    stream.ReadExactly(head);
                    byte[] payload = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(1))];
                    stream.ReadExactly(payload);
                    sbyte cmd = (sbyte)head[0];
                    Console.WriteLine(("recv " + cmd + " " + Convert.ToHexStringLower(payload)).TrimEnd());
                    int n = arrivals[cmd] = arrivals.GetValueOrDefault(cmd) + 1;
                    foreach (var rule in rules.Where(r => r.input == cmd && (r.nth == 0 || r.nth == n)))
                    {
                        stream.Write(rule.frame);
                        Console.WriteLine("send " + (sbyte)rule.frame[0]);
                    }
                }
            }
            catch (IOException) { }
        }
    }
}
