/*
 * Reads localisation data from DIANAVLOC.XML in the business object's data folder. The constructor
 * loads the document, binds namespace prefixes and collects the declared languages into LangItem
 * entries. GetSupportedLanguages reports those languages, and GetLangStringFromLangId maps a
 * numeric language id to its language tag. GetEnumItems uses that mapping to read enumeration
 * entries for a variable and scope, falling back to English. If loading fails before the namespace
 * manager exists, GetEnumItems returns an empty list.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using CWBaseDefinitions;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Language
{
    /// <summary>
    /// One ENUM element: Id comes from its ID attribute, with a missing or non-numeric value giving
    /// 0. Text is the element's inner markup, so nested tags and escaped entities are kept as
    /// written.
    /// </summary>
    public class DianavLocEnumItem
    {
        public readonly int Id;
        public readonly string Text;
        internal DianavLocEnumItem(XmlElement element)
        {
            this.Id = ToolFunctions.ToInt(ToolFunctions.GetXmlAttribute(element, "ID", "0"));
            this.Text = element.InnerXml;
        }
    }

    [ComVisible(false)]
    public class DianavLoc : BaseClass
    {
        private System.Xml.XmlDocument m_XmlDoc;
        internal System.Xml.XmlDocument XmlDoc { get { return m_XmlDoc; } }
        private System.Xml.XmlNamespaceManager m_NamespaceMgr;
        internal System.Xml.XmlNamespaceManager NamespaceManager { get { return m_NamespaceMgr; } }

        private BaseBo m_Bo;
        /// <summary>
        /// LangItem entries in file order, including entries whose LANGUAGEID could not be read.
        /// </summary>
        private System.Collections.ArrayList m_SupportedLanguages;

        internal DianavLoc(BaseBo bo) :
            base(null)
        {
            m_Bo = bo;
            m_XmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            m_XmlDoc.XmlResolver = null;
            m_SupportedLanguages = new ArrayList();
            string filename = bo.DataPath + "\\" + "DIANAVLOC.XML";
            if (System.IO.File.Exists(filename))
            {
                try
                {
                    m_XmlDoc.Load(filename);
                    m_NamespaceMgr = new XmlNamespaceManager(m_XmlDoc.NameTable);
                    // The root attribute whose value is the dianavloc namespace is bound to "dn"
                    // for the XPath queries; any other default xmlns declaration is bound to "x".
                    foreach (XmlAttribute attr in m_XmlDoc.DocumentElement.Attributes)
                    {
                        if (attr.Value == "http://www.codewrights.biz/2003/dianavloc")
                        {
                            m_NamespaceMgr.AddNamespace("dn", attr.Value);
                        }
                        else if (attr.LocalName == "xmlns")
                        {
                            m_NamespaceMgr.AddNamespace("x", attr.Value);
                        }
                    }
                    // Only the root step is prefixed, so the child steps match elements without a
                    // namespace.
                    XmlNodeList languageList = m_XmlDoc.SelectNodes("//dn:DIANAVLOC/LANGUAGE_SUPPORT/LANGUAGE", m_NamespaceMgr);

                    foreach (XmlElement xmlLanguageElement in languageList)
                    {
                        // Defaults apply when attributes are missing. valid stays false unless
                        // LANGUAGEID parses; such entries are skipped by GetLangStringFromLangId
                        // but still count as English in GetSupportedLanguages.
                        LANGUAGE_ID languageId = LANGUAGE_ID.English;
                        string languageString = "en";
                        bool valid = false;

                        if (xmlLanguageElement.HasAttribute("LANGUAGEID"))
                        {
                            try
                            {
                                languageId = (LANGUAGE_ID)Convert.ToInt32(xmlLanguageElement.Attributes["LANGUAGEID"].Value);
                                valid = true;
                            }
                            catch (Exception) { }
                        }
                        try
                        {
                            // A missing attribute throws on the null index result, and the tag
                            // stays "en".
                            languageString = xmlLanguageElement.Attributes["RFC1766ACR"].Value;
                        }
                        catch (Exception) { }

                        m_SupportedLanguages.Add(new LangItem(languageId, languageString, valid));
                    }

                }
                catch (Exception)
                {
                }
            }
        }

        protected override bool Dispose(bool disposing)
        {
            // Clearing the business object makes later GetEnumItems calls return an empty list.
            m_Bo = null;
            return true;
        }




        public LANGUAGE_ID[] GetSupportedLanguages()
        {
            LANGUAGE_ID[] retVal = null;

            // With no declared language, the result is English alone, so callers always get at
            // least one entry.
            if (m_SupportedLanguages == null || m_SupportedLanguages.Count == 0)
            {
                retVal = new LANGUAGE_ID[1];
                retVal[0] = LANGUAGE_ID.English;
            }
            else
            {
                retVal = new LANGUAGE_ID[m_SupportedLanguages.Count];
                for (int i = 0; i < m_SupportedLanguages.Count; i++)
                {
                    LangItem item = m_SupportedLanguages[i] as LangItem;
                    retVal[i] = item.LanguageId;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Liest Elemente einer Enumeration aus der DianavLoc.xml.
        /// </summary>
        /// <param name="varname">Name der Variable, von der der Typ "Enumeration" ist</param>
        /// <param name="scope">Scope Filtereinstellungen</param>
        public List<DianavLocEnumItem> GetEnumItems(string varname, string scope = "GLOBAL")
        {
            List<DianavLocEnumItem> retVal = new List<DianavLocEnumItem>();

            if (m_Bo != null && m_NamespaceMgr != null)
            {
                // The tag comes through the business object's DianavLoc for the module's current
                // language id; an unknown or invalid id gives "" and thus English.
                string Lang = m_Bo.DianavLoc.GetLangStringFromLangId(m_Bo.DTMModule.LanguageId);
                if (Lang == "")
                {
                    Lang = "en";
                }

                // For example, language "de", scope "GLOBAL" and name "Unit" select every ENUM
                // under that ID element, in document order.
                string xpath = "//dn:DIANAVLOC/LANG[@ID=\"" + Lang + "\"]/SCOPE[@ID=\"" + scope + "\"]/ID[@NAME=\"" + varname + "\"]/ENUM";

                XmlNodeList nodelist = m_XmlDoc.SelectNodes(xpath, m_NamespaceMgr);

                if (nodelist == null || nodelist.Count == 0)
                {
                    // English is retried only when the first query found nothing and was not
                    // already English.
                    if (Lang != "en")
                    {
                        xpath = "//dn:DIANAVLOC/LANG[@ID=\"en\"]/SCOPE[@ID=\"" + scope + "\"]/ID[@NAME=\"" + varname + "\"]/ENUM";

                        nodelist = m_XmlDoc.SelectNodes(xpath, m_NamespaceMgr);
                    }
                }

                if (nodelist != null)
                {
                    foreach (System.Xml.XmlElement item in nodelist)
                    {
                        retVal.Add(new DianavLocEnumItem(item));
                    }
                }
            }
            return retVal;
        }

        internal string GetLangStringFromLangId(int langId)
        {
            string retVal = "";

            foreach (LangItem current in this.m_SupportedLanguages)
            {
                // The first valid entry wins, so a duplicated language id resolves to its first
                // declaration.
                if ((int)current.LanguageId == langId && current.Valid)
                {
                    retVal = current.LanguageString;
                    break;
                }
            }

            return retVal;
        }
    }

    /// <summary>
    /// Language id, its tag, and whether the id came from a readable LANGUAGEID attribute.
    /// </summary>
    public class LangItem
    {
        public readonly LANGUAGE_ID LanguageId;
        public readonly string LanguageString;
        public readonly bool Valid;

        internal LangItem(LANGUAGE_ID langid, string langstring, bool valid)
        {
            this.LanguageId = langid;
            this.LanguageString = langstring;
            this.Valid = valid;
        }
    }

}
