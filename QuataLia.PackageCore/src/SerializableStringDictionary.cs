using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace  QuataLia.PackageCore
{
    /// <summary>
    /// String dictionary that writes itself as XML through IXmlSerializable, stored as a serialized
    /// ArrayList of key/value Node entries.
    /// </summary>
    public class SerializableStringDictionary : StringDictionary, IXmlSerializable
    {
        #region IXmlSerializable Members

        // A serializer built with extra types is not cached by the framework, so one is kept.
        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(ArrayList), new Type[] { typeof(Node) });

        public XmlSchema GetSchema()
        {
            return null;
        }
        [Serializable]
        public class Node
        {
            public string key;
            public string val;
            public Node() { }
            public Node(string k, string v)
            {
                key = k;
                val = v;
            }
        }
        public void ReadXml(XmlReader reader)
        {
            // Steps past the wrapper element so the deserializer starts on the ArrayList element
            // inside it, and past the wrapper's end element after it.
            reader.Read();
            ArrayList list = s_Serializer.Deserialize(reader) as ArrayList;
            reader.ReadEndElement();
            if (list == null) return;
            foreach (Node node in list)
            {
                // Add throws on a key already present, so duplicate keys in the XML or a non-empty
                // dictionary make loading fail.
                this.Add(node.key, node.val);
            }

        }

        public void WriteXml(XmlWriter writer)
        {
            ArrayList list = new ArrayList();
            // StringDictionary stores keys lowercased, so saved keys come back in lowercase.
            foreach (string key in this.Keys)
            {
                list.Add(new Node(key, this[key]));
            }
            s_Serializer.Serialize(writer, list);
        }
        #endregion

    }
}
