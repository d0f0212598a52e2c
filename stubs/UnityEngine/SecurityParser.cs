// Stand-in for Mono's Mono.Xml.SecurityParser (carried by Unity's Mono), written from the project's callers:
// builds the System.Security.SecurityElement tree itself, since SecurityElement.FromString gives null on .NET 10.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        SecurityElement root;

        public void LoadXml(string xml)
        {
            root = null;
            var stack = new Stack<SecurityElement>();
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, IgnoreComments = true, IgnoreProcessingInstructions = true };
            using (XmlReader r = XmlReader.Create(new StringReader(xml), settings))
                while (r.Read())
                {
                    switch (r.NodeType)
                    {
                        case XmlNodeType.Element:
                            var e = new SecurityElement(r.Name);
                            bool empty = r.IsEmptyElement;
                            if (r.MoveToFirstAttribute())
                            {
                                do e.AddAttribute(r.Name, r.Value); while (r.MoveToNextAttribute());
                                r.MoveToElement();
                            }
                            if (stack.Count > 0) stack.Peek().AddChild(e); else root = e;
                            if (!empty) stack.Push(e);
                            break;
                        case XmlNodeType.EndElement:
                            stack.Pop();
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            if (stack.Count > 0) stack.Peek().Text = SecurityElement.Escape((stack.Peek().Text ?? "") + r.Value);
                            break;
                    }
                }
            if (root == null) throw new XmlException("No root element.");
        }

        public SecurityElement ToXml() { return root; }
    }
}
