using System.Windows.Forms;
using System.Xml;
using ComponentFactory.Krypton.Toolkit;

namespace ReaderPlus
{
    /// <summary>
    /// The texts of one language file: a section element per form or page holding an element per
    /// key, with the text as its content or, for a heading and its detail line, in the attributes
    /// Text and Text2.
    /// </summary>
    public class Lang
    {
        private readonly XmlDocument _doc;

        public Lang(XmlDocument doc)
        {
            _doc = doc;
        }

        private XmlElement Find(string section, string key)
        {
            XmlElement sectionNode = _doc?.DocumentElement?[section];
            return sectionNode?[key];
        }

        public string ReadString(string section, string key, string defaultText)
        {
            XmlElement node = Find(section, key);
            return node != null ? node.InnerText : defaultText;
        }

        public string ReadStringFromValue(string section, string key, string attributeName, string defaultText)
        {
            XmlElement node = Find(section, key);
            return node != null && node.HasAttribute(attributeName) ? node.GetAttribute(attributeName) : defaultText;
        }

        /// <summary>The language code of the file (its root's code attribute).</summary>
        public string WczytajJezyk()
        {
            return _doc?.DocumentElement?.GetAttribute("code") ?? "pl";
        }

        /// <summary>
        /// Gives every control under the collection whose Tag is a key of the section its text;
        /// controls whose key the section lacks keep theirs. With the form flag, the form that holds
        /// the collection takes the section's labelTitle as its caption.
        /// </summary>
        public void WczytajAutoDlaKontenera(Control.ControlCollection controls, bool form, string section)
        {
            if (form && Find(section, "labelTitle") != null && controls.Owner?.FindForm() is Form owner)
                owner.Text = ReadString(section, "labelTitle", owner.Text);
            foreach (Control control in controls)
            {
                if (control.Tag is string key && Find(section, key) != null)
                {
                    if (control is KryptonHeaderGroup headerGroup) headerGroup.ValuesPrimary.Heading = ReadString(section, key, key);
                    else control.Text = ReadString(section, key, key);
                }
                if (control is KryptonHeaderGroup group)
                    foreach (ButtonSpecHeaderGroup spec in group.ButtonSpecs)
                        if (spec.Tag is string specKey && Find(section, specKey) != null) spec.Text = ReadString(section, specKey, specKey);
                WczytajAutoDlaKontenera(control.Controls, false, section);
            }
        }
    }
}
