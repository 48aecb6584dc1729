// Stand-in for BestHTTP's forms: the fields of a request, sent url-encoded, multipart or as a JSON object.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace BestHTTP.Forms
{
	public enum HTTPFormUsage { Automatic, UrlEncoded, Multipart, RawJSon }

	public class HTTPFieldData
	{
		public string Name, FileName, MimeType, Text;
		public Encoding Encoding;
		public byte[] Binary;
	}

	public class HTTPFormBase
	{
		public List<HTTPFieldData> Fields = new List<HTTPFieldData>();
		public virtual void AddField(string fieldName, string value, Encoding e) { Fields.Add(new HTTPFieldData { Name = fieldName, Text = value, Encoding = e }); }
		public virtual void AddBinaryData(string fieldName, byte[] content, string fileName, string mimeType) { Fields.Add(new HTTPFieldData { Name = fieldName, Binary = content, FileName = fileName, MimeType = mimeType }); }

		/// <summary>Automatic: multipart when a binary field is present, else url-encoded.</summary>
		public virtual HttpContent GetContent(HTTPFormUsage usage)
		{
			if (usage == HTTPFormUsage.Automatic) usage = Fields.Exists(f => f.Binary != null) ? HTTPFormUsage.Multipart : HTTPFormUsage.UrlEncoded;
			if (usage == HTTPFormUsage.UrlEncoded)
				return new FormUrlEncodedContent(Fields.ConvertAll(f => new KeyValuePair<string, string>(f.Name, f.Text)));
			if (usage == HTTPFormUsage.RawJSon)
			{
				Dictionary<string, string> d = new Dictionary<string, string>();
				foreach (HTTPFieldData f in Fields) d[f.Name] = f.Text;
				return new StringContent(System.Text.Json.JsonSerializer.Serialize(d), Encoding.UTF8, "application/json");
			}
			MultipartFormDataContent mp = new MultipartFormDataContent();
			foreach (HTTPFieldData f in Fields)
			{
				if (f.Binary == null) { mp.Add(new StringContent(f.Text, f.Encoding ?? Encoding.UTF8), f.Name); continue; }
				ByteArrayContent c = new ByteArrayContent(f.Binary);
				c.Headers.ContentType = new MediaTypeHeaderValue(f.MimeType ?? "application/octet-stream");
				mp.Add(c, f.Name, f.FileName ?? f.Name);
			}
			return mp;
		}
	}
}
