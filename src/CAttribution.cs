/*
 * Loads up to 30 display strings from the Control elements under Root/Attribution in an XML file,
 * keyed by each element's index attribute, and returns them by slot number. Slots 0 to 6 also have
 * named getters. All loading happens in the constructor, so the values are fixed once the object
 * exists.
 */
using System;
using System.Xml.Linq;

namespace USBTest
{
    class CAttribution
    {
        /// <summary>入力属性数</summary>
        private const int STRING_COUNT = 30;

        /// <summary>文字列</summary>
        private string[] m_sStringShow = new string[STRING_COUNT];

        /// <param name="iIndex">入力属性番号</param>
        /// <returns>文字列</returns>
        public string GetAttribution(int iIndex)
        {
            // An out-of-range index gives an empty string, but an in-range slot that no Control
            // element filled is still null.
            if (iIndex >= STRING_COUNT || iIndex < 0)
            {
                return "";
            }
            return m_sStringShow[iIndex];
        }

        /// <returns>文字列</returns>
        public string GetColor()
        {
            return m_sStringShow[0];
        }

        /// <returns>文字列</returns>
        public string GetLanguage()
        {
            return m_sStringShow[1];
        }

        /// <returns>文字列</returns>
        public string GetTimeout()
        {
            return m_sStringShow[2];
        }

        /// <returns>文字列</returns>
        public string GetSource()
        {
            return m_sStringShow[3];
        }

        /// <returns>文字列</returns>
        public string GetDeviceCount()
        {
            return m_sStringShow[4];
        }

        /// <returns>文字列</returns>
        public string GetDeviceName()
        {
            return m_sStringShow[5];
        }

        /// <returns>文字列</returns>
        public string GetDevicePath()
        {
            return m_sStringShow[6];
        }

        /// <summary>XMLファイルからタグを取得する。  
        /// XMLファイルからタグを取得する。  </summary>
        /// <param name="xmlPath">XMLファイルパス</param>
        /// <param name="elementName">タグ名</param>
        /// <returns>XElement</returns>
        private XElement Select(string xmlPath, string elementName)
        {
            // XDocument.Load throws on a missing or malformed file. Element returns null when the
            // root is not named as asked, and the constructor then fails on that null inside its
            // try block.
            XDocument xmlDoc = XDocument.Load(xmlPath);
            return xmlDoc.Element(elementName);
        }

        /// <summary>
        /// 入力属性初期化
        /// </summary>
        /// <param name="sPath">XMLファイルパス</param>
        public CAttribution(string sPath)
        {
            try
            {
                XElement root = Select(sPath, "Root");
                System.Collections.Generic.IEnumerable<XElement> tags = root.Elements("Attribution").Elements("Control");
                int i;
                for (i = 0; i < STRING_COUNT; i++)
                {
                    foreach (XElement member in tags)
                    {
                        // Matching is exact text against i.ToString(), so "01" or " 1" never fills
                        // slot 1. When several Controls share an index, the last one in document
                        // order wins. A literal backslash-n in text becomes a real line break.
                        if (member.Attribute("index").Value == i.ToString())
                        {
                            m_sStringShow[i] = member.Attribute("text").Value.Replace("\\n", "\n");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a Control without an index or text attribute, blanks all
                // 30 slots, even ones already filled before the error.
                for (int i = 0; i < STRING_COUNT; i++)
                {
                    m_sStringShow[i] = "";
                }
                e.ToString();
            }
        }
    }
}
