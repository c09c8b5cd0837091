using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SELBERO.DTM.General;

namespace SELBERO.PROTOCOL.IOLINK.IODD
{
    public static class XmlNodeExtensions
    {
        public static List<T> DeserializeList<T>(this XmlNodeList nodes)
        {
            List<T> rslt = new List<T>();

            if (nodes.Count > 0)
            {
                XmlSerializer ser = XmlSerializerFactory.Create(typeof(T),
                    nodes[0].LocalName, nodes[0].NamespaceURI);
                foreach (XmlNode node in nodes)
                {
                    using (XmlNodeReader reader = new XmlNodeReader(node))
                    {
                        rslt.Add((T)ser.Deserialize(reader));
                    }
                }
            }

            return rslt;
        }

        public static T Deserialize<T>(this XmlNode node)
        {
            if (node == null)
                return default(T);
            else
            {
                XmlSerializer ser = XmlSerializerFactory.Create(typeof(T),
                    node.LocalName, node.NamespaceURI);
                using (XmlNodeReader reader = new XmlNodeReader(node))
                {
                    return (T)ser.Deserialize(reader);
                }
            }
        }
    }

    /// <summary> 
    /// Provides and caches instances of XmlSerializer class.
    /// </summary> 
    /// <remarks> 
    /// Instantiating XmlSerializer via constructors other 
    /// than XmlSerializer(Type) always uses dynamically 
    /// generated serialization assembly, which leads to memory leaks.
    /// You can use this class to get around this issue and avoid memory leaks.
    /// </remarks>
    public static class XmlSerializerFactory
    {
        private static readonly Dictionary<System.Tuple<Type, string, string>, XmlSerializer> cache;
        private static readonly object padlock;

        static XmlSerializerFactory()
        {
            padlock = new object();
            cache = new Dictionary<System.Tuple<Type, string, string>, XmlSerializer>();
        }

        /// <summary> 
        /// Creates and caches a new instance of XmlSerializer class or returns
        /// a cached one if the given parameters match those of any previously 
        /// constructed and cached XmlSerializer instance.
        /// </summary> 
        public static XmlSerializer Create(Type serializedType, string rootName, string rootNamespace)
        {
            if (serializedType == null)
                throw new ArgumentNullException();

            if ((rootName == null) && (rootNamespace == null))
                return new XmlSerializer(serializedType);

            lock (padlock)
            {
                XmlSerializer instance;
                var key = new System.Tuple<Type, string, string>(serializedType, rootName, rootNamespace);
                if (!cache.TryGetValue(key, out instance))
                {
                    instance = new XmlSerializer(serializedType,
                        new XmlRootAttribute()
                        {
                            ElementName = rootName,
                            Namespace = rootNamespace
                        });
                    cache[key] = instance;
                }
                return instance;
            }
        }
    }
}
