using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

//Setting
//  └ Node
//      ├ Node
//      └ Node
//            └ Node(value)     --> node의 끝은 value의값을 container로 들고있다.

public class Setting
{
    /// <summary>
    /// Lazily created singleton; the first access to instance runs the constructor, which loads and
    /// parses the settings file.
    /// </summary>
    protected static Setting _instance = null;
    public static Setting instance
    {
        get
        {
            if (_instance == null)
                _instance = new Setting();
            return _instance;
        }
    }

    /// <summary>
    /// Drops the singleton, so the next access to instance reloads the file and starts with empty
    /// caches.
    /// </summary>
    public static void Clear()
    {
        _instance = null;
    }

    protected Node _root = new Node();
    private Setting()
    {
        // Reads the Platform/buildinfo resource, decodes its bytes with Zml.LoadZml into XML text,
        // and parses it into the _root tree, whose children are the document's top-level elements.
        TextAsset t = Resources.Load("Platform/buildinfo", typeof(TextAsset)) as TextAsset;
        string xmldata = Zml.LoadZml(t.bytes);
            using (StringReader sr = new StringReader(xmldata))
            using (XmlReader xr = XmlReader.Create(sr))
                _root.ParseXml(xr);        
    }

    /// <summary>
    /// Per-key result caches, one per return type, keyed by the full slash-separated path string.
    /// </summary>
    protected Dictionary<string, string> _stringCacheValues = new Dictionary<string,string>();
    protected Dictionary<string, int> _intCacheValues = new Dictionary<string,int>();
    protected Dictionary<string, bool> _boolCacheValues = new Dictionary<string,bool>();
    protected Dictionary<string, double> _doubleCacheValues = new Dictionary<string, double>();

    /// <summary>
    /// Splits the key on '/' and pushes the segments from last to second, so the first segment is
    /// skipped and the second is popped first; "a/b/c" looks up b under _root, then c. A missing
    /// path yields string.Empty, which is cached like any other value.
    /// </summary>
    public string GetStringValue(string key)
    {
        string value;
        if (_stringCacheValues.TryGetValue(key, out value))
            return value;
        string[] tokens = key.Split('/');
        Stack address = new Stack();
        for (int i = tokens.Length - 1; i > 0; --i)
            address.Push(tokens[i]);
        value = _root.GetValue(address);
        _stringCacheValues.Add(key, value);
        return value;
    }

    public double GetDoubleValue(string key)
    {
        double value;
        if (_doubleCacheValues.TryGetValue(key, out value))
            return value;

        // If parsing fails, TryParse leaves value at 0, so an unparsable or missing setting reads
        // as 0.
        double.TryParse(GetStringValue(key), out value);

        return value;
    }
    
    public int GetIntValue(string key)
    {
        int value;
        if (_intCacheValues.TryGetValue(key, out value))
            return value;

        // Unparsable or missing values come back as 0.
        int.TryParse(GetStringValue(key), out value);

        return value;
    }

    public bool GetBoolValue(string key)
    {
        bool value;
        if (_boolCacheValues.TryGetValue(key, out value))
            return value;

        // bool.TryParse accepts only "true"/"false" in any case; anything else gives false.
        bool.TryParse(GetStringValue(key), out value);

        return value;
    }

    /// <summary>
    /// Builds the address the same way as GetStringValue, skipping the first segment, and returns
    /// the child element names at that path; an unknown segment throws KeyNotFoundException from
    /// the indexer.
    /// </summary>
    public string[] GetNodeNames(string key)
    {
        string[] tokens = key.Split('/');
        Stack address = new Stack();
        for (int i = tokens.Length - 1; i > 0; --i)
            address.Push(tokens[i]);
        return _root.GetNodeName(address);
    }

    
    #region ===== Inner Class =====
    public class Node
    {
        protected Dictionary<string, Node> _nodes = new Dictionary<string, Node>();
        protected string _value;
        /// <summary>
        /// Consumes the reader recursively: each element becomes a child node, and the call returns
        /// at the matching end tag, handing control back to the parent's loop.
        /// </summary>
        public void ParseXml(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        Node node = new Node();
                        Node exist;
                        // On a duplicate sibling name the first node is kept; the new one is still
                        // parsed so the reader stays in step, but it is discarded.
                        if (_nodes.TryGetValue(reader.Name, out exist))
                        {
                            Debug.LogError("키중복 name=" + reader.Name);
                        }
                        else
                        {
                            _nodes.Add(reader.Name, node);
                        }
                        // Empty elements have no EndElement, so recursing into one would consume
                        // the parent's closing tag.
                        if (reader.IsEmptyElement == false)
                            node.ParseXml(reader);
                        break;
                    case XmlNodeType.Text:
                        // Text and CDATA overwrite _value, so with several text parts only the
                        // last one remains.
                        _value = reader.Value;
                        break;
                    case XmlNodeType.CDATA:
                        _value = reader.Value;
                        break;
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }

        public string GetValue(Stack address)
        {
            if (address.Count == 0)
                return _value;

            string token = (string)address.Pop();
            Node node;
            if (_nodes.TryGetValue(token, out node) == false)
            {
                // An unknown segment logs an error and returns string.Empty rather than throwing.
                Debug.LogError("Key를 찾을수 없습니다. key=" + token);
                return string.Empty;
            }

            return _nodes[token].GetValue(address);
        }

        public string[] GetNodeName( Stack address)
        {
            if ( address.Count == 0 )
            {
                List<string> nodeName = new List<string>();
                foreach (KeyValuePair<string, Node> p in _nodes) 
                nodeName.Add( p.Key);
                return nodeName.ToArray();
            }
            string token = (string)address.Pop();
            return _nodes[token].GetNodeName(address);
        }

        /// <summary>
        /// Prints this node and then each child one tab deeper, one "name = value" line per node.
        /// </summary>
        public string ToDebugString(string nodeName, int tab = 0)
        {
            string s = string.Empty;
            for (int i = 0; i < tab; ++i)
                s += "\t";
            s += nodeName;
            s += " = ";
            s += _value;
            s += "\n";
            foreach (KeyValuePair<string, Node> p in _nodes)
                s += p.Value.ToDebugString(p.Key, tab+1);
            return s;
        }
    } 
    #endregion    
}
