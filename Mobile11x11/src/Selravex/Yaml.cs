// The maker's YAML document model (Selravex.Yaml): parameter files are navigated as mappings,
// sequences and scalars; the parsing itself is handed on to YamlDotNet.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using YamlDotNet.RepresentationModel;

namespace Selravex.Yaml
{
    /// <summary>
    /// A node of the document. key is the mapping key it stands under (null for a sequence item);
    /// nodesInside holds the children in file order, so a mapping can also be read by position.
    /// </summary>
    public class Node : IEnumerable<Node>
    {
        public string key;
        public object value;
        public List<Node> nodesInside = new List<Node>();

        public string GetKey()
        {
            return key;
        }

        public List<Node> GetNodesInside()
        {
            return nodesInside;
        }

        public Node GetNodesByIndex(int index)
        {
            return nodesInside[index];
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return nodesInside.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return value != null ? value.ToString() : key;
        }

        internal static Node From(YamlNode source, string key)
        {
            Node node;
            if (source is YamlMappingNode map)
            {
                node = new Mapping();
                foreach (var pair in map.Children)
                {
                    node.nodesInside.Add(From(pair.Value, pair.Key.ToString()));
                }
            }
            else if (source is YamlSequenceNode seq)
            {
                node = new Sequence();
                foreach (YamlNode item in seq.Children)
                {
                    node.nodesInside.Add(From(item, null));
                }
            }
            else
            {
                string text = ((YamlScalarNode)source).Value ?? string.Empty;
                node = new Scalar { text = text, value = text };
            }
            node.key = key;
            return node;
        }
    }

    public class Scalar : Node
    {
        public string text;
    }

    public class Sequence : Node
    {
    }

    public class Mapping : Node
    {
        /// <summary>
        /// The child under key, or null when the key is absent.
        /// </summary>
        public Node GetNode(string name)
        {
            return nodesInside.Find(n => n.key == name);
        }

        public Scalar GetText(string name)
        {
            return GetNode(name) as Scalar;
        }

        public Mapping GetMapping(string name)
        {
            return GetNode(name) as Mapping;
        }

        public Sequence GetSequence(string name)
        {
            return GetNode(name) as Sequence;
        }
    }

    public class YamlDocumentSelravex
    {
        private readonly List<Node> _roots = new List<Node>();

        public static YamlDocumentSelravex FromYamlContent(string content)
        {
            var stream = new YamlStream();
            stream.Load(new StringReader(content));
            var doc = new YamlDocumentSelravex();
            foreach (YamlDocument d in stream.Documents)
            {
                doc._roots.Add(Node.From(d.RootNode, null));
            }
            return doc;
        }

        /// <summary>
        /// The root mapping of the document at index; an empty text has none and throws.
        /// </summary>
        public Mapping GetRoot(int index = 0)
        {
            return (Mapping)_roots[index];
        }
    }
}
