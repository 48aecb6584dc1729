// Stand-in for the game server's money side: shop lists (offers are only listed: billing never
// passes through here, and the store's order check finds no order paid), gem exchange, the gem mall
// and its props, the old shop's work cards, the bank.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        static readonly string[] prices = { "0.99", "4.99", "9.99", "19.99", "49.99", "99.99" };
        static readonly long[] chipPacks = { 10000, 60000, 130000, 280000, 750000, 1600000 }, gemPacks = { 10, 55, 120, 260, 700, 1500 };
        /// <summary>Gems to chips: {gems, chips}.</summary>
        public long[][] Exchanges = { new long[] { 10, 100000 }, new long[] { 50, 550000 }, new long[] { 100, 1200000 }, new long[] { 500, 6500000 } };

        void RouteShop()
        {
            Route("/mobile/shop.php?list", r => { A(r); return new { pay = PayOffers(), props = Catalog.Where(i => i.kind == "work").Select(WorkCard).ToList() }; });
            Route("/mobile/shop.php?myprops", r => {
                Account a = A(r);
                return new { mycards = Owned(a, "work").Select(p => Mine(a, p)).ToList(), smile = Owned(a, "package").Select(p => Mine(a, p)).ToList() };
            });
            // A work card pays its chips and charms once a day while it lasts.
            Route("/mobile/shop.php?useprops", r => {
                Account a = A(r);
                Prop p = Owned(a, "work").FirstOrDefault(x => x.upid == r.Long("upid"));
                if (p == null || p.usetime.Date == Now.Date) return new { state = "0" };
                Item it = Item(p.pid);
                p.usetime = Now;
                a.golds += it.bonuschips; a.charms += (int)it.bonuscharms;
                return (object)new { state = "1", upid = p.upid.ToString(), pid = p.pid.ToString(), bonuscharms = it.bonuscharms.ToString(), bonuschips = it.bonuschips.ToString() };
            });
            // A work card for its gems, else for its chips.
            Route("/mobile/shop.php?buysalary", r => {
                Account a = A(r);
                Item it = Catalog.Find(i => i.kind == "work" && i.pid == r.Long("pid"));
                bool gems = it != null && a.stones >= it.pstones;
                if (it == null || (!gems && a.golds < it.pchips)) return new { state = "1" };
                if (gems) a.stones -= it.pstones; else a.golds -= it.pchips;
                Prop p = AddProp(a, it.pid, 1);
                return (object)D("state", "0", gems ? "needstones" : "needchips", (gems ? it.pstones : it.pchips).ToString(), "upid", p.upid.ToString(), "deadline", Unix(p.deadline).ToString());
            });
            Route("/product.php", r => {
                List<Dictionary<string, object>> pays = PayOffers(), chips = pays.Take(6).ToList(), gems = pays.Skip(6).ToList();
                if (BySession(r["sk"]) != null)
                    return new { pt_alipay = new { channel = "alipay", request_url = Url + "/pay/alipay", callback_url = Url + "/pay/alipay/back", confirm_url = Url + "/pay/alipay/confirm", pays = chips, star = gems } };
                return new { pt_paypal = new { channel = "paypal", return_url = Url + "/pay/paypal", cancel_url = Url + "/pay/paypal/cancel", confirm_url = Url + "/pay/paypal/confirm", pays = chips, star = gems },
                    pt_iapppay = new { channel = "iapppay", request_url = Url + "/pay/ipay", callback_url = Url + "/pay/ipay/back", confirm_url = Url + "/pay/ipay/confirm", pays = chips, star = gems } };
            });
            Route("/main/stones_golds.php?list", r => {
                A(r);
                return Exchanges.Select((e, i) => D("payway", "0", "plan", (i + 1).ToString(), "omoney", e[0].ToString(), "money", e[0].ToString(), "golds", e[1].ToString(), "stones", e[0].ToString(),
                    "bank", "0", "currency", "gem", "name", e[1].ToString("N0") + " chips", "paykey", "exchange_" + (i + 1), "productId", "", "alipayId", "", "icon", i.ToString(),
                    "purpose", e[0] + " gems for " + e[1].ToString("N0") + " chips", "name_new", e[1].ToString("N0") + " chips", "purpose_new", e[0] + " gems for " + e[1].ToString("N0") + " chips")).ToList();
            });
            // key = offer index, s = md5(key + paykey + uid): 3 for a wrong key or signature, 1 for too few gems.
            Route("/main/stones_golds.php?get", r => {
                Account a = A(r);
                int key = (int)r.Long("key");
                if (r["key"] == null || key < 0 || key >= Exchanges.Length || r["s"] != Md5(key + "exchange_" + (key + 1) + a.uid)) return new { ret = 3, golds = 0L };
                if (a.stones < Exchanges[key][0]) return new { ret = 1, golds = 0L };
                a.stones -= Exchanges[key][0];
                a.golds += Exchanges[key][1];
                return new { ret = 0, golds = Exchanges[key][1] };
            });
            // A mall prop for gems.
            Route("/main/stones_golds.php?diamond", r => {
                Account a = A(r);
                Item it = Catalog.Find(i => i.kind != "work" && i.pid == r.Long("pid"));
                if (it == null || a.stones < it.pstones) return new { ret = "1" };
                a.stones -= it.pstones;
                AddProp(a, it.pid, 1);
                return new { ret = "0" };
            });
            Route("/main/purpose.php", r => {
                Account a = A(r);
                Func<string, bool, List<Dictionary<string, object>>> list = (kind, purpose) => Catalog.Where(i => kind == null ? i.kind != "work" : i.kind == kind).Select(i => {
                    Dictionary<string, object> d = D("pid", i.pid.ToString(), "pchips", i.pchips.ToString(), "pstones", i.pstones.ToString(), "poristones", i.poristones.ToString(),
                        "bonuscharms", i.bonuscharms.ToString(), "bonuschips", i.bonuschips.ToString(), "timelen", i.timelen.ToString(), "name", i.name);
                    if (i.kind == "card") d["first_bonus"] = i.first_bonus.ToString();
                    if (purpose) d["purpose"] = i.purpose;
                    return d;
                }).ToList();
                return new {
                    props_new = new { card = list("card", false), package = list("package", true), count_card = list("count", true), all_card = list(null, true) },
                    diamond = Owned(a, "card").Select(p => new { upid = p.upid.ToString(), uid = a.uid.ToString(), pid = p.pid.ToString(), bonuschips = Item(p.pid).bonuschips.ToString(),
                        bonuscharms = Item(p.pid).bonuscharms.ToString(), type = "1", createdate = Unix(p.createdate).ToString(), deadline = Unix(p.deadline).ToString(),
                        usetime = Unix(p.usetime).ToString(), amount = p.amount.ToString(), status = "1" }).ToList(),
                    smile = Owned(a, "package").Select(p => new { pid = p.pid.ToString(), deadline = Unix(p.deadline).ToString() }).ToList(),
                    amount = Owned(a, "count").Select(p => new { pid = p.pid.ToString(), amount = p.amount.ToString() }).ToList() };
            });
            // A diamond card's daily chips (its first claim adds the first bonus): state "0" paid, "1" already today.
            Route("/main/purpose.php?diamond", r => {
                Account a = A(r);
                Prop p = Owned(a, "card").FirstOrDefault(x => x.upid == r.Long("upid"));
                if (p == null || p.usetime.Date == Now.Date) return new { state = "1", bonuschips = "0" };
                long chips = Item(p.pid).bonuschips + (p.usetime == DateTime.MinValue ? Item(p.pid).first_bonus : 0);
                p.usetime = Now;
                a.golds += chips;
                return new { state = "0", bonuschips = chips.ToString() };
            });
            // Uses one polishing card (pid 31).
            Route("/main/purpose.php?activeCard", r => {
                Account a = A(r);
                Prop p = a.props.Find(x => x.pid == 31 && x.amount > 0);
                if (p == null) return new { ret = 1 };
                if (--p.amount == 0) a.props.Remove(p);
                return new { ret = 0 };
            });
            // The store's order check (the url handed to the store with a purchase): no store pays this server.
            foreach (string path in new[] { "/mobile/validateaction.php", "/mobile/payandroid.php" })
                Route(path, r => PayOffers().Any(o => (string)o["productId"] == r["ProductID"] || (string)o["paykey"] == r["ProductID"]) && ByUid(r.Long("uid")) != null
                    ? new { status = "1", msg = "no such paid order" } : new { status = "2", msg = "unknown product or user" });
            Route("/main/bank.php?init", r => { Account a = A(r); return new { ret = 0, bank = a.bank, golds = a.golds }; });
            Route("/main/bank.php?get", r => Bank(A(r), r.Long("amount"), false));
            Route("/main/bank.php?save", r => Bank(A(r), r.Long("amount"), true));
        }

        /// <summary>Moves amount between golds and bank; more than the balance, or nothing, is refused.</summary>
        static object Bank(Account a, long amount, bool save)
        {
            if (amount <= 0 || amount > (save ? a.golds : a.bank)) return new { ret = 1, msg = "Not enough chips" };
            a.golds += save ? -amount : amount;
            a.bank += save ? amount : -amount;
            return new { ret = 0, bank = a.bank, golds = a.golds };
        }

        /// <summary>The real-money offers (listed only): six chip packs, then six gem packs.</summary>
        public List<Dictionary<string, object>> PayOffers()
        {
            return Enumerable.Range(0, 12).Select(i => {
                bool chips = i < 6; int k = i % 6;
                Dictionary<string, object> d = D("payway", "1", "plan", (k + 1).ToString(), "omoney", (double.Parse(prices[k], CultureInfo.InvariantCulture) * 1.25).ToString("0.00", CultureInfo.InvariantCulture),
                    "money", prices[k], "golds", chips ? chipPacks[k].ToString() : "0", "stones", chips ? "0" : gemPacks[k].ToString(), "bank", "0", "currency", "USD",
                    "name", chips ? chipPacks[k].ToString("N0") + " chips" : gemPacks[k] + " gems", "paykey", (chips ? "chips_" : "gems_") + (k + 1),
                    "productId", "com.cyrador.blackjack." + (chips ? "chips" : "gems") + (k + 1), "alipayId", (chips ? "ali_chips" : "ali_gems") + (k + 1),
                    "icon", chips ? k.ToString() : "6", "purpose", chips ? chipPacks[k].ToString("N0") + " chips" : gemPacks[k] + " gems");
                if (k == 2) d["hot"] = "1";
                return d;
            }).ToList();
        }

        Item Item(int pid) { return Catalog.Find(i => i.pid == pid); }
        /// <summary>The account's props of a kind that have not expired.</summary>
        List<Prop> Owned(Account a, string kind) { return a.props.Where(p => Item(p.pid).kind == kind && (p.deadline == DateTime.MinValue || p.deadline > Now)).ToList(); }

        static Dictionary<string, object> WorkCard(Item i)
        {
            return D("pid", i.pid.ToString(), "pchips", i.pchips.ToString(), "pstones", i.pstones.ToString(), "poristones", i.poristones.ToString(), "porichips", i.pchips.ToString(),
                "bonuscharms", i.bonuscharms.ToString(), "bonuschips", i.bonuschips.ToString(), "timelen", i.timelen.ToString(), "name", i.name, "purpose", i.purpose,
                "pclass", i.kind, "ptype", "1", "priceinfo", i.pstones + " gems", "state", "1", "paykey", "card_" + i.pid, "money", (i.pstones / 10.0).ToString("0.00", CultureInfo.InvariantCulture),
                "omoney", (i.pstones / 8.0).ToString("0.00", CultureInfo.InvariantCulture), "icon", (i.icon > 0 ? i.icon : i.pid == 7 ? 20 : 21).ToString(), "payway", "1",
                "productid", "com.cyrador.blackjack.card" + i.pid);
        }

        Dictionary<string, object> Mine(Account a, Prop p)
        {
            Dictionary<string, object> d = WorkCard(Item(p.pid));
            d["upid"] = p.upid.ToString(); d["type"] = "1"; d["buydate"] = Unix(p.createdate).ToString(); d["deaddate"] = Unix(p.deadline).ToString();
            d["deadline"] = Unix(p.deadline).ToString(); d["today"] = p.usetime.Date == Now.Date ? "1" : "0";
            return d;
        }
    }
}
