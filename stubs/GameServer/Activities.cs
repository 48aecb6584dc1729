// Stand-in for the game server's bonuses and activities, each a rule on the state and the clock:
// daily sign-in, the timed gift, relief when broke, VIP rebate, turn plate, first pay, activity
// list, feedback, red packets and the web activity page.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        public long[] SignGolds = { 1000, 2000, 3000, 5000, 8000 };
        public long SignStones = 5;
        /// <summary>The timed gift's five stages a day: wait (seconds) and chips.</summary>
        public int[] GiftWait = { 300, 600, 1200, 1800, 3600 };
        public long[] GiftChips = { 500, 1000, 2000, 3000, 5000 };
        public long ReliefLine = 1000, ReliefBonus = 2000;
        public int ReliefWait = 300, ReliefTimes = 3, RedpackTotal = 10;
        /// <summary>The turn plate's eight prizes: {chips, gems}.</summary>
        public long[][] TurnPrizes = { new long[] { 1000, 0 }, new long[] { 0, 2 }, new long[] { 5000, 0 }, new long[] { 0, 5 },
            new long[] { 10000, 0 }, new long[] { 20000, 0 }, new long[] { 0, 10 }, new long[] { 50000, 0 } };
        /// <summary>The wheel's slot of each prize number (the client's numToGiftIndex, its own inverse); product lists the prizes by slot.</summary>
        public int[] TurnSlots = { 0, 3, 6, 1, 5, 4, 2, 7 };
        public long[] FirstPayBonus = { 100000, 50, 1 };    // chips, gems, vip

        void RouteActivities()
        {
            Route("/main/daily.php?config", r => {
                Account a = A(r);
                RollSign(a);
                bool signed = a.signDate == Now.Date;
                // DailyRewardStones: the gems of today's claim (the client adds them on every claim and shows them on day 5).
                return new { DailyLoginReward = SignGolds.Select(g => g.ToString()).ToList(), DailyLogin = new { islogin = signed ? "1" : "0", day = a.signDay.ToString() },
                    AllRecord = Enumerable.Range(0, 5).ToDictionary(i => (i + 1).ToString(), i => new { golds = SignGolds[i].ToString(), stones = (i == 4 ? SignStones : 0).ToString() }),
                    DailyRewardStones = a.signDay - (signed ? 1 : 0) == 4 ? SignStones : 0 };
            });
            // Once a day; day 5 adds the gems; missing a day starts again from day 1.
            Route("/main/daily.php?getbonus", r => {
                Account a = A(r);
                RollSign(a);
                if (a.signDate == Now.Date) return new { ret = "1", msg = "Already signed in today" };
                a.golds += SignGolds[a.signDay];
                if (a.signDay == 4) a.stones += SignStones;
                a.signDay++;
                a.signDate = Now.Date;
                return new { ret = "0", msg = "" };
            });
            Route("/main/daily.php?bankruptConfig", r => new { bankrupt = Relief(A(r)) });
            Route("/main/daily.php?bankruptBonus", r => ClaimRelief(A(r)));
            Route("/main/bonus_golds.php", r => {
                Account a = A(r);
                RollSign(a);
                return new {
                    daily_bonus = new { islogin = a.signDate == Now.Date ? "1" : "0", day = a.signDay.ToString() },
                    time_bonus = new { systime = Systime, state = GiftState(a), bonus_url = Url + "/main/bonus_golds.php?ac=time&sk=" + a.sessionKey,
                        bonuschips = a.tbSeq < 5 ? GiftChips[a.tbSeq] : 0, threehour = ThreeHour(a) },
                    bankrupt = Relief(a),
                    like_count = new { count = LikesToday(a), total = LikesPerDay },
                    vip_bonus = new { state = VipState(a), vip = a.vip, bonus = a.vip * 5000L, bonus_url = Url + "/main/bonus_golds.php?ac=vip&sk=" + a.sessionKey } };
            });
            Route("/main/bonus_golds.php?time", r => ClaimGift(A(r)));
            Route("/main/purpose.php?time_prize", r => ClaimGift(A(r)));
            Route("/main/bonus_golds.php?bankrupt", r => ClaimRelief(A(r)));
            Route("/main/bonus_golds.php?vip", r => {
                Account a = A(r);
                if (VipState(a) != 1) return new { result = 1, bonus = 0L, msg = a.vip > 0 ? "Already claimed today" : "VIP only" };
                a.vipDate = Now.Date;
                a.golds += a.vip * 5000L;
                return new { result = 0, bonus = a.vip * 5000L, msg = "" };
            });
            // A free spin while turn_plate lasts, else 5 gems; the first login's spin (drawn at login) is credited when reported.
            Route("/main/ajax.php?turnPlate", r => {
                Account a = A(r);
                int num;
                if (r["new_user_login"] == "1")
                {
                    if (a.turnPending < 0) return new { state = 0 };
                    num = a.turnPending;
                    a.turnPending = -1;
                    if (a.turn_plate > 0) a.turn_plate--;
                }
                else
                {
                    if (a.turn_plate > 0) a.turn_plate--;
                    else if (a.stones >= 5) a.stones -= 5;
                    else return new { state = 0 };
                    num = Random.Next(TurnPrizes.Length);
                }
                long golds = TurnPrizes[num][0], stones = TurnPrizes[num][1];
                a.golds += golds; a.stones += stones;
                TurnLog.Insert(0, D("uid", a.uid, "nickname", Escape(a.nickname), "changes", golds > 0 ? golds : stones, "type", golds > 0 ? 1 : 2, "created", Systime));
                return (object)new { state = 1, num, golds, stones, laba = a.laba, turn_plate = a.turn_plate };
            });
            Route("/main/ajax.php?turnplateLog", r => {
                Account a = A(r);
                return new { data = new { my_log = TurnLog.Where(l => (int)l["uid"] == a.uid).Take(10).ToList(), all_log = TurnLog.Take(10).ToList() } };
            });
            // Paid once (first_pay_bonus 1, set when a payment is confirmed), claimed once (then 2).
            Route("/activity/first_pay.php?data", r => new { ret = 0, data = new { can_get = A(r).first_pay_bonus == 1 ? 1 : 0, bonus = FirstPay() } });
            Route("/activity/first_pay.php?getBonus", r => {
                Account a = A(r);
                if (a.first_pay_bonus != 1) return new { ret = 1, msg = a.first_pay_bonus == 2 ? "Already claimed" : "Make a first payment to claim", data = (object)null };
                a.first_pay_bonus = 2;
                a.golds += FirstPayBonus[0]; a.stones += FirstPayBonus[1]; a.vip = Math.Max(a.vip, (int)FirstPayBonus[2]);
                return new { ret = 0, msg = "", data = (object)new { bonus = FirstPay() } };
            });
            Route("/activity/activity_common.php", r => {
                A(r);
                string week = Now.Date.AddDays(-(int)Now.DayOfWeek).ToString("MM-dd") + " ~ " + Now.Date.AddDays(6 - (int)Now.DayOfWeek).ToString("MM-dd");
                return new { ret = 0, data = new[] {
                    new { ac_id = 4, type = 1, title = "Likes ranking", button = "Go", time = week, content = "The most liked players of the day win chips, gems and cards.", img = Url + "/activity/img.php?id=4" },
                    new { ac_id = 1, type = 2, title = "First payment", button = "Recharge", time = week, content = "Your first payment brings 100,000 chips, 50 gems and VIP.", img = Url + "/activity/img.php?id=1" } } };
            });
            Route("/activity/img.php", r => UnityEngine.Png.Plain(200, 100, 200, (byte)(40 * r.Long("id")), 60));
            Route("/activity/union/index.php", r => "<html><body><h1>World cup (" + r["locale"] + ")</h1></body></html>");
            Route("/mobile/feedback.php?list", r => A(r).feedback.Select(f => new { ask = f[0], answer = f[1] }).Reverse().ToList());    // newest first
            Route("/mobile/feedback.php?ask", r => {
                Account a = A(r);
                if (string.IsNullOrWhiteSpace(r["ask"])) return new { state = "0", answer = "" };
                a.feedback.Add(new[] { r["ask"], "" });
                return new { state = "1", answer = "" };
            });
            // A red packet round every hour on the hour.
            Route("/activity/redpack/mobile.php", r => {
                A(r);
                DateTime next = Now.Date.AddHours(Now.Hour + 1);
                return new { state = 0, my_redpack = (object)null, redpack = new { countdown = (long)(next - Now).TotalSeconds, stime = Unix(next), can_total = RedpackTotal },
                    next_redpack = new { stime = Unix(next.AddHours(1)) } };
            });
        }

        void RollSign(Account a)
        {
            if (a.signDate != Now.Date && (a.signDate != Now.Date.AddDays(-1) || a.signDay >= 5)) a.signDay = 0;
        }

        /// <summary>The timed gift (HallInfo.threehour): stages restart each day, each counted from the previous claim.</summary>
        object ThreeHour(Account a)
        {
            if (a.tbDate != Now.Date) { a.tbDate = Now.Date; a.tbSeq = 0; a.tbTime = Now; }
            return new { total = 5, time = Unix(a.tbTime), seq = a.tbSeq, idx = a.tbSeq < 5 ? new { timelen = GiftWait[a.tbSeq], bonus = GiftChips[a.tbSeq] } : null };
        }
        /// <summary>0 claimable, 1 counting down, 2 all five taken today.</summary>
        int GiftState(Account a)
        {
            ThreeHour(a);
            return a.tbSeq >= 5 ? 2 : Now >= a.tbTime.AddSeconds(GiftWait[a.tbSeq]) ? 0 : 1;
        }
        object ClaimGift(Account a)
        {
            long paid = 0;
            if (GiftState(a) == 0) { paid = GiftChips[a.tbSeq]; a.golds += paid; a.tbSeq++; a.tbTime = Now; }
            return new { systime = Systime, state = paid > 0 ? 0 : 1, bonuschips = paid, threehour = ThreeHour(a) };
        }

        /// <summary>Relief when golds + bank fall under ReliefLine: ReliefWait seconds after it is first seen, ReliefTimes a day.</summary>
        object Relief(Account a)
        {
            if (a.brokeDate != Now.Date) { a.brokeDate = Now.Date; a.brokeCount = 0; }
            bool broke = a.Total < ReliefLine;
            if (!broke) a.brokeSince = DateTime.MinValue; else if (a.brokeSince == DateTime.MinValue) a.brokeSince = Now;
            return new { state = broke && a.brokeCount < ReliefTimes ? 1 : 0, bonus = ReliefBonus, time = broke ? Math.Max(0, ReliefWait - (long)(Now - a.brokeSince).TotalSeconds) : 0,
                total = ReliefTimes, bonus_url = Url + "/main/bonus_golds.php?ac=bankrupt&sk=" + a.sessionKey, count = a.brokeCount };
        }
        object ClaimRelief(Account a)
        {
            Relief(a);
            if (a.Total >= ReliefLine || a.brokeCount >= ReliefTimes || Now < a.brokeSince.AddSeconds(ReliefWait)) return new { ret = 1 };
            a.golds += ReliefBonus;
            a.brokeCount++;
            a.brokeSince = DateTime.MinValue;
            return new { ret = 0 };
        }

        int VipState(Account a) { return a.vip > 0 && a.vipDate != Now.Date ? 1 : 0; }
        object FirstPay() { return new { golds = FirstPayBonus[0], stones = FirstPayBonus[1], vip = FirstPayBonus[2].ToString() }; }
    }
}
