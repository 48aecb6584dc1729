using System;
using FluorineFx.AMF3;
public interface IDataPack
{
    /*
     * “_type”、“_result”、“_body” 是数据包的三大要素
     * “body”是数据包种类的依据来源（数据结构，不用考虑顺序）
     */

    void parse(params System.Object[] _args);                  // 初始化对象
    /// <summary>
    /// Type and result come in as ushort, but type() and result() return short, which cannot hold
    /// values above 32767.
    /// </summary>
    void parse(ushort msgType = 0, ushort msgResult = 0, ByteArray msgBody = null);   //取得数据包对象

    /// <summary>
    /// 发送数据预处理
    /// </summary>
    /// <param name="_compress"></param>
    /// <returns></returns>
    byte[] generate(bool _compress = false);
    string tostring();                 // 打印数据包

    // 取部分值
    short type();
    short result();
    ByteArray body();
    string infostr();
}
