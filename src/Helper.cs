using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class Helper
{

    // method for Serialize
    public static string Serialize<T>(this T toSerialize)
    {
        // intialise XmlSerializer

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

        // using to create a text writer

        using (StringWriter textWriter = new StringWriter())
        {
            // here we are serializing

            xmlSerializer.Serialize(textWriter, toSerialize);

            // Output starts with an XML declaration reporting UTF-16, the encoding of
            // StringWriter.
            return textWriter.ToString();

        }
    }

    // method for Desrialize

    public static T Desrialize<T>(this string toDeserialize)

    {

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

        XmlReaderSettings settings = new XmlReaderSettings();
        // Prohibiting DTDs and clearing the resolver stops the reader from fetching external
        // entities while parsing.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;

        // using to create a text reader

        using (StringReader textReader = new StringReader(toDeserialize))
        using (XmlReader xmlReader = XmlReader.Create(textReader, settings))

        {

            // Throws InvalidOperationException when the text does not match type T.
            return (T)xmlSerializer.Deserialize(xmlReader);

        }

    }
}
