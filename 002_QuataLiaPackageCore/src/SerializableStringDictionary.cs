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
            XmlSerializer ser = new XmlSerializer(typeof(ArrayList), new Type[] { typeof(Node) });
            // Steps past the wrapper element so the deserializer starts on the ArrayList element
            // inside it.
            reader.Read();
            ArrayList list = ser.Deserialize(reader) as ArrayList;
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
            XmlSerializer ser = new XmlSerializer(typeof(ArrayList), new Type[] { typeof(Node) });
            ArrayList list = new ArrayList();
            // StringDictionary stores keys lowercased, so saved keys come back in lowercase.
            foreach (string key in this.Keys)
            {
                list.Add(new Node(key, this[key]));
            }
            ser.Serialize(writer, list);
        }
        #endregion

    }
}
