/*
 * Provides a small XmlDocument-style API over Mono's SecurityParser: text is parsed into a
 * SecurityElement tree, and slash-separated tag paths are resolved against it, where each step
 * takes the first child with that tag. Results come back wrapped as XmlNode and XmlNodeList, which
 * resolve further paths relative to themselves. Writing is separate: an XmlElement tree is built,
 * AppendChild sets it as the root, and Save prints it as tab-indented tags. The loaded tree and
 * the saved tree never share data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using Mono.Xml;
using UnityEngine;

namespace Sim_System.Xml
{
    public class XmlDocument
    {
        private SecurityElement mDocSE = null;
        private XmlElement mDocElement = null;

        private SecurityParser mParser = new SecurityParser();

        public XmlDocument()
        { }

        /// <summary>
        /// Reads the whole file with the system default encoding and hands the text to LoadXml;
        /// each load replaces the previously parsed tree.
        /// </summary>
        public void Load(string filePath)
        {
            StreamReader sr = new StreamReader(filePath, System.Text.Encoding.Default);

            string strText = sr.ReadToEnd();

            sr.Close();

            LoadXml(strText);
        }

        public void LoadXml(string xmlText)
        {
            mParser.LoadXml(xmlText);

            mDocSE = mParser.ToXml();
        }

        /// <summary>
        /// Returns null when nothing is loaded, the path is empty, or any step finds no child. With
        /// root "cfg", both "cfg/item/name" and "item/name" walk to item and then to name.
        /// </summary>
        public XmlNode SelectSingleNode(string strPath)
        {
            if (mDocSE == null)
                return null;

            if (string.IsNullOrEmpty(strPath))
                return null;

            string[] ziduan = strPath.Split('/');
            // A leading segment equal to the root tag is dropped, because the walk below already
            // starts at the root.
            if (ziduan[0] == mDocSE.Tag)
            {
                if (ziduan.Length == 1)
                {
                    return new XmlNode(mDocSE);
                }
                else
                {
                    string[] tempZiduan = ziduan;
                    ziduan = new string[tempZiduan.Length - 1];
                    for (int j = 0; j < ziduan.Length; ++j)
                    {
                        ziduan[j] = tempZiduan[j + 1];
                    }
                }
            }
            SecurityElement tempSE = mDocSE;
            foreach (string ele in ziduan)
            {
                tempSE = GetElementInChild(tempSE, ele);
                if (tempSE == null)
                    return null;
            }

            return new XmlNode(tempSE);
        }

        /// <summary>
        /// Every segment except the last walks to the first matching child; the last segment
        /// collects all direct children with that tag. For example, "cfg/items/item" reaches items
        /// and returns every item child. A missing intermediate step gives null, while no final
        /// matches gives an empty list.
        /// </summary>
        public XmlNodeList SelectNodes(string strPath)
        {
            if (mDocSE == null)
                return null;

            if (String.IsNullOrEmpty(strPath))
                return null;
                
            string[] ziduan = strPath.Split('/');
            // A path that is only the root tag returns a one-item list holding the root itself.
            if (ziduan[0] == mDocSE.Tag)
            {
                if (ziduan.Length == 1)
                {
                    return new XmlNodeList(new XmlNode(mDocSE));
                }
                else
                {
                    string[] tempZiduan = ziduan;
                    ziduan = new string[tempZiduan.Length - 1];
                    for (int j = 0; j < ziduan.Length; ++j)
                    {
                        ziduan[j] = tempZiduan[j + 1];
                    }
                    
                }
            }

            SecurityElement tempSE = mDocSE;
            for (int i = 0; i < ziduan.Length - 1; ++i)
            {
                tempSE = GetElementInChild(tempSE, ziduan[i]);
                if (tempSE == null)
                    return null;
            }

            List<XmlNode> listTempNode = new List<XmlNode>();

            // A leaf element has null Children, so the result is an empty list.
            if (tempSE.Children != null)
            {
                foreach (var child in tempSE.Children)
                {
                    SecurityElement ele = child as SecurityElement;
                    if (ele.Tag == ziduan[ziduan.Length - 1])
                    {
                        listTempNode.Add(new XmlNode(ele));
                    }
                }
            }

            return new XmlNodeList(listTempNode);
        }

        /// <summary>
        /// Returns the first direct child with the given tag in document order, or null if there is
        /// none; it is static so XmlNode can reuse the same lookup.
        /// </summary>
        public static SecurityElement GetElementInChild(SecurityElement parent, string strEleName)
        {
            if (parent.Children == null)
                return null;

            foreach (var child in parent.Children)
            {
                SecurityElement ele = child as SecurityElement;
                if (ele.Tag == strEleName)
                {
                    return ele;
                }
            }
            return null;
        }

        public XmlElement CreateElement(string tag)
        {
            return new XmlElement(tag);
        }

        /// <summary>
        /// Sets rather than adds the root: only the last element passed here is written by Save.
        /// </summary>
        public void AppendChild(XmlElement ele)
        {
            mDocElement = ele;
        }

        /// <summary>
        /// Writes nothing when no root has been set; otherwise it opens a new writer on the path
        /// and writes the tree from zero indentation.
        /// </summary>
        public void Save(string filePath)
        {
            if (mDocElement == null)
                return;
            StreamWriter sw = new StreamWriter(filePath);

            int tab = 0;

            DoSave(sw, mDocElement, tab);

            sw.Close();
        }

        /// <summary>
        /// A childless element goes on one line with its text, while an element with children
        /// prints open and close tags around them one tab deeper and omits its own InnerText. Root
        /// "r" with child "a" holding "1" produces "&lt;r&gt;", "\t&lt;a&gt;1&lt;/a&gt;",
        /// "&lt;/r&gt;".
        /// </summary>
        private void DoSave(StreamWriter sw, XmlElement ele, int tab)
        {
            if (ele.children.Count == 0)
            {
                sw.WriteLine(string.Format("{0}<{1}>{2}</{3}>"
                , GetTab(tab), ele.Tag
                , ele.InnerText, ele.Tag));
            }
            else
            {
                sw.WriteLine(string.Format("{0}<{1}>"
                , GetTab(tab), ele.Tag));
                int newTab = tab + 1;
                foreach (XmlElement temp in ele.children)
                {
                    DoSave(sw, temp, newTab);
                }
                sw.WriteLine(string.Format("{0}</{1}>"
                , GetTab(tab), ele.Tag));
            }
        }

        /// <summary>
        /// Builds a string of tab characters, one per level; 0 gives an empty string.
        /// </summary>
        private string GetTab(int tab)
        {
            string strTab = string.Empty;
            for (int i = 0; i < tab; ++i)
            {
                strTab += "\t";
            }
            return strTab;
        }
    }


    /// <summary>
    /// A read-only view over one parsed element, used for relative queries.
    /// </summary>
    public class XmlNode
    {
        private SecurityElement mEle = null;

        public XmlNode(SecurityElement ele)
        {
            mEle = ele;
        }

        public string InnerText
        {
            get { return mEle.Text; }
        }

        /// <summary>
        /// Unlike the document-level version, every segment is treated as a child step, so the path
        /// must not begin with this node's own tag.
        /// </summary>
        public XmlNode SelectSingleNode(string strPath)
        {
            if (mEle == null)
                return null;

            if (string.IsNullOrEmpty(strPath))
                return null;

            string[] ziduan = strPath.Split('/');

            SecurityElement tempSE = mEle;
            foreach (string ele in ziduan)
            {
                tempSE = XmlDocument.GetElementInChild(tempSE, ele);
                if (tempSE == null)
                    return null;
            }

            return new XmlNode(tempSE);
        }

        /// <summary>
        /// Follows the same rule as the document's SelectNodes, but starts from this node with no
        /// root-tag stripping.
        /// </summary>
        public XmlNodeList SelectNodes(string strPath)
        {
            if (mEle == null)
                return null;

            if (String.IsNullOrEmpty(strPath))
                return null;

            string[] ziduan = strPath.Split('/');

            SecurityElement tempSE = mEle;
            for (int i = 0; i < ziduan.Length - 1; ++i)
            {
                tempSE = XmlDocument.GetElementInChild(tempSE, ziduan[i]);
                if (tempSE == null)
                    return null;
            }

            List<XmlNode> listTempNode = new List<XmlNode>();

            if (tempSE.Children != null)
            {
                foreach (var child in tempSE.Children)
                {
                    SecurityElement ele = child as SecurityElement;
                    if (ele.Tag == ziduan[ziduan.Length - 1])
                    {
                        listTempNode.Add(new XmlNode(ele));
                    }
                }
            }            

            return new XmlNodeList(listTempNode);
        }
    }


    public class XmlNodeList : IEnumerable
    {
        private List<XmlNode> listXmlNodes;

        /// <summary>
        /// Keeps the given list object itself instead of copying it.
        /// </summary>
        public XmlNodeList(List<XmlNode> listNodes)
        {
            listXmlNodes = listNodes;
        }

        public XmlNodeList(XmlNode node)
        {
            listXmlNodes = new List<XmlNode>();
            listXmlNodes.Add(node);
        }        

        public int Count
        {
            get { return listXmlNodes.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (XmlNode node in listXmlNodes)
            {
                yield return node;
            }
        }
    }

    /// <summary>
    /// A node of the write-side tree; its Tag is fixed by the constructor, and its children are
    /// saved in the order they were appended.
    /// </summary>
    public class XmlElement
    {
        private SecurityElement mEle = null;

        private List<XmlElement> listChildren = new List<XmlElement>();

        public XmlElement(string tag)
        {
            this.tag = tag;
        }

        private string innerText;
        private string tag;
        public void AppendChild(XmlElement ele)
        {
            listChildren.Add(ele);
        }

        public List<XmlElement> children
        {
            get { return listChildren; }
        }

        public string InnerText
        {
            get { return innerText; }
            set { innerText = value; }
        }

        public string Tag
        {
            get { return tag; }
        }
    }
}
