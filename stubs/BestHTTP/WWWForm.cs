// Stand-in for Unity's WWWForm (BestHTTP's SetFields takes one from Lua): text fields sent url-encoded.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value)); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}
}
