/*
 * Turns objects into Base64 strings with BinaryFormatter and back, so binary-serialized data can
 * be kept as text, for example in PlayerPrefs. When BoolArrayBinder is set as a formatter's
 * Binder, deserialization fails for any type other than bool and bool[].
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class BinaryFormatterExtensions
{
    public static string SerializeToString<T>(this BinaryFormatter formatter, T value)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            formatter.Serialize(stream, value);
            stream.Flush();
            // ToArray copies the whole written buffer, whatever the stream position is.
            return Convert.ToBase64String(stream.ToArray());
        }
    }

    public static T DeserializeFromString<T>(this BinaryFormatter formatter, string data)
    {
        return (T)formatter.DeserializeFromString(data);
    }

    public static object DeserializeFromString(this BinaryFormatter formatter, string data)
    {
        // Throws FormatException if the text is not valid Base64.
        byte[] bytes = Convert.FromBase64String(data);

        using (MemoryStream stream = new MemoryStream(bytes))
            return formatter.Deserialize(stream);
    }
}

// Only lets saved lock flags (bool arrays) be read back.
public sealed class BoolArrayBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == "System.Boolean[]")
            return typeof(bool[]);
        if (typeName == "System.Boolean")
            return typeof(bool);
        throw new SerializationException("Unexpected type in saved data: " + typeName);
    }
}
