// Stand-in for Mono.Xml.SecurityParser (Mono's small XML reader that builds a
// System.Security.SecurityElement tree): the text is parsed by System.Xml and copied into
// SecurityElements (tags, attributes, text; comments and declarations dropped).
using System.Security;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;

        public void LoadXml(string xml)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            root = ToElement(doc.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return root;
        }

        private static SecurityElement ToElement(System.Xml.XmlElement node)
        {
            SecurityElement element = new SecurityElement(node.Name);
            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                element.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            }
            string text = null;
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                System.Xml.XmlElement childElement = child as System.Xml.XmlElement;
                if (childElement != null)
                {
                    element.AddChild(ToElement(childElement));
                }
                else if (child is System.Xml.XmlText || child is System.Xml.XmlCDataSection)
                {
                    text += child.Value;
                }
            }
            if (text != null)
            {
                element.Text = SecurityElement.Escape(text);
            }
            return element;
        }
    }
}
