/*
 * Checks the game's data layer through its public helpers, with no scene or server involved. Keyed
 * info objects such as GameInfo return defaults until set. fromObject and ObjectUtils take decoded
 * MiniJSON tables, whose numbers are doubles, and convert each value to the target property's
 * type. Binding pushes source properties into named setters on targets. The later tests pin down
 * JSON encoding and decoding, the number and date formatters, and Euler angle wrapping. Only the
 * binding test touches FrameLoop, and it resets FrameLoop before and after its use.
 */
using System;
using System.Collections;
using Cyrador.Game;
using hs.framework.data.binding;
using hs.framework.utils;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    /// <summary>The game's data layer: keyed objects, JSON, binding, and the number/date formats.</summary>
    public class CoreDataTests
    {
        /// <summary>
        /// Plain binding target whose write-only properties record each push; count starts at -1 so
        /// that a pushed 0 can be told apart from no push at all.
        /// </summary>
        class Badge
        {
            public string shown;
            public int count = -1;
            public string setText { set { shown = value; } }
            public int setCount { set { count = value; } }
        }

        /// <summary>
        /// Component target for the destroyed-view case; the 0 expected later comes from the push
        /// made at bind time, and -1 would mean it never arrived.
        /// </summary>
        class BadgeView : MonoBehaviour
        {
            public int count = -1;
            public int setCount { set { count = value; } }
        }

        [Fact]
        public void GetGivesTheDefaultUntilSetAndTheStoredValueAfter()
        {
            GameInfo info = new GameInfo();
            // 14 and 0 are what the getters return before any set; 5000000000 is above int range,
            // so the second pair checks that userWinChip keeps a full long.
            Assert.Equal(14, info.seatNum);
            Assert.Equal(0L, info.userWinChip);
            info.seatNum = 6;
            info.userWinChip = 5000000000L;
            Assert.Equal(6, info.seatNum);
            Assert.Equal(5000000000L, info.userWinChip);
        }

        [Fact]
        public void FromObjectConvertsJsonValuesToEachPropertysType()
        {
            GameInfo info = new GameInfo();
            // Decoded numbers are doubles, so each value must be converted to its property's type:
            // 9 becomes an int, 12345678901 a long, and 77 the string "77"; noSuchKey matches no
            // property and is ignored.
            info.fromObject(MiniJSON.jsonDecode("{\"seatNum\":9,\"userWinChip\":12345678901,\"gameStart\":true,"
                + "\"PKEY\":77,\"betinfo\":[1,2],\"totalBet\":\"x\",\"noSuchKey\":1}"));
            Assert.Equal(9, info.seatNum);
            Assert.Equal(12345678901L, info.userWinChip);
            Assert.True(info.gameStart);
            Assert.Equal("77", info.PKEY);
            Assert.Equal(2, info.betinfo.Count);
            Assert.Equal(0, info.totalBet); // "x" is no int: skipped, the default stays

            FPWorkCardItem card = new FPWorkCardItem();
            // money is a string property, so the decoded double 0.99 is expected back as the text
            // "0.99".
            card.fromObject(MiniJSON.jsonDecode("{\"pid\":18,\"money\":0.99}"));
            Assert.Equal("18", card.pid);
            Assert.Equal("0.99", card.money);
        }

        [Fact]
        public void ObjectUtilsFillsTypedItemsFromJsonObjects()
        {
            // FPPayItem getters throw while unset, so the map must be built without reading them.
            ArrayList mails = (ArrayList)MiniJSON.jsonDecode("[{\"pid\":5,\"fromid\":\"0\",\"golds\":1000,\"title\":\"hi\"}]");
            // The map comes from a fresh FPEmail. replaceArrayItems puts typed items into the same
            // ArrayList it was given, which is why Assert.Same holds.
            ArrayList list = ObjectUtils.replaceArrayItems(mails, typeof(FPEmail), ObjectUtils.getMapList(new FPEmail()));
            FPEmail mail = (FPEmail)list[0];
            Assert.Same(mails, list);
            Assert.Equal("5", mail.pid);
            Assert.Equal("1000", mail.golds);
            Assert.Equal("hi", mail.title);

            FPPayItem item = new FPPayItem();
            item.hot = "set first";
            // hot was already set and is expected to keep "set first", while money is filled and
            // converted from 4.99 to "4.99".
            ObjectUtils.copyValues(DataUtil.Hash("hot", 1.0, "money", 4.99), item, ObjectUtils.getMapList(item), false);
            Assert.Equal("set first", item.hot);
            Assert.Equal("4.99", item.money);
        }

        [Fact]
        public void BindingPushesAtOnceThenOnEachChangeUntilUnbound()
        {
            HallHotPointInfo points = new HallHotPointInfo();
            points.propPointNum = 3;
            Badge oneWay = new Badge(), oneTime = new Badge();
            // Each Hash pairs a source property name with a target setter name. ONE_WAY keeps the
            // target subscribed, while ONE_TIME pushes once when bound.
            Binding.bind(points, oneWay, DataUtil.Hash("propPointNum", "setText", "allPointNum", "setCount"), BindingMode.ONE_WAY);
            Binding.bind(points, oneTime, DataUtil.Hash("propPointNum", "setText"), BindingMode.ONE_TIME);
            Assert.Equal("3", oneWay.shown); // converted to the setter's type
            Assert.Equal(0, oneWay.count);   // an unset key pushes the getter's default
            Assert.Equal("3", oneTime.shown);

            // Only the ONE_WAY target follows this change; the ONE_TIME target still shows the "3"
            // pushed when it was bound.
            points.propPointNum = 7;
            Assert.Equal("7", oneWay.shown);
            Assert.Equal("3", oneTime.shown);

            Binding.unbind(points, oneWay);
            points.propPointNum = 8;
            Assert.Equal("7", oneWay.shown);

            // A destroyed view that never unbound gets nothing more.
            FrameLoop.Reset();
            GameObject go = new GameObject("badge");
            BadgeView view = go.AddComponent<BadgeView>();
            Binding.bind(points, view, DataUtil.Hash("allPointNum", "setCount"));
            // Destroy only takes effect at the end of the frame, so the step below must run before
            // the property change for the test to mean anything.
            UnityEngine.Object.Destroy(go);
            FrameLoop.Step();
            points.allPointNum = 4;
            Assert.Equal(0, view.count);
            FrameLoop.Reset();
        }

        [Fact]
        public void JsonRoundTripKeepsStructureAndDecodesNumbersAsDouble()
        {
            string json = MiniJSON.jsonEncode(DataUtil.Hash("uid", 42, "gold", 12345678901L, "rate", 0.5f, "ok", true,
                "none", null, "name", "a\"b\\ü\n", "list", new ArrayList { 1, "x", new Hashtable() }));
            // Every number comes back as a double whatever type was encoded: 42 becomes 42.0 and
            // 0.5f becomes 0.5.
            Hashtable back = json.hashtableFromJson();
            Assert.Equal(42.0, back["uid"]);
            Assert.Equal(12345678901.0, back["gold"]);
            Assert.Equal(0.5, back["rate"]);
            Assert.Equal(true, back["ok"]);
            Assert.True(back.ContainsKey("none") && back["none"] == null);
            Assert.Equal("a\"b\\ü\n", back["name"]);
            ArrayList list = (ArrayList)back["list"];
            Assert.Equal(1.0, list[0]);
            Assert.IsType<Hashtable>(list[2]);
            // Key order in a Hashtable is not fixed, so re-encoding is compared by length rather
            // than by exact text.
            Assert.Equal(json.Length, back.toJson().Length);

            // Non-JSON input and an empty string decode to null instead of throwing; a null table
            // encodes as the text "null".
            Assert.Null(MiniJSON.jsonDecode("<html>error</html>"));
            Assert.Null(MiniJSON.jsonDecode(""));
            Assert.Equal("null", ((Hashtable)null).toJson());
        }

        [Fact]
        public void NumberFormats()
        {
            // Separators go into the integer part only ("-1000.25" becomes "-1,000.25"), and text
            // that is not a number passes through unchanged.
            Assert.Equal("1,234,567", NumberUtil.formatAddDou("1234567"));
            Assert.Equal("-1,000.25", NumberUtil.formatAddDou("-1000.25"));
            Assert.Equal("999", NumberUtil.formatAddDou("999"));
            Assert.Equal("abc", NumberUtil.formatAddDou("abc"));
            Assert.Equal("123,456,789", NumberUtil.formatLongNumber("123456789", 9));
            // The second argument caps the digits shown. "1234567890" has 10 digits, more than 9,
            // so its last three are dropped and K is added, giving "1,234,567K". "123456" with a
            // cap of 4 becomes "123K", and a cap of 0 shows the whole number.
            Assert.Equal("1,234,567K", NumberUtil.formatLongNumber("1234567890", 9));
            Assert.Equal("123K", NumberUtil.formatLongNumber("123456", 4));
            Assert.Equal("1,234,567,890", NumberUtil.formatLongNumber("1234567890", 0));

            // The upper bound is included: callers index lists with randomInt(0, count - 1).
            bool sawMax = false;
            // 300 draws over three values make it all but certain that 2 turns up if the bound is
            // really included.
            for (int i = 0; i < 300; i++)
            {
                int r = NumberUtil.randomInt(0, 2);
                Assert.InRange(r, 0, 2);
                sawMax |= r == 2;
            }
            Assert.True(sawMax);
        }

        [Fact]
        public void DatesAreLocalTimesOfUnixSeconds()
        {
            DateTime local = DateTimeOffset.FromUnixTimeSeconds(1500000000).LocalDateTime;
            // The expected text is built from the same Unix seconds in the machine's local zone,
            // so the test holds in any time zone.
            Assert.Equal(local.ToString("yyyy-MM-dd HH:mm"), FPDateUtils.getMyDate("yyyy-MM-dd HH:mm", "1500000000"));
            Assert.Equal(local.Day, FPDateUtils.getTime("1500000000").Day);
            Assert.Equal(1500000000L, FPDateUtils.getTimeStamp(local));
            // getCurTimestamp is read first, so -1 allows the clock second to roll over between
            // the two reads.
            Assert.InRange(FPDateUtils.getCurTimestamp() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 0);
        }

        [Fact]
        public void EulerAnglesRoundTripIntoZeroTo360()
        {
            // Angles read back into the range [0, 360): -45 gives 315, -250 gives 110, and 200 is
            // left as it is. Mathf.Repeat wraps -10 to 350 in the same way.
            Vector3 e = Quaternion.Euler(30f, -45f, 200f).eulerAngles;
            Assert.Equal(30f, e.x, 3);
            Assert.Equal(315f, e.y, 3);
            Assert.Equal(200f, e.z, 3);
            Assert.Equal(110f, Quaternion.Euler(0f, 0f, -250f).eulerAngles.z, 3);
            Assert.Equal(350f, Mathf.Repeat(-10f, 360f));
        }
    }
}
