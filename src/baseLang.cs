// A language pack of LangPack (from its callers): the texts by key.
using System.Collections.Generic;

public class baseLang
{
    public Dictionary<string, string> pack;

    public baseLang(Dictionary<string, string> pack)
    {
        this.pack = pack;
    }
}
