using System.Collections;
using System.Net.Http;
using GameServer;
using Xunit;

public class ServerTests
{
    // The QQ login query is signed by StringTools over its decoded values (a raw space, a '+'); the
    // server takes it, and refuses it once a value is changed after signing.
    [Fact]
    public void QQLoginChecksTheSignature()
    {
        Server s = Server.Start();
        try
        {
            string q = StringTools.EncryptLoginVars(new Hashtable { { "openid", "o1" }, { "name", "My+Phone" }, { "device", "Linux PC" }, { "gss", 10 } });
            HttpClient http = new HttpClient();
            string ok = http.GetStringAsync(s.Url + "/qq/mobile.php?" + q).Result;
            string bad = http.GetStringAsync(s.Url + "/qq/mobile.php?" + q.Replace("openid=o1", "openid=o2")).Result;
            Assert.Contains("\"sessionKey\"", ok);
            Assert.Equal("My Phone", s.Accounts[0].nickname);
            Assert.Contains("\"state\":\"1\"", bad);
            Assert.Single(s.Accounts);
        }
        finally { s.Stop(); }
    }
}
