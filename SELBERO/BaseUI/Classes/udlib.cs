using System;
using System.Collections.Generic;
using SELBERO.BaseUI;
using SELBERO.BaseUI.General;
using SDKTYPELIBLib;

namespace SELBERO.BaseUI.Classes
{
	/// <summary>
	/// Class to contain one IF value entry
	/// </summary>
    /// 
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EnumItem
    {
        public EnumItem(int id, string text)
        {
            this.Id = id;
            this.Text = text;
        }

		/// <summary>
		/// property for Id	
		/// </summary>
        public int Id { get; set; }
		/// <summary>
		/// property for text
		/// </summary>
        public string Text { get; set; }

		/// <summary>
		/// overriden function returning the text value, useful for generic list handling
		/// </summary>
		/// <returns>Text representation</returns>
		public override string ToString()
		{
		    return Text;
		}
	}

    
    /// <summary>
    /// Data class holding all registered UI data items
    /// </summary>
    public class UIData : DisposableBaseClass
    {
        /// <summary>
        /// Internal constructor. This class will be instantiated by the BaseDisplayManager only
        /// </summary>
        /// <param name="langid">initial language setting</param>
        internal UIData(SDKTYPELIBLib.ISDKManager manager, SELBERO.Language.DianavLoc dianavloc, 
            string langid)
        {
            this.m_Manager = manager;
            this.m_LangId = langid;
            m_DianavLoc = dianavloc;
        }

        /// <summary>
        /// Destructor. Clears all internal members
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            if (disposing == true)
            {
                foreach (UIDataItem item in m_VariableList)
                {
                    item.Dispose();
                }
            }
            m_VariableList.Clear();
            m_Manager = null;
            return true;
        }

        #region " "
        /// <summary>
        /// Property giving access to the localization instance
        /// </summary>
        internal SELBERO.Language.DianavLoc DianavLoc
        {
            get
            {
                return m_DianavLoc;
            }
        }

        /// <summary>
        /// Property giving access to the current language setting
        /// </summary>
        internal string LangId
        {
            get
            {
                return this.m_LangId;
            }
        }


        /// <summary>
        /// Internal property to give access to Msg Manager instance
        /// </summary>
        internal SDKTYPELIBLib.ISDKManager Manager
        {
            get
            {
                return this.m_Manager;
            }
        }

        #endregion
        /// <summary>
        /// public method to add a variable item to the UIData list. Use this method only if you are very sure that
        /// item IDs will never overlap!
        /// </summary>
        /// <param name="item">item to be added</param>
        public UIDataItem AddItem(enumDataset dataset, string variable, string scope, 
            General.Action< UIDataItem, enumVarAttribute> updatecallback, params enumVarAttribute[] attributelist)
        {
            UIDataItem erg = new UIDataItem(dataset, variable, scope, updatecallback, attributelist);
            this.m_VariableList.Add(erg);
            erg.InitializeVariableHandling( this );
            return erg;
        }

        /// <summary>
        /// public method to add a variable item to the UIData list. 
        /// </summary>
        /// <param name="item">item to be added</param>
        public void AddItem(UIDataItem item)
        {
            this.m_VariableList.Add(item);
            item.InitializeVariableHandling( this );
        }

        #region "Internal memeber functions"
        /// <summary>
        /// Internal function to inform the UIDataItem management that the language has been changed
        /// </summary>
        /// <param name="langid"></param>
        internal void OnLanguageChange(string langid)
        {
            m_LangId = langid;
            foreach (UIDataItem item in m_VariableList)
            {
                item.OnLanguageChange();
            }
        }

        #endregion

        /// <summary>
        /// public method to remove a variable item from the UIData list. 
        /// </summary>
        /// <param name="item">item to be removed</param>
        public void RemoveItem(UIDataItem item)
        {
            if (m_VariableList.Contains(item) == true)
            {
                m_VariableList.Remove(item);
                item.Dispose();
            }
        }


        #region Members

        #region Internal members

        private List<UIDataItem> m_VariableList = new List<UIDataItem>();

        private string m_LangId;

        private SDKTYPELIBLib.ISDKManager m_Manager;

        private SELBERO.Language.DianavLoc m_DianavLoc;
        #endregion

        #endregion
    }
}
