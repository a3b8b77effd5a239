/*
 * Pulls element blocks out of a large XML file by scanning characters one at a time through a
 * StreamReader instead of loading a DOM, and edits a single block with XmlDocument. SetDoc opens
 * the file and requires an XML declaration as its first tag. FirstXMLValue rewinds and returns the
 * first element with a given name as raw text, and NextXMLValue continues from the reader's
 * position, so blocks come out in file order. FirstAttributesValue and GetNumberofXMLTag also
 * rewind and move that shared position, so call them outside a First/Next sequence.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Text.RegularExpressions;

namespace DORTAREN.SERVEROBRLib
{
    public class FastXmlFile
    {
        /// <summary>
        /// The reader's position carries state between NextXMLValue calls. It is null until SetDoc
        /// and again after CloseDoc.
        /// </summary>
        private StreamReader m_srFileDoc;
        private string m_strXmlHeader;
        /// <summary>
        /// The tag name stored by FirstXMLValue, which NextXMLValue reuses.
        /// </summary>
        private string m_strXmlTag;
        public FastXmlFile()
        {
            this.m_srFileDoc = null;
            this.m_strXmlHeader = "";
            this.m_strXmlTag = "";
        }
        /// <summary>
        /// Examines only the first complete tag and skips any text before the first '&lt;'. If that
        /// tag is not an &lt;?xml ...?&gt; declaration, the header stays empty and an
        /// ApplicationException is thrown.
        /// </summary>
        private void SearchXmlHeader()
        {
            string strBlock = "";
            char cChar;
            bool bStart = false;
            bool bEnd = false;
            // StreamReader reads ahead, so seeking the base stream alone would leave stale
            // buffered characters to be read first.
            this.m_srFileDoc.DiscardBufferedData();
            this.m_srFileDoc.BaseStream.Seek(0, SeekOrigin.Begin);
            while (this.m_srFileDoc.Peek() >= 0)
            {
                cChar = Convert.ToChar(this.m_srFileDoc.Read());
                if (cChar == '<')
                {
                    bStart = true;
                    strBlock = strBlock + cChar;
                }
                else if (cChar == '>')
                {
                    bEnd = true;
                    strBlock = strBlock + cChar;
                }
                else if (bStart == true)
                {
                    strBlock = strBlock + cChar;
                }
                if ((bStart & bEnd) == true)
                {
                    if (!Regex.IsMatch(strBlock, @"<\?xml.*\?>", RegexOptions.IgnoreCase))
                    {
                        break;
                    }
                    else
                    {
                        this.m_strXmlHeader = strBlock;
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(this.m_strXmlHeader))
            {
                throw (new System.ApplicationException("NO XML HEADER WAS FOUND."));
            }
        }


        /// <summary>
        /// Works in two phases from the current position. First it reads tags until one opens
        /// p_strXmlTag, then it copies every character, opening tag included, up to the literal
        /// closing tag, leaving the reader just after it. Returns "" when no further opening tag
        /// exists, and an unclosed block if the file ends first. With nested elements of the same
        /// name, the first closing tag ends the block.
        /// </summary>
        private string m_XmlValue(string p_strXmlTag)
        {
            // Reserves 5 MB of capacity on each call, so large blocks append without repeated
            // growth.
            StringBuilder strBlock = new StringBuilder(5 * 1024 * 1024);
            string strTag = "";
            string strTagTemp = "";
            char cChar;
            bool bStart = false;
            bool bEnd = false;
            bool bXmlTag = false;
            bool bTagStart = false;
            bool bTagEnd = false;
            bool bTagFound = false;
            while (this.m_srFileDoc.Peek() >= 0)
            {
                cChar = Convert.ToChar(this.m_srFileDoc.Read());
                if (bXmlTag == false)
                {
                    if (cChar == '<')
                    {
                        bStart = true;
                        strTag += cChar;
                    }
                    else if (cChar == '>')
                    {
                        bEnd = true;
                        strTag += cChar;
                    }
                    else if (bStart == true)
                    {
                        strTag += cChar;
                    }

                    if ((bStart & bEnd) == true)
                    {
                        // Accepts the bare tag, e.g. <Ntry>, or the name followed by a space and
                        // attributes, e.g. <Ntry Id="1">. The required space stops names such as
                        // <NtryRef> from matching.
                        if (string.Compare(strTag, "<" + p_strXmlTag + ">") == 0)
                        {
                            strBlock.Clear();
                            strBlock.Append(strTag);
                            bXmlTag = true;
                        }
                        else if (Regex.IsMatch(strTag, "<" + p_strXmlTag + " .*>",
                                                RegexOptions.None))
                        {
                            strBlock.Clear();
                            strBlock.Append(strTag);
                            bXmlTag = true;
                        }
                        else if (Regex.IsMatch(strTag, "<" + p_strXmlTag + " .*>",
                                                RegexOptions.Singleline))
                        {
                            strBlock.Clear();
                            strBlock.Append(strTag);
                            bXmlTag = true;
                        }
                        // Reset after every complete tag so the next '<' starts a fresh name.
                        bStart = false;
                        bEnd = false;
                        strTag = "";
                    }
                }
                else
                {
                    strBlock.Append(cChar);
                    if (bTagFound == false)
                    {
                        if (cChar == '<')
                        {
                            bTagStart = true;
                            strTagTemp += cChar;
                        }
                        else if (cChar == '>')
                        {
                            bTagEnd = true;
                            strTagTemp += cChar;
                        }
                        else if (bTagStart == true)
                        {
                            strTagTemp += cChar;
                        }

                        if ((bTagStart & bTagEnd) == true)
                        {
                            // A case-sensitive literal comparison, so a closing tag with a space
                            // before '>' is not recognised.
                            if (string.Compare(strTagTemp, "</" + p_strXmlTag + ">") == 0)
                            {
                                bTagFound = true;
                                break;
                            }
                            else
                            {
                                bTagStart = false;
                                bTagEnd = false;
                                strTagTemp = "";
                            }
                        }
                    }
                }
            }
            return strBlock.ToString();
        }

        /// <summary>
        /// Rewinds to the start and stores the name so NextXMLValue can return the following
        /// elements.
        /// </summary>
        public object FirstXMLValue(string p_strXmlTag)
        {
            this.m_srFileDoc.DiscardBufferedData();
            this.m_srFileDoc.BaseStream.Seek(0, SeekOrigin.Begin);
            this.m_strXmlTag = p_strXmlTag;
            return this.m_XmlValue(this.m_strXmlTag);
        }

        public void CloseDoc()
        {
            if (this.m_srFileDoc != null)
            {
                this.m_srFileDoc.Close();
                this.m_srFileDoc = null;
            }
        }

        /// <summary>
        /// Opens the file with encoding detection from a byte order mark and reads the header at
        /// once.
        /// </summary>
        public void SetDoc(string p_strXmlFile)
        {
            this.m_srFileDoc = new StreamReader(p_strXmlFile, true);
            this.SearchXmlHeader();
        }

        public string XMLHeader()
        {
            return this.m_strXmlHeader;
        }

        /// <summary>
        /// Requires a prior FirstXMLValue to set the tag name. Returns "" once no element remains.
        /// </summary>
        public object NextXMLValue()
        {
            return this.m_XmlValue(this.m_strXmlTag);
        }

        /// <summary>
        /// Returns the raw text after the first space inside the first tag named exactly p_strTag,
        /// e.g. &lt;Document a="1" b="2"&gt; gives a="1" b="2". Returns "" when no tag matches.
        /// </summary>
        public string FirstAttributesValue(string p_strTag)
        {
            this.m_srFileDoc.DiscardBufferedData();
            this.m_srFileDoc.BaseStream.Seek(0, SeekOrigin.Begin);
            string strValAttribute = "";
            string strTag = "";
            char cChar;
            bool bStart = false;
            bool bEnd = false;
            bool bSpace = false;
            while (this.m_srFileDoc.Peek() >= 0)
            {
                cChar = Convert.ToChar(this.m_srFileDoc.Read());
                if (cChar == '<')
                {
                    bStart = true;
                }
                else if (cChar == '>')
                {
                    bEnd = true;
                }
                else
                {
                    if (bSpace == true)
                    {
                        strValAttribute += cChar;
                    }
                    else if ((bStart == true) && (cChar != ' '))
                    {
                        strTag += cChar;
                    }

                    // The first space inside a tag ends the name, and every later character up to
                    // '>' counts as attribute text.
                    if (((bStart == true)) && (cChar == ' '))
                    {
                        bSpace = true;
                    }
                }
                if ((bStart & bEnd) == true)
                {
                    if (string.Compare(strTag, p_strTag) == 0)
                    {
                        break;
                    }
                    else
                    {
                        bStart = false;
                        bEnd = false;
                        bSpace = false;
                        strValAttribute = "";
                        strTag = "";
                    }
                }
            }
            return strValAttribute;
        }

        /// <summary>
        /// Counts opening tags from the start of the file; closing tags never match, because '/'
        /// follows '&lt;'. No space is required after the name here, so any tag whose name begins
        /// with p_strXmlTag counts, e.g. counting Ntry also counts NtryDtls. Leaves the reader at
        /// the end of the file.
        /// </summary>
        public int GetNumberofXMLTag(string p_strXmlTag)
        {
            int iNbXMLTag = 0;
            string strTag = "";
            char cChar;
            bool bStart = false;
            bool bEnd = false;
            this.m_srFileDoc.DiscardBufferedData();
            this.m_srFileDoc.BaseStream.Seek(0, SeekOrigin.Begin);
            while (this.m_srFileDoc.Peek() >= 0)
            {
                cChar = Convert.ToChar(this.m_srFileDoc.Read());
                if (cChar == '<')
                {
                    bStart = true;
                    strTag = strTag + cChar;
                }
                else if (cChar == '>')
                {
                    bEnd = true;
                    strTag = strTag + cChar;
                }
                else if (bStart == true)
                {
                    strTag = strTag + cChar;
                }
                if ((bStart & bEnd) == true)
                {
                    if (string.Compare(strTag, "<" + p_strXmlTag + ">") == 0)
                    {
                        iNbXMLTag++;
                    }
                    else if (Regex.IsMatch(strTag, "<" + p_strXmlTag + ".*>",
                                            RegexOptions.None))
                    {
                        iNbXMLTag++;
                    }
                    else if (Regex.IsMatch(strTag, "<" + p_strXmlTag + ".*>",
                                            RegexOptions.Singleline))
                    {
                        iNbXMLTag++;
                    }
                    bStart = false;
                    bEnd = false;
                    strTag = "";
                }
            }
            return iNbXMLTag;
        }

        /// <summary>
        /// Sets the text of the node that p_strXpath selects. When nothing matches, it creates that
        /// node as a new last child of its parent. Returns the whole block as OuterXml.
        /// </summary>
        public string ModifyBlock(string p_strXmlBlock, string p_strXpath,
                                    string p_strValue)
        {
            XmlDocument xmldoc = new XmlDocument();
            UTF8Encoding ecoding = new UTF8Encoding();
            string strXmlBlock = p_strXmlBlock;
            using (MemoryStream xmlChangedStream = new
                            MemoryStream(ecoding.GetBytes(p_strXmlBlock.ToString()), true))
            {
                xmldoc.LoadXml(p_strXmlBlock);
                XPathNavigator xpathnav = xmldoc.CreateNavigator().SelectSingleNode(p_strXpath);
                if (xpathnav == null)
                {
                    // The path must be absolute and its parent must exist. For example, "/A/B/C"
                    // splits into "", "A", "B", "C", giving parent "/A/B" and a new element C. A
                    // missing parent leaves parentNode null and AppendChild throws.
                    string[] strXpath = p_strXpath.Split('/');
                    string strXpathParentNode = "";
                    string strXpathNode = "";
                    for (int i = 1; i <= strXpath.Length - 1; i++)
                    {
                        if (i == (strXpath.Length - 1))
                        {
                            strXpathNode = strXpath[i];
                        }
                        else
                        {
                            strXpathParentNode = strXpathParentNode + "/" + strXpath[i];
                        }
                    }
                    XmlNode parentNode = xmldoc.SelectSingleNode(strXpathParentNode);
                    XmlElement xmlNode = xmldoc.CreateElement(strXpathNode);
                    xmlNode.InnerText = p_strValue;
                    parentNode.AppendChild(xmlNode);
                }
                else
                {
                    xpathnav.SetValue(p_strValue);
                }
                strXmlBlock = xmldoc.OuterXml;
            }
            return strXmlBlock;
        }
    }
}
