// Stands in for the game server: the login server and the game server on one loopback port (its
// setting server.txt). It speaks the client's framing with the client's own packet classes, answers
// the login path and the home screen's start-up requests, and sends the pushes the client waits for
// after login. A new league gets its messages from player.txt; players live in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using HeroEraProto;
using ProtoBuf;
using Sellelio.Unity.Net.Client;

public static class GameServer
{
    static int port;
    static List<string[]> seed;
    static readonly int openTime = Now();
    /// <summary>Each player's messages by id (module &lt;&lt; 16 | command), built from player.txt.</summary>
    static readonly Dictionary<string, Dictionary<int, object>> leagues = new Dictionary<string, Dictionary<int, object>>();
    static readonly Dictionary<string, int> userIds = new Dictionary<string, int>();
    static readonly AsyncUnitySocketClient framer = new AsyncUnitySocketClient();

    public static void Main(string[] args)
    {
        port = int.Parse(Read("server.txt")[0][1]);
        seed = Read("player.txt");
        List<string[]> accounts = seed.FindAll(l => l[0] == "account");
        seed.RemoveAll(l => l[0] == "account");
        foreach (string[] line in accounts)
        {
            userIds[line[1]] = userIds.Count + 1;
            NewLeague(line[1]);
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static List<string[]> Read(string file)
    {
        List<string[]> lines = new List<string[]>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file)))
        {
            string[] words = line.Trim().Split('\t');
            if (words.Length == 2 && !line.StartsWith("#"))
            {
                lines.Add(words);
            }
        }
        return lines;
    }

    /// <summary>
    /// A new message of the class the client's decoder reads for this id (null if it reads none).
    /// </summary>
    static object Reply(int id)
    {
        string name;
        if (!decoders.TryGetValue(id >> 16, out name))
        {
            return null;
        }
        ProtobufTransform decoder = (ProtobufTransform)Activator.CreateInstance(typeof(CProtoBufferDecode_Hero).Assembly.GetType("CProtoBufferDecode_" + name));
        ProtobufCommand c = (ProtobufCommand)decoder.Transform(new MessageHead((ushort)(id >> 16), (ushort)id), new MemoryStream());
        return c == null ? null : c.Object;
    }

    static readonly Dictionary<int, string> decoders = new Dictionary<int, string>
    {
        { 3, "League" }, { 9, "Friend" }, { 15, "Beauty" }, { 16, "Hero" }, { 17, "Formations" }, { 18, "Bag" }, { 20, "Task" },
        { 22, "Mail" }, { 23, "MainSystem" }, { 24, "CD" }, { 26, "Shop" }, { 27, "Active" }, { 29, "Nobility" }, { 30, "Activity" },
    };

    /// <summary>Pushed after a league logs in, in this order (heroes before the formation that names them).</summary>
    static readonly int[] pushes =
    {
        16 << 16 | 1, 17 << 16 | 1, 15 << 16 | 1, 18 << 16 | 1, 18 << 16 | 2, 18 << 16 | 16, 18 << 16 | 19, 18 << 16 | 27,
        18 << 16 | 37, 20 << 16 | 1, 23 << 16 | 9, 23 << 16 | 4, 23 << 16 | 2, 23 << 16 | 8, 23 << 16 | 15, 22 << 16 | 3,
        9 << 16 | 5, 29 << 16 | 6,
    };

    /// <summary>Requests answered on their own id with the player's message (the home screen's start-up burst).</summary>
    static readonly int[] answered =
    {
        30 << 16 | 1, 30 << 16 | 5, 30 << 16 | 7, 30 << 16 | 9, 30 << 16 | 11, 30 << 16 | 13, 30 << 16 | 15, 30 << 16 | 17,
        30 << 16 | 19, 27 << 16 | 1, 23 << 16 | 15, 9 << 16 | 3, 9 << 16 | 1,
    };

    /// <summary>
    /// A player's messages from player.txt. A line "16/1 hero&lt;TAB&gt;recruit_id=1 level=1" adds an element
    /// to the list hero of message 16/1 and sets its fields; each further word of the path goes down
    /// into the last element of that list (or into that message field); no path sets the message's
    /// own fields.
    /// </summary>
    static Dictionary<int, object> NewPlayer()
    {
        Dictionary<int, object> messages = new Dictionary<int, object>();
        foreach (string[] line in seed)
        {
            string[] path = line[0].Split(' ');
            string[] id = path[0].Split('/');
            int key = int.Parse(id[0]) << 16 | int.Parse(id[1]);
            object target;
            if (!messages.TryGetValue(key, out target))
            {
                messages[key] = target = Reply(key);
            }
            for (int i = 1; i < path.Length; i++)
            {
                PropertyInfo p = target.GetType().GetProperty(path[i]);
                object value = p.GetValue(target);
                IList list = value as IList;
                if (list == null)
                {
                    if (value == null)
                    {
                        p.SetValue(target, value = Activator.CreateInstance(p.PropertyType));
                    }
                    target = value;
                }
                else if (i == path.Length - 1)
                {
                    list.Add(target = Activator.CreateInstance(p.PropertyType.GetGenericArguments()[0]));
                }
                else
                {
                    target = list[list.Count - 1];
                }
            }
            foreach (string field in line[1].Split(' '))
            {
                string[] v = field.Split('=');
                PropertyInfo p = target.GetType().GetProperty(v[0]);
                p.SetValue(target, Convert.ChangeType(v[1], p.PropertyType));
            }
        }
        return messages;
    }

    /// <summary>A league for the user from player.txt, under the user's id; returns its basic info.</summary>
    static LeagueBasicInfo NewLeague(string user)
    {
        Dictionary<int, object> player = NewPlayer();
        LeagueBasicInfo league = ((LeagueLoginReturn)player[3 << 16 | 1]).league_basic_info;
        league.league_id = userIds.ContainsKey(user) ? userIds[user] : leagues.Count + 1;
        leagues[user] = player;
        return league;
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
            { 16 << 16 | 13, typeof(HeroLock) },
            { 24 << 16 | 1, typeof(GetCDTimeRequest) },
            { 23 << 16 | 10, typeof(NewGuidePropDB) },
        };

        public Requests()
        {
            Add(1, this);
            foreach (int module in decoders.Keys)
            {
                Add((ushort)module, this);
            }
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
                LeagueBasicInfo league = NewLeague(user);
                league.league_name = req.league_name;
                league.league_icon = req.league_icon;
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
            else if (user == null || !leagues.ContainsKey(user))
            {
            }
            else if (c.Object is HeroLock)
            {
                HeroLock req = (HeroLock)c.Object;
                foreach (HeroEraProto.Hero hero in ((SendAllHero)leagues[user][16 << 16 | 1]).hero)
                {
                    if (hero.recruit_id == req.recruit_id)
                    {
                        hero.lock_flag = req.isLock == 1;
                        Send(stream, module, command, req);
                    }
                }
            }
            else if (c.Object is NewGuidePropDB)
            {
                // The guide's steps as the client last wrote them; pushed on 23/9 at the next login.
                leagues[user][23 << 16 | 9] = c.Object;
            }
            else if (c.Object is GetCDTimeRequest)
            {
                // No cooldown runs in this stand-in: it ends now.
                Send(stream, module, command, new GetCDTimeReturn { type = ((GetCDTimeRequest)c.Object).type, end_time = Now() });
            }
            else if (module == 26 && command == 1)
            {
                sendShopInfo shop = (sendShopInfo)Message(user, 26 << 16 | 2);
                shop.serverTime = Now();
                Send(stream, 26, 2, shop);
            }
            else if (Array.IndexOf(answered, module << 16 | command) >= 0)
            {
                Send(stream, module, command, Message(user, module << 16 | command));
            }
        }
        return user;
    }

    /// <summary>The player's message for this id, or a blank one of the class the client reads.</summary>
    static object Message(string user, int id)
    {
        object message;
        return leagues[user].TryGetValue(id, out message) ? message : Reply(id);
    }

    /// <summary>3/1: the league of the user, or none yet (the client then creates a role); then the pushes.</summary>
    static void SendLeague(NetworkStream stream, string user)
    {
        if (!leagues.ContainsKey(user))
        {
            Send(stream, 3, 1, new LeagueLoginReturn());
            return;
        }
        Send(stream, 3, 1, Message(user, 3 << 16 | 1));
        foreach (int id in pushes)
        {
            Send(stream, (ushort)(id >> 16), (ushort)id, Message(user, id));
        }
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
