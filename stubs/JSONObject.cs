// Stand-in for JSONObject (a JSON library): a JSON tree parsed and written by System.Text.Json, fields kept in order.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public string str;
	public bool b;

	private Type meType;
	/// <summary>
	/// Numbers stay private here, where the library exposes them through public fields such as n.
	/// </summary>
	private double mNumber;
	private List<JSONObject> mList = new List<JSONObject>();
	private List<string> mKeys = new List<string>();

	public JSONObject(Type pType)
	{
		meType = pType;
	}

	public JSONObject(string pJson)
	{
		try
		{
			using(JsonDocument lDocument = JsonDocument.Parse(pJson ?? string.Empty))
			{
				Read(lDocument.RootElement);
			}
		}
		catch(JsonException)
		{
			meType = Type.NULL;
			mList.Clear();
			mKeys.Clear();
		}
	}

	private JSONObject(JsonElement pElement)
	{
		Read(pElement);
	}

	private void Read(JsonElement pElement)
	{
		switch(pElement.ValueKind)
		{
			case JsonValueKind.Object:
				meType = Type.OBJECT;
				foreach(JsonProperty lProperty in pElement.EnumerateObject())
				{
					mKeys.Add(lProperty.Name);
					mList.Add(new JSONObject(lProperty.Value));
				}
				break;
			case JsonValueKind.Array:
				meType = Type.ARRAY;
				foreach(JsonElement lItem in pElement.EnumerateArray())
					mList.Add(new JSONObject(lItem));
				break;
			case JsonValueKind.String:
				meType = Type.STRING;
				str = pElement.GetString();
				break;
			case JsonValueKind.Number:
				meType = Type.NUMBER;
				mNumber = pElement.GetDouble();
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				meType = Type.BOOL;
				b = pElement.GetBoolean();
				break;
			default:
				meType = Type.NULL;
				break;
		}
	}

	public bool IsArray
	{
		get { return meType == Type.ARRAY; }
	}

	public int Count
	{
		get { return mList.Count; }
	}

	public JSONObject this[int pIndex]
	{
		get { return mList[pIndex]; }
	}

	public bool HasField(string pName)
	{
		return meType == Type.OBJECT && mKeys.Contains(pName);
	}

	public JSONObject GetField(string pName)
	{
		if(meType != Type.OBJECT)	return null;
		int liIndex = mKeys.IndexOf(pName);
		return liIndex < 0 ? null : mList[liIndex];
	}

	public void AddField(string pName, string pValue)
	{
		JSONObject lValue = new JSONObject(pValue == null ? Type.NULL : Type.STRING);
		lValue.str = pValue;
		AddField(pName, lValue);
	}

	public void AddField(string pName, bool pbValue)
	{
		JSONObject lValue = new JSONObject(Type.BOOL);
		lValue.b = pbValue;
		AddField(pName, lValue);
	}

	public void AddField(string pName, JSONObject pValue)
	{
		if(meType != Type.OBJECT)
		{
			meType = Type.OBJECT;
			mList.Clear();
			mKeys.Clear();
		}
		mKeys.Add(pName);
		mList.Add(pValue ?? new JSONObject(Type.NULL));
	}

	public void Add(string pValue)
	{
		JSONObject lValue = new JSONObject(pValue == null ? Type.NULL : Type.STRING);
		lValue.str = pValue;
		Add(lValue);
	}

	public void Add(JSONObject pValue)
	{
		if(meType != Type.ARRAY)
		{
			meType = Type.ARRAY;
			mList.Clear();
			mKeys.Clear();
		}
		mList.Add(pValue ?? new JSONObject(Type.NULL));
	}

	public override string ToString()
	{
		using(MemoryStream lStream = new MemoryStream())
		{
			using(Utf8JsonWriter lWriter = new Utf8JsonWriter(lStream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(lWriter);
			}
			return Encoding.UTF8.GetString(lStream.ToArray());
		}
	}

	private void Write(Utf8JsonWriter pWriter)
	{
		switch(meType)
		{
			case Type.OBJECT:
				pWriter.WriteStartObject();
				for(int i = 0; i < mList.Count; i++)
				{
					pWriter.WritePropertyName(mKeys[i]);
					mList[i].Write(pWriter);
				}
				pWriter.WriteEndObject();
				break;
			case Type.ARRAY:
				pWriter.WriteStartArray();
				for(int i = 0; i < mList.Count; i++)
					mList[i].Write(pWriter);
				pWriter.WriteEndArray();
				break;
			case Type.STRING:
				pWriter.WriteStringValue(str);
				break;
			case Type.NUMBER:
				pWriter.WriteNumberValue(mNumber);
				break;
			case Type.BOOL:
				pWriter.WriteBooleanValue(b);
				break;
			default:
				pWriter.WriteNullValue();
				break;
		}
	}
}
