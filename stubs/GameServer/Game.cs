// Stand-in for the game's server (not the real one): lets the client's network jobs run on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace GameServer
{
    // Public fields are what the client reads (PascalCase keys); internal ones stay on the server.
    class Goods
    {
        public int PetType;
        public string Name;
        public bool Hot;
        public int Price, Amount, MaxFeedTimes, Reward, FeedOnceCost;
    }

    class Egg
    {
        public string Id, Name;
        public int PetType, Reward;
    }

    class Pet
    {
        public string Id, Name;
        public int PetType, FeedTimes, MaxFeedTimes, SameDayFeedTimes, Reward, FeedOnceCost;
        internal int State;       // 0 raising, 1 stored
        internal DateTime Day;    // day of the last feed: SameDayFeedTimes counts that day only
    }

    class Account
    {
        internal string Phone, Password, Token;
        internal int Coins = 1000, CurrencyType;
        internal List<Pet> Pets = new List<Pet>();
        internal List<Egg> Eggs = new List<Egg>();
        internal Session Online;
    }

    /// <summary>The in-memory state of one server: accounts by phone and the shop's goods.</summary>
    class World
    {
        internal readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        internal readonly List<Goods> Goods = new List<Goods>
        {
            new Goods { PetType = 0, Name = "小猪", Hot = true, Price = 100, Amount = 50, MaxFeedTimes = 10, Reward = 150, FeedOnceCost = 5 },
            new Goods { PetType = 1, Name = "小羊", Hot = false, Price = 200, Amount = 30, MaxFeedTimes = 20, Reward = 320, FeedOnceCost = 8 },
            new Goods { PetType = 2, Name = "小牛", Hot = true, Price = 500, Amount = 10, MaxFeedTimes = 30, Reward = 850, FeedOnceCost = 15 },
            new Goods { PetType = 3, Name = "小鸡", Hot = false, Price = 50, Amount = 100, MaxFeedTimes = 10, Reward = 70, FeedOnceCost = 2 },
        };
        int lastId;

        internal string NewId() => (++lastId).ToString();

        internal Pet NewPet(string name, int petType, int feedTimes, int state)
        {
            Goods g = Goods.Find(x => x.PetType == petType);
            return new Pet { Id = NewId(), Name = name, PetType = petType, FeedTimes = feedTimes, MaxFeedTimes = g.MaxFeedTimes,
                             Reward = g.Reward, FeedOnceCost = g.FeedOnceCost, State = state };
        }

        // A ready account: a pet one feed from grown, a grown pet in store, an egg.
        internal World()
        {
            var demo = new Account { Phone = "13800138000", Password = "123456" };
            demo.Pets.Add(NewPet("小猪", 0, 9, 0));
            demo.Pets.Add(NewPet("小鸡", 3, 10, 1));
            demo.Eggs.Add(new Egg { Id = NewId(), Name = "小羊", PetType = 1, Reward = 320 });
            Accounts[demo.Phone] = demo;
        }
    }

    /// <summary>One client's WebSocket: answers each C2S_* message with the S2C_* messages MSMgr.OnMessage routes.</summary>
    class Session : WebSocketBehavior
    {
        internal Host Host;
        Account acct;

        internal static string Json(string name, object body) =>
            JsonMapper.ToJson(new Dictionary<string, object> { { name, body } });

        void Reply(string name, object body)
        {
            string json = Json(name, body);
            Console.WriteLine("-> " + json);
            Send(json);
        }

        void Answer(string name, int errCode, string errMsg) => Reply(name, new { ErrCode = errCode, ErrMsg = errMsg });

        protected override void OnMessage(MessageEventArgs e)
        {
            lock (Host.Received) Host.Received.Add(e.Data);
            JsonData message = JsonMapper.ToObject(e.Data);
            string name = message.Keys.First();
            if (name == "Ping") return;
            Console.WriteLine("<- " + e.Data);
            lock (Host.World) Handle(name, message[name]);
        }

        protected override void OnClose(CloseEventArgs e)
        {
            lock (Host.World) if (acct != null && acct.Online == this) acct.Online = null;
        }

        void Handle(string name, JsonData b)
        {
            if (name == "C2S_Register") Register(b["Phone"].ToString(), b["Password"].ToString());
            else if (name == "C2S_Login") Login(b);
            else if (acct == null) Console.WriteLine("   (not logged in: ignored)");
            else if (name == "C2S_GetPets") SendPets((int)b["State"]);
            else if (name == "C2S_GetEggs") Reply("S2C_UpdateEggs", new { Eggs = acct.Eggs });
            else if (name == "C2S_GetGoods") Reply("S2C_UpdateGoods", new { Goods = Host.World.Goods });
            else if (name == "C2S_Buy") Buy((int)b["PetType"]);
            else if (name == "C2S_Brood") Brood(b["EggId"].ToString());
            else if (name == "C2S_Feed") Feed(b["PetId"].ToString(), b["SmsCode"].ToString(), (bool)b["NoPassword"]);
            else if (name == "C2S_GetFreeFeedTimeLeft") SendTimeLeft(b["PetId"].ToString(), FindPet(b["PetId"].ToString()));
            else if (name == "C2S_Sell") Sell(FindPet(b["PetId"].ToString()));
            else if (name == "C2S_Store") Store(FindPet(b["PetId"].ToString()));
        }

        void Register(string phone, string password)
        {
            if (Host.World.Accounts.ContainsKey(phone))
            {
                Answer("S2C_Register", 1, "该手机号已注册");
                return;
            }
            Host.World.Accounts[phone] = new Account { Phone = phone, Password = password };
            Answer("S2C_Register", 0, "");
        }

        // Token login carries Token; password login carries Password.
        void Login(JsonData b)
        {
            Host.World.Accounts.TryGetValue(b["Phone"].ToString(), out Account a);
            bool byToken = b.Keys.Contains("Token");
            if (a == null) Answer("S2C_Login", 1, "账号不存在");
            else if (!byToken && a.Password != b["Password"].ToString()) Answer("S2C_Login", 2, "密码错误");
            else if (byToken && a.Token != b["Token"].ToString()) Answer("S2C_Login", 3, "登录已失效，请重新登录");
            else if (a.Online != null && a.Online != this) Answer("S2C_Login", 101, ""); // already online elsewhere
            else
            {
                if (!byToken) a.Token = Guid.NewGuid().ToString("N");
                if (acct != null && acct.Online == this) acct.Online = null;
                acct = a;
                a.Online = this;
                Reply("S2C_Login", new { ErrCode = 0, ErrMsg = "", Token = a.Token, CurrencyType = a.CurrencyType });
                SendCoins();
                SendPets(0);
            }
        }

        void SendCoins() => Reply("S2C_UpdateCoins", new { Coins = acct.Coins });

        void SendPets(int state) =>
            Reply("S2C_UpdatePets", new { State = state, Pets = acct.Pets.Where(p => p.State == state).Select(Today).ToList() });

        // Seconds until the day's feeds come back (next midnight), 0 when none was used today.
        void SendTimeLeft(string petId, Pet p) =>
            Reply("S2C_UpdateFreeFeedTimeLeft", new { PetId = petId,
                TimeLeft = p == null || Today(p).SameDayFeedTimes == 0 ? 0 : (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds });

        static Pet Today(Pet p)
        {
            if (p.Day != DateTime.Today) p.SameDayFeedTimes = 0;
            return p;
        }

        Pet FindPet(string id) => acct.Pets.Find(p => p.Id == id);

        void Buy(int petType)
        {
            Goods g = Host.World.Goods.Find(x => x.PetType == petType);
            if (g == null || g.Amount < 1)
            {
                Answer("S2C_Buy", 1, "商品已售罄");
                return;
            }
            if (acct.Coins < g.Price)
            {
                Answer("S2C_Buy", 2, "余额不足");
                return;
            }
            acct.Coins -= g.Price;
            g.Amount--;
            var egg = new Egg { Id = Host.World.NewId(), Name = g.Name, PetType = g.PetType, Reward = g.Reward };
            acct.Eggs.Add(egg);
            Reply("S2C_Buy", new { ErrCode = 0, ErrMsg = "", EggId = egg.Id });
            SendCoins();
            Reply("S2C_UpdateGoodsAmount", new { g.PetType, g.Amount });
        }

        // The hatched pet is raised at once, so the client is sent its raising list.
        void Brood(string eggId)
        {
            Egg egg = acct.Eggs.Find(x => x.Id == eggId);
            if (egg == null) Answer("S2C_Brood", 1, "宠物蛋不存在");
            else if (acct.Pets.Exists(p => p.State == 0)) Answer("S2C_Brood", 1, "已有宠物在养成中");
            else
            {
                acct.Eggs.Remove(egg);
                acct.Pets.Add(Host.World.NewPet(egg.Name, egg.PetType, 0, 0));
                Answer("S2C_Brood", 0, "");
                SendPets(0);
            }
        }

        // Two feeds a day as the client's feed button shows: the first free, the second costs
        // FeedOnceCost (2 = coins short, 3 = SMS code needed), then none until the next day.
        void Feed(string petId, string smsCode, bool noPassword)
        {
            Pet p = FindPet(petId);
            if (p == null || p.State != 0) Answer("S2C_Feed", 1, "宠物不存在");
            else if (p.FeedTimes >= p.MaxFeedTimes) Answer("S2C_Feed", 1, "宠物已养成");
            else if (Today(p).SameDayFeedTimes >= 2) Answer("S2C_Feed", 1, "今日喂养次数已用完");
            else if (p.SameDayFeedTimes == 1 && acct.Coins < p.FeedOnceCost) Answer("S2C_Feed", 2, "余额不足");
            else if (p.SameDayFeedTimes == 1 && smsCode == "" && !noPassword) Answer("S2C_Feed", 3, "请输入短信验证码");
            else
            {
                if (p.SameDayFeedTimes == 1) acct.Coins -= p.FeedOnceCost;
                p.FeedTimes++;
                p.SameDayFeedTimes++;
                p.Day = DateTime.Today;
                Answer("S2C_Feed", 0, "");
                Reply("S2C_UpdateFeedTimes", new { PetId = p.Id, p.FeedTimes, p.SameDayFeedTimes });
                SendTimeLeft(p.Id, p);
                SendCoins();
            }
        }

        void Sell(Pet p)
        {
            if (p == null)
            {
                Answer("S2C_Sell", 1, "宠物不存在");
                return;
            }
            acct.Pets.Remove(p);
            acct.Coins += p.Reward;
            Answer("S2C_Sell", 0, "");
            SendCoins();
        }

        void Store(Pet p)
        {
            if (p == null || p.State != 0)
            {
                Answer("S2C_Store", 1, "宠物不存在");
                return;
            }
            p.State = 1;
            Answer("S2C_Store", 0, "");
        }
    }
}
