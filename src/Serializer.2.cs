using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class Serializer<TSource>
{
	private static XmlSerializer _Serializer;
	
	/// <summary>
	/// Returns null if XML serialization throws.
	/// </summary>
	public static byte[] Serialize(TSource input)
	{
		try 
		{
			using (MemoryStream stream = new MemoryStream())
			{
				// A new XmlSerializer is built on every call; the static field holds only the last
				// one.
				_Serializer = new XmlSerializer(typeof(TSource));
				_Serializer.Serialize(stream, input);
				return stream.ToArray();
			}
		}
		catch { return null; }
	}
	
	/// <summary>
	/// Returns the type's default on bad or null input instead of throwing.
	/// </summary>
	public static TSource Deserialize(byte[] input)
	{
		try 
		{
			using (MemoryStream stream = new MemoryStream(input))
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				// With no resolver, the reader does not fetch external entities or DTDs named in
				// the save XML.
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(stream, settings))
				{
					_Serializer = new XmlSerializer(typeof(TSource));
					return (TSource)_Serializer.Deserialize(reader);
				}
			}
		}
		catch {	return default(TSource); }
	}
}
