/*
 * Pairs a display text with a separate value; the text can be replaced later, but the value is set
 * only by the constructor.
 */
namespace SELBERO.BaseUI.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ComboItem
    {
        private string m_ItemText = "";
        private string m_ItemValue = "";

        public ComboItem(string itemtext, string itemvalue)
        {
            m_ItemText = itemtext;
            m_ItemValue = itemvalue;
        }

        /// <summary>
        /// Returning the text lets a list control that shows items through ToString display it
        /// instead of the value.
        /// </summary>
        public override string ToString()
        {
            return m_ItemText;
        }
        public string ItemText { get { return m_ItemText; } set { m_ItemText = value; } }
        public string ItemValue { get { return m_ItemValue; } }
    }
}
