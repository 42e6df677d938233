/*
 * Holds up to 20 user-interface strings for one language, read from the Control elements under
 * Root/<language> in an XML file. GetString and the named getters for slots 0 to 8 read them back.
 * InitLanguage must run before any getter returns text, because every slot starts as null.
 */
using System;
using System.Collections;
using System.Xml.Linq;

namespace USBTest
{
    class CLanguage
    {
        /// <summary>表示文字列数</summary>
        private const int STRING_COUNT = 20;

        /// <summary>文字列</summary>
        private string[] m_sStringShow = new string[STRING_COUNT];

        /// <param name="iIndex">文字列</param>
        /// <returns>文字列</returns>
        public string GetString(int iIndex)
        {
            // An index outside 0 to 19 gives an empty string; an in-range slot that the XML did
            // not supply is null.
            if (iIndex >= STRING_COUNT || iIndex < 0)
            {
                return "";
            }
            return m_sStringShow[iIndex];
        }

        /// <returns>文字列</returns>
        public string GetResultPass()
        {
            return m_sStringShow[0];
        }

        /// <returns>文字列</returns>
        public string GetResultFail()
        {
            return m_sStringShow[1];
        }

        /// <returns>文字列</returns>
        public string GetResultCancel()
        {
            return m_sStringShow[2];
        }

        /// <returns>文字列</returns>
        public string GetButtonTest()
        {
            return m_sStringShow[3];
        }

        /// <returns>文字列</returns>
        public string GetButtonEndTest()
        {
            return m_sStringShow[4];
        }

        /// <returns>文字列</returns>
        public string GetErrorTitle()
        {
            return m_sStringShow[5];
        }

        /// <returns>文字列</returns>
        public string GetErrorOperation()
        {
            return m_sStringShow[6];
        }

        /// <returns>文字列</returns>
        public string GetErrorSource()
        {
            return m_sStringShow[7];
        }

        /// <returns>文字列</returns>
        public string GetLabelNotice()
        {
            return m_sStringShow[8];
        }

        /// <summary>XMLファイルからタグを取得する。  
        /// XMLファイルからタグを取得する。  </summary>
        /// <param name="xmlPath">XMLファイルパス</param>
        /// <param name="elementName">タグ名</param>
        /// <returns>XElement</returns>
        private XElement Select(string xmlPath, string elementName)
        {
            XDocument xmlDoc = XDocument.Load(xmlPath);
            return xmlDoc.Element(elementName);
        }

        /// <param name="sPath">XMLファイルパス</param>
        /// <param name="sLanguage">言語</param>
        public void InitLanguage(string sPath, string sLanguage)
        {
            string lang = sLanguage;
            // A null or empty language falls back to the English element, and any other name is
            // used as given. If Root has no element of that name, the query yields no Controls, so
            // every slot stays as it was rather than being blanked.
            if (lang == "" || lang == null)
            {
                lang = "English";
            }

            try
            {
                XElement root = Select(sPath, "Root");
                System.Collections.Generic.IEnumerable<XElement> tags = root.Elements(lang).Elements("Control");
                int i;
                for (i = 0; i < STRING_COUNT; i++)
                {
                    foreach (XElement member in tags)
                    {
                        // The index attribute's text must equal i.ToString() exactly, and the last
                        // matching Control wins. A literal backslash-n sequence in text is turned
                        // into a real line break.
                        if (member.Attribute("index").Value == i.ToString())
                        {
                            m_sStringShow[i] = member.Attribute("text").Value.Replace("\\n", "\n");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A missing file, a root not named Root, or a Control without an index or text
                // attribute blanks all 20 slots, including any already read.
                for (int i = 0; i < STRING_COUNT; i++)
                {
                    m_sStringShow[i] = "";
                }
            }
        }
    }
}
