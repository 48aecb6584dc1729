// Stand-in for FluorineFx's AMF3 ByteArray (the AS3-style variant the game uses): a byte buffer with endian, AMF3 objects and zlib.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace FluorineFx
{
	public enum ObjectEncoding { AMF0 = 0, AMF3 = 3 }

	/// <summary>An anonymous AMF3 object: its members by name.</summary>
	public class ASObject : Dictionary<string, object>
	{
		public int gid { get { return (int)this["gid"]; } set { this["gid"] = value; } }
	}
}

namespace FluorineFx.AMF3
{
	public enum Endian { BIG_ENDIAN, LITTLE_ENDIAN }

	/// <summary>Position, Length and BytesAvailable as in ActionScript; numbers follow endian (default big).</summary>
	public class ByteArray
	{
		MemoryStream ms = new MemoryStream();
		public Endian endian = Endian.BIG_ENDIAN;
		public ObjectEncoding ObjectEncoding = ObjectEncoding.AMF3;

		public uint Length { get { return (uint)ms.Length; } }
		public uint Position { get { return (uint)ms.Position; } set { ms.Position = value; } }
		public uint BytesAvailable { get { return Position < Length ? Length - Position : 0; } }
		public byte[] ToArray() { return ms.ToArray(); }
		bool little { get { return endian == Endian.LITTLE_ENDIAN; } }

		internal byte[] Take(int n)
		{
			if (BytesAvailable < n) throw new EndOfStreamException("ByteArray: " + n + " bytes wanted, " + BytesAvailable + " left");
			byte[] b = new byte[n];
			ms.Read(b, 0, n);
			return b;
		}
		internal void Put(byte[] b) { ms.Write(b, 0, b.Length); }

		/// <summary>Reads length bytes (0 = all available) into dst at offset; dst.Position stays where it was.</summary>
		public void ReadBytes(ByteArray dst, uint offset = 0, uint length = 0)
		{
			byte[] b = Take((int)(length == 0 ? BytesAvailable : length));
			uint keep = dst.Position;
			dst.Position = offset;
			dst.Put(b);
			dst.Position = keep;
		}
		public void WriteBytes(byte[] bytes, int offset, int length) { ms.Write(bytes, offset, length); }
		public void WriteShort(int v) { byte[] b = new byte[2]; if (little) BinaryPrimitives.WriteInt16LittleEndian(b, (short)v); else BinaryPrimitives.WriteInt16BigEndian(b, (short)v); Put(b); }
		public void WriteUnsignedInt(uint v) { byte[] b = new byte[4]; if (little) BinaryPrimitives.WriteUInt32LittleEndian(b, v); else BinaryPrimitives.WriteUInt32BigEndian(b, v); Put(b); }
		public ushort ReadUnsignedShort() { byte[] b = Take(2); return little ? BinaryPrimitives.ReadUInt16LittleEndian(b) : BinaryPrimitives.ReadUInt16BigEndian(b); }
		public uint ReadUnsignedInt() { byte[] b = Take(4); return little ? BinaryPrimitives.ReadUInt32LittleEndian(b) : BinaryPrimitives.ReadUInt32BigEndian(b); }

		/// <summary>zlib-compresses the whole array; Position ends at the end.</summary>
		public void Compress()
		{
			MemoryStream o = new MemoryStream();
			using (ZLibStream z = new ZLibStream(o, CompressionLevel.Optimal, true)) z.Write(ms.ToArray());
			ms = new MemoryStream();
			Put(o.ToArray());
		}
		/// <summary>Inflates the whole array (zlib); Position goes to 0.</summary>
		public void Uncompress()
		{
			MemoryStream o = new MemoryStream();
			using (ZLibStream z = new ZLibStream(new MemoryStream(ms.ToArray()), CompressionMode.Decompress)) z.CopyTo(o);
			ms = new MemoryStream();
			Put(o.ToArray());
			ms.Position = 0;
		}

		public void WriteObject(object value) { new Amf3(this).Write(value); }
		public object ReadObject() { return new Amf3(this).Read(); }
	}

	/// <summary>One AMF3 value with its reference tables: null, bool, int (29-bit, else double), double, string,
	/// dense/associative array (ArrayList / ASObject), anonymous or typed object (ASObject).</summary>
	class Amf3
	{
		ByteArray b;
		List<string> strings = new List<string>();
		Dictionary<string, int> stringIds = new Dictionary<string, int>();
		List<object> objects = new List<object>();
		List<object[]> traits = new List<object[]>(); // {dynamic, member names}
		public Amf3(ByteArray b) { this.b = b; }

		void Byte(int v) { b.Put(new byte[] { (byte)v }); }
		int Byte() { return b.Take(1)[0]; }
		void U29(int v)
		{
			v &= 0x1FFFFFFF;
			if (v >= 0x200000) { Byte(v >> 22 | 0x80); Byte(v >> 15 | 0x80); Byte(v >> 8 | 0x80); Byte(v); }
			else { for (int s = v >= 0x4000 ? 14 : v >= 0x80 ? 7 : 0; s > 0; s -= 7) Byte(v >> s | 0x80); Byte(v & 0x7F); }
		}
		int U29()
		{
			int v = 0;
			for (int i = 0; i < 3; i++) { int c = Byte(); if (c < 0x80) return v << 7 | c; v = v << 7 | c & 0x7F; }
			return v << 8 | Byte();
		}
		void Str(string s)
		{
			int id;
			if (s.Length == 0) { U29(1); return; }
			if (stringIds.TryGetValue(s, out id)) { U29(id << 1); return; }
			stringIds[s] = stringIds.Count;
			byte[] u = Encoding.UTF8.GetBytes(s);
			U29(u.Length << 1 | 1);
			b.Put(u);
		}
		string Str()
		{
			int h = U29();
			if ((h & 1) == 0) return strings[h >> 1];
			if (h == 1) return string.Empty;
			string s = Encoding.UTF8.GetString(b.Take(h >> 1));
			strings.Add(s);
			return s;
		}
		void Double(double d) { byte[] x = new byte[8]; BinaryPrimitives.WriteDoubleBigEndian(x, d); b.Put(x); }

		public void Write(object v)
		{
			if (v == null) Byte(1);
			else if (v is bool) Byte((bool)v ? 3 : 2);
			else if (v is string) { Byte(6); Str((string)v); }
			else if (v is int || v is short || v is sbyte || v is byte || v is ushort || v is uint || v is long)
			{
				long n = Convert.ToInt64(v);
				if (n >= -0x10000000 && n < 0x10000000) { Byte(4); U29((int)n); } else { Byte(5); Double(n); }
			}
			else if (v is ulong || v is float || v is double || v is decimal) { Byte(5); Double(Convert.ToDouble(v)); }
			else if (v is IDictionary)
			{
				Byte(10); U29(0x0B); Str(string.Empty); // inline, dynamic, no sealed members, anonymous
				foreach (DictionaryEntry e in (IDictionary)v) { Str(e.Key.ToString()); Write(e.Value); }
				Str(string.Empty);
			}
			else if (v is IList)
			{
				IList l = (IList)v;
				Byte(9); U29(l.Count << 1 | 1); Str(string.Empty);
				foreach (object o in l) Write(o);
			}
			else throw new NotSupportedException("AMF3: cannot write " + v.GetType());
		}

		public object Read()
		{
			int m = Byte();
			switch (m)
			{
				case 0: case 1: return null;
				case 2: return false;
				case 3: return true;
				case 4: { int n = U29(); return (n & 0x10000000) != 0 ? n - 0x20000000 : n; }
				case 5: return BinaryPrimitives.ReadDoubleBigEndian(b.Take(8));
				case 6: return Str();
				case 9:
				{
					int h = U29();
					if ((h & 1) == 0) return objects[h >> 1];
					ArrayList list = new ArrayList();
					ASObject assoc = null;
					int at = objects.Count;
					objects.Add(list);
					for (string k = Str(); k.Length > 0; k = Str())
					{
						if (assoc == null) objects[at] = assoc = new ASObject();
						assoc[k] = Read();
					}
					for (int i = 0; i < h >> 1; i++) { object o = Read(); if (assoc != null) assoc[i.ToString()] = o; else list.Add(o); }
					return assoc != null ? (object)assoc : list;
				}
				case 10:
				{
					int h = U29();
					if ((h & 1) == 0) return objects[h >> 1];
					object[] t;
					if ((h & 2) == 0) t = traits[h >> 2];
					else
					{
						if ((h & 4) != 0) throw new NotSupportedException("AMF3: externalizable object");
						// The class name is read and dropped, so a typed object comes back as a
						// plain ASObject, whereas FluorineFx maps a registered class alias to its
						// .NET type.
						Str(); // class name
						string[] names = new string[h >> 4];
						for (int i = 0; i < names.Length; i++) names[i] = Str();
						traits.Add(t = new object[] { (h & 8) != 0, names });
					}
					ASObject o = new ASObject();
					objects.Add(o);
					foreach (string n in (string[])t[1]) o[n] = Read();
					if ((bool)t[0]) for (string k = Str(); k.Length > 0; k = Str()) o[k] = Read();
					return o;
				}
				// Dates (8), XML (7 and 11) and byte arrays (12) throw here, while FluorineFx's
				// AMF3 reader decodes them.
				default: throw new NotSupportedException("AMF3: marker " + m);
			}
		}
	}
}
