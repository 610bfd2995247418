// Stands in for the game server: the login server and the game server on one loopback port (its
// setting server.txt). It speaks the client's framing with the client's own packet classes and
// answers the login path; a new league takes its values from player.txt. Players live in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HeroEraProto;
using ProtoBuf;
using Sellelio.Unity.Net.Client;

public static class GameServer
{
    static int port;
    static Dictionary<string, string> seed;
    static readonly int openTime = Now();
    static readonly Dictionary<string, LeagueBasicInfo> leagues = new Dictionary<string, LeagueBasicInfo>();
    static readonly Dictionary<string, int> userIds = new Dictionary<string, int>();
    static readonly AsyncUnitySocketClient framer = new AsyncUnitySocketClient();

    public static void Main(string[] args)
    {
        port = int.Parse(Read("server.txt")["port"]);
        seed = Read("player.txt");
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static Dictionary<string, string> Read(string file)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file)))
        {
            string[] words = line.Split('\t');
            if (words.Length == 2 && !line.StartsWith("#"))
            {
                values[words[0]] = words[1].Trim();
            }
        }
        return values;
    }

    static int Now()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Decodes the requests of the login path, as the client's handler decodes replies.
    /// </summary>
    class Requests : GoogleProtobufNetPackageHandler, ProtobufTransform
    {
        static readonly Dictionary<int, Type> types = new Dictionary<int, Type>
        {
            { 1 << 16 | 2, typeof(UserLonginRequest) },
            { 3 << 16 | 1, typeof(LeagueLoginRequest) },
            { 3 << 16 | 2, typeof(CreateLeagueRequest) },
            { 23 << 16 | 5, typeof(ServerTimeRequest) },
            { 23 << 16 | 16, typeof(ReqHeartBeat) },
        };

        public Requests()
        {
            Add(1, this);
            Add(3, this);
            Add(23, this);
        }

        public ICommand Transform(MessageHead head, Stream stream)
        {
            Type type;
            types.TryGetValue(head.ModuleID << 16 | head.CommandId, out type);
            return new ProtobufCommand(head, type == null ? null : Serializer.NonGeneric.Deserialize(type, stream));
        }
    }

    static void Serve(TcpClient client)
    {
        NetworkStream stream = client.GetStream();
        Requests requests = new Requests();
        string user = null;
        byte[] buffer = new byte[4096];
        int n;
        try
        {
            while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                foreach (ProtobufCommand c in requests.Put(buffer, 0, n))
                {
                    user = Answer(stream, client, c, user);
                }
            }
        }
        catch (IOException)
        {
        }
        client.Close();
    }

    /// <summary>
    /// Answers one request; returns the user the connection belongs to.
    /// </summary>
    static string Answer(NetworkStream stream, TcpClient client, ProtobufCommand c, string user)
    {
        ushort module = c.MessageHead.ModuleID, command = c.MessageHead.CommandId;
        Console.WriteLine("{0}/{1} {2}", module, command, c.Object);
        lock (leagues)
        {
            if (c.Object is UserLonginRequest)
            {
                user = ((UserLonginRequest)c.Object).user_name;
                if (!userIds.ContainsKey(user))
                {
                    userIds[user] = userIds.Count + 1;
                }
                Send(stream, module, command, new UserLonginReturn
                {
                    server_ip = ((IPEndPoint)client.Client.LocalEndPoint).Address.ToString(),
                    server_port = port,
                    user_id = userIds[user],
                    time_key = new Random().Next(),
                    user_name = user,
                });
            }
            else if (c.Object is LeagueLoginRequest)
            {
                user = ((LeagueLoginRequest)c.Object).user_name;
                SendLeague(stream, user);
            }
            else if (c.Object is CreateLeagueRequest)
            {
                CreateLeagueRequest req = (CreateLeagueRequest)c.Object;
                LeagueBasicInfo league = new LeagueBasicInfo();
                foreach (KeyValuePair<string, string> v in seed)
                {
                    var p = typeof(LeagueBasicInfo).GetProperty(v.Key);
                    p.SetValue(league, Convert.ChangeType(v.Value, p.PropertyType));
                }
                league.league_id = userIds.ContainsKey(user) ? userIds[user] : leagues.Count + 1;
                league.league_name = req.league_name;
                league.league_icon = req.league_icon;
                leagues[user] = league;
                Send(stream, module, command, new CreateLeagueReturn());
                SendLeague(stream, user);
            }
            else if (c.Object is ServerTimeRequest)
            {
                Send(stream, module, command, new ServerTimeReturn { serv_time = Now(), open_time = openTime });
            }
            else if (c.Object is ReqHeartBeat)
            {
                Send(stream, module, command, new RetHeartBeat { tick = ((ReqHeartBeat)c.Object).tick });
            }
        }
        return user;
    }

    /// <summary>3/1: the league of the user, or none yet (the client then creates a role).</summary>
    static void SendLeague(NetworkStream stream, string user)
    {
        LeagueBasicInfo league;
        leagues.TryGetValue(user, out league);
        Send(stream, 3, 1, new LeagueLoginReturn { if_have_league = league != null, league_basic_info = league });
    }

    static void Send(NetworkStream stream, ushort module, ushort command, object message)
    {
        byte[] buffer = new byte[4096];
        MemoryStream output = new MemoryStream(buffer, 26, buffer.Length - 26);
        Serializer.NonGeneric.Serialize(output, message);
        lock (framer)
        {
            byte[] frame = framer.TO_buffer(output, new MessageHead(module, command), buffer);
            stream.Write(frame, 0, frame.Length);
        }
    }
}
