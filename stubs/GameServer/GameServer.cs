// Stands in for the game server: the login server and the game server on one loopback port (its
// setting server.txt). It speaks the client's framing with the client's own packet classes, answers
// the login path and the home screen's start-up requests, and sends the pushes the client waits for
// after login. A new league gets its messages from player.txt; players live in memory. Each area's
// answers are methods marked [Answers] in a file of its own (partial class GameServer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using HeroEraProto;
using ProtoBuf;
using Sellelio.Unity.Net.Client;

public static partial class GameServer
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
        Seed();
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    /// <summary>(Again) gives each account of player.txt its league as player.txt holds it.</summary>
    public static void Seed()
    {
        lock (leagues)
        {
            seed = Read("player.txt");
            List<string[]> accounts = seed.FindAll(l => l[0] == "account");
            seed.RemoveAll(l => l[0] == "account");
            foreach (string[] line in accounts)
            {
                if (!userIds.ContainsKey(line[1]))
                {
                    userIds[line[1]] = userIds.Count + 1;
                }
                NewLeague(line[1]);
            }
        }
    }

    /// <summary>The lines of a file beside the program that are not comments, as words (tab-separated), of this many words.</summary>
    static List<string[]> Read(string file, int count = 2)
    {
        List<string[]> lines = new List<string[]>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file)))
        {
            string[] words = line.Trim().Split('\t');
            if (words.Length == count && !line.StartsWith("#"))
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
        { 1, "Login" }, { 2, "Tips" }, { 3, "League" }, { 4, "Chat" }, { 9, "Friend" }, { 14, "Top" }, { 15, "Beauty" }, { 16, "Hero" },
        { 17, "Formations" }, { 18, "Bag" }, { 19, "Bungeon" }, { 20, "Task" }, { 21, "Battle" }, { 22, "Mail" }, { 23, "MainSystem" },
        { 24, "CD" }, { 25, "Disconnect" }, { 26, "Shop" }, { 27, "Active" }, { 28, "PVP" }, { 29, "Nobility" }, { 30, "Activity" },
        { 31, "Invest" },
    };

    /// <summary>Pushed after a league logs in, in this order (heroes before the formation that names them).</summary>
    static readonly int[] pushes =
    {
        16 << 16 | 1, 17 << 16 | 1, 15 << 16 | 1, 15 << 16 | 11, 18 << 16 | 1, 18 << 16 | 2, 18 << 16 | 16, 18 << 16 | 19, 18 << 16 | 27,
        18 << 16 | 37, 20 << 16 | 1, 23 << 16 | 9, 23 << 16 | 4, 23 << 16 | 2, 23 << 16 | 8, 23 << 16 | 15, 22 << 16 | 3,
        9 << 16 | 5, 29 << 16 | 6, 23 << 16 | 7,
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
                p.SetValue(target, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, v[1]) : Convert.ChangeType(v[1], p.PropertyType));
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

    static readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>>();

    /// <summary>
    /// The rows of a client config table (src/Resources/Config/NAME.txt: tab-separated, a header row of
    /// column names, the first one ID), read once.
    /// </summary>
    static List<Dictionary<string, string>> TableRows(string name)
    {
        List<Dictionary<string, string>> rows;
        if (tables.TryGetValue(name, out rows))
        {
            return rows;
        }
        string[] lines = File.ReadAllLines(Path.Combine(UnityEngine.Resources.RootPath, "Config", name + ".txt"));
        string[] head = lines[0].Split('\t');
        tables[name] = rows = new List<Dictionary<string, string>>();
        foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0))
        {
            string[] cells = line.Split('\t');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int i = 0; i < head.Length; i++)
            {
                row[head[i]] = i < cells.Length ? cells[i] : string.Empty;
            }
            rows.Add(row);
        }
        return rows;
    }

    static Dictionary<string, string> TableRow(string table, int id)
    {
        return TableRows(table).FirstOrDefault(r => r["ID"] == id.ToString());
    }

    static int TableInt(Dictionary<string, string> row, string column)
    {
        int value;
        return row != null && row.ContainsKey(column) && int.TryParse(row[column], out value) ? value : 0;
    }

    static int Now()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Decodes each request into the class its answering method takes (see Answers), as the client's
    /// handler decodes replies.
    /// </summary>
    class Requests : GoogleProtobufNetPackageHandler, ProtobufTransform
    {
        public Requests()
        {
            foreach (int module in decoders.Keys)
            {
                Add((ushort)module, this);
            }
        }

        public ICommand Transform(MessageHead head, Stream stream)
        {
            MethodInfo method;
            Type type = null;
            if (handlers.TryGetValue(head.ModuleID << 16 | head.CommandId, out method) && method.GetParameters().Length > 1)
            {
                type = method.GetParameters()[1].ParameterType;
            }
            return new ProtobufCommand(head, type == null ? null : Serializer.NonGeneric.Deserialize(type, stream));
        }
    }

    /// <summary>
    /// Marks a method that answers the request module/command: static void M(Session s) or
    /// M(Session s, TRequest request), the request decoded as TRequest. Unless BeforeLeague is set, it
    /// runs only for a connection whose user has a league. Each area of the stand-in keeps its own
    /// methods in its own file (partial class GameServer).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class Answers : Attribute
    {
        public readonly int Id;
        public bool BeforeLeague;

        public Answers(int module, int command)
        {
            Id = module << 16 | command;
        }
    }

    static readonly Dictionary<int, MethodInfo> handlers = FindHandlers();

    static Dictionary<int, MethodInfo> FindHandlers()
    {
        Dictionary<int, MethodInfo> found = new Dictionary<int, MethodInfo>();
        foreach (MethodInfo method in typeof(GameServer).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
        {
            foreach (Answers a in method.GetCustomAttributes<Answers>())
            {
                found.Add(a.Id, method);
            }
        }
        return found;
    }

    /// <summary>One connection: its stream, its user and the request being answered.</summary>
    public class Session
    {
        public NetworkStream Stream;
        public TcpClient Client;
        public string User;
        public ushort Module, Command;

        /// <summary>The user's messages by id (module &lt;&lt; 16 | command).</summary>
        public Dictionary<int, object> Player
        {
            get { return leagues[User]; }
        }

        /// <summary>The player's message for this id (a blank one of the class the client reads, kept, if it has none).</summary>
        public T Get<T>(int module, int command)
        {
            return (T)Message(User, module << 16 | command);
        }

        /// <summary>The player's league (3/1).</summary>
        public LeagueBasicInfo League
        {
            get { return Get<LeagueLoginReturn>(3, 1).league_basic_info; }
        }

        /// <summary>3/3: the league's present values of these fields, as the client applies them.</summary>
        public void SendLeagueChange(params LeagueInfoType[] types)
        {
            UpdateLeagueData update = new UpdateLeagueData();
            foreach (LeagueInfoType type in types)
            {
                update.update_info.Add(new UpdateLeagueInfo { type_id = type, value = LeagueValue(League, type) });
            }
            Send(3, 3, update);
        }

        public void Send(int module, int command, object message)
        {
            GameServer.Send(Stream, (ushort)module, (ushort)command, message);
        }

        /// <summary>Answers on the request's own id.</summary>
        public void Reply(object message)
        {
            Send(Module, Command, message);
        }
    }

    static int LeagueValue(LeagueBasicInfo league, LeagueInfoType type)
    {
        switch (type)
        {
            case LeagueInfoType.league_basic_info_type_LeagueLevel:
                return league.league_level;
            case LeagueInfoType.league_basic_info_type_Gold:
                return league.gold;
            case LeagueInfoType.league_basic_info_type_Diamond:
                return league.diamond;
            case LeagueInfoType.league_basic_info_type_PVEEnergy:
                return league.pve_energy;
            case LeagueInfoType.league_basic_info_type_PVPEnergy:
                return league.pvp_energy;
            case LeagueInfoType.league_basic_info_type_Prestige:
                return league.prestige;
            case LeagueInfoType.league_basic_info_type_Title:
                return league.title;
            case LeagueInfoType.league_basic_info_type_TitleLevel:
                return league.title_level;
        }
        throw new ArgumentException("no league field for " + type);
    }

    /// <summary>The connections whose user has logged in, for what one player sends to others.</summary>
    static readonly List<Session> sessions = new List<Session>();

    static void Serve(TcpClient client)
    {
        Session session = new Session { Stream = client.GetStream(), Client = client };
        Requests requests = new Requests();
        byte[] buffer = new byte[4096];
        int n;
        try
        {
            while ((n = session.Stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                foreach (ProtobufCommand c in requests.Put(buffer, 0, n))
                {
                    Answer(session, c);
                }
            }
        }
        catch (IOException)
        {
        }
        lock (leagues)
        {
            sessions.Remove(session);
        }
        client.Close();
    }

    /// <summary>Answers one request through its method, if any.</summary>
    static void Answer(Session s, ProtobufCommand c)
    {
        s.Module = c.MessageHead.ModuleID;
        s.Command = c.MessageHead.CommandId;
        Console.WriteLine("{0}/{1} {2}", s.Module, s.Command, c.Object);
        MethodInfo method;
        Answers answers;
        lock (leagues)
        {
            if (!handlers.TryGetValue(s.Module << 16 | s.Command, out method))
            {
                return;
            }
            answers = method.GetCustomAttributes<Answers>().First(a => a.Id == (s.Module << 16 | s.Command));
            if (!answers.BeforeLeague && (s.User == null || !leagues.ContainsKey(s.User)))
            {
                return;
            }
            try
            {
                method.Invoke(null, method.GetParameters().Length > 1 ? new[] { s, c.Object } : new object[] { s });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    [Answers(1, 2, BeforeLeague = true)]
    static void UserLogin(Session s, UserLonginRequest req)
    {
        s.User = req.user_name;
        if (!userIds.ContainsKey(s.User))
        {
            userIds[s.User] = userIds.Count + 1;
        }
        s.Reply(new UserLonginReturn
        {
            server_ip = ((IPEndPoint)s.Client.Client.LocalEndPoint).Address.ToString(),
            server_port = port,
            user_id = userIds[s.User],
            time_key = new Random().Next(),
            user_name = s.User,
        });
    }

    [Answers(3, 1, BeforeLeague = true)]
    static void LeagueLogin(Session s, LeagueLoginRequest req)
    {
        s.User = req.user_name;
        SendLeague(s);
    }

    [Answers(3, 2, BeforeLeague = true)]
    static void CreateLeague(Session s, CreateLeagueRequest req)
    {
        LeagueBasicInfo league = NewLeague(s.User);
        league.league_name = req.league_name;
        league.league_icon = req.league_icon;
        s.Reply(new CreateLeagueReturn());
        SendLeague(s);
    }

    [Answers(23, 5, BeforeLeague = true)]
    static void ServerTime(Session s, ServerTimeRequest req)
    {
        s.Reply(new ServerTimeReturn { serv_time = Now(), open_time = openTime });
    }

    [Answers(23, 16, BeforeLeague = true)]
    static void HeartBeat(Session s, ReqHeartBeat req)
    {
        s.Reply(new RetHeartBeat { tick = req.tick });
    }

    [Answers(16, 13)]
    static void LockHero(Session s, HeroLock req)
    {
        foreach (HeroEraProto.Hero hero in s.Get<SendAllHero>(16, 1).hero)
        {
            if (hero.recruit_id == req.recruit_id)
            {
                hero.lock_flag = req.isLock == 1;
                s.Reply(req);
            }
        }
    }

    /// <summary>The guide's steps as the client last wrote them; pushed on 23/9 at the next login.</summary>
    [Answers(23, 10)]
    static void SaveGuide(Session s, NewGuidePropDB req)
    {
        s.Player[23 << 16 | 9] = req;
    }

    /// <summary>No cooldown runs in this stand-in: no seconds are left (the sweep's reader, DunData.SetFastCD, takes end_time as seconds left).</summary>
    [Answers(24, 1)]
    static void CDTime(Session s, GetCDTimeRequest req)
    {
        s.Reply(new GetCDTimeReturn { type = req.type, end_time = 0 });
    }

    [Answers(26, 1)]
    static void ShopInfo(Session s)
    {
        sendShopInfo shop = s.Get<sendShopInfo>(26, 2);
        shop.serverTime = Now();
        s.Send(26, 2, shop);
    }

    /// <summary>
    /// Requests answered on their own id with the player's message, as player.txt and the other
    /// answers keep it (the home screen's start-up burst, the lists of the areas).
    /// </summary>
    [Answers(9, 2), Answers(9, 3), Answers(9, 4), Answers(14, 1), Answers(14, 2), Answers(14, 3), Answers(19, 1)]
    [Answers(19, 17), Answers(19, 19), Answers(23, 11), Answers(23, 15), Answers(27, 1), Answers(28, 7)]
    [Answers(28, 12), Answers(28, 16), Answers(29, 1), Answers(30, 1), Answers(30, 5), Answers(30, 7)]
    [Answers(30, 9), Answers(30, 11), Answers(30, 13), Answers(30, 15), Answers(30, 19), Answers(30, 20)]
    [Answers(31, 1), Answers(31, 3), Answers(31, 5), Answers(31, 7)]
    static void Stored(Session s)
    {
        s.Reply(Message(s.User, s.Module << 16 | s.Command));
    }

    /// <summary>The player's message for this id; a blank one of the class the client reads is kept on first use.</summary>
    static object Message(string user, int id)
    {
        object message;
        if (!leagues[user].TryGetValue(id, out message))
        {
            leagues[user][id] = message = Reply(id);
        }
        return message;
    }

    /// <summary>3/1: the league of the user, or none yet (the client then creates a role); then the pushes.</summary>
    static void SendLeague(Session s)
    {
        if (!leagues.ContainsKey(s.User))
        {
            s.Send(3, 1, new LeagueLoginReturn());
            return;
        }
        if (!sessions.Contains(s))
        {
            sessions.Add(s);
            // the pushes player.txt marks the account for, once its home screen is up (Misc.cs)
            System.Threading.Tasks.Task.Delay(2000).ContinueWith(t => SendMarks(s));
        }
        s.Send(3, 1, Message(s.User, 3 << 16 | 1));
        foreach (int id in pushes)
        {
            s.Send(id >> 16, id & 0xffff, Message(s.User, id));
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
