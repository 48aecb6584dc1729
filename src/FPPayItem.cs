/*
 * Describes one pay item whose values live in the key-value store of DependencyObject instead of
 * fields. Every property passes its own name as the key to GET when read and to SET when written,
 * so changing a key string stops it finding data stored under the old one. Getters cast the stored
 * object to string or int, except hot, which converts whatever is stored to text.
 */
using UnityEngine;
using hs.framework.data;
using hs.framework.error;

public class FPPayItem : DependencyObject
{
	public FPPayItem()
	{
	}
	
	public string payway
	{
		get{ return (string)GET("payway",0);}
		set{ SET("payway",value); }
	}
	
	public string plan
	{
		get{ return (string)GET("plan",0); }
		set{ SET("plan",value); }
	}
	
	public string omoney
	{
		get{ return (string)GET("omoney",0); }
		set{ SET("omoney",value); }
	}
	
	public string hot
	{
		get{ 
			// Read without a cast: obj.ToString() turns a stored number into text, and a null
			// result from GET is passed back as null.
			object obj = GET("hot",null); 
			return obj == null ? null : obj.ToString(); 
		}
		set{ SET("hot",value); }
	}
	
	public string money
	{
		get{ return (string)GET("money",0); }
		set{ SET("money",value); }
	}
	
	public string golds
	{
		get{ return (string)GET("golds",0); }
		set{ SET("golds",value); }
	}
	
	public string stones
	{
		get{ return (string)GET("stones",0); }
		set{ SET("stones",value); }
	}
	
	public string bank
	{
		get{ return (string)GET("bank",0); }
		set{ SET("bank",value); }
	}
	
	public string currency
	{
		get{ return (string)GET("currency",0); }
		set{ SET("currency",value); }
	}
	
	public string symbol
	{
		get{ return (string)GET("symbol",string.Empty); }
		set{ SET("symbol",value); }
	}
	
	public string name
	{
		get{ return (string)GET("name",0); }
		set{ SET("name",value); }
	}
	
	public string paykey
	{
		// Paykey, productId and alipayId are plain string entries; nothing here checks their
		// format.
		get{ return (string)GET("paykey",string.Empty); }
		set{ SET("paykey",value); }
	}
	
	public string productId
	{
		get{ return (string)GET("productId",string.Empty); }
		set{ SET("productId",value); }
	}
	
	public string alipayId
	{
		get{ return (string)GET("alipayId",string.Empty); }
		set{ SET("alipayId",value); }
	}
	
	public string icon
	{
		get{ return (string)GET("icon",0); }
		set{ SET("icon",value); }
	}
	
	public string purpose
	{
		get{ return (string)GET("purpose",0); }
		set{ SET("purpose",value); }
	}
	
	public string return_url
	{
		get{ return (string)GET("return_url",string.Empty); }
		set{ SET("return_url",value); }
	}
	
	public string cancel_url
	{
		get{ return (string)GET("cancel_url",string.Empty); }
		set{ SET("cancel_url",value); }
	}
	
	public string confirm_url
	{
		get{ return (string)GET("confirm_url",string.Empty); }
		set{ SET("confirm_url",value); }
	}
	
	/// <summary>
	/// ID and bankrupt are read with an int cast, so the stored object must be a boxed int for the
	/// unboxing to succeed.
	/// </summary>
	public int ID
	{
		get{ return (int)GET("ID",0); }
		set{ SET("ID",value); }
	}
	
	public int bankrupt
	{
		get{ return (int)GET("bankrupt",0); }
		set{ SET("bankrupt",value); }
	}
	
	public string channel
	{
		get{ return (string)GET("channel",string.Empty); }
		set{ SET("channel",value); }
	}
}
