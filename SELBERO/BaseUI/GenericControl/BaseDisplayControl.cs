using System.Windows.Forms;
using System.ComponentModel;

using SELBERO.BaseUI;

namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// Basisklasse für Anzeigen mit dem Display Manager, aus dieser Klasse von dieser die abgeleiteten Anzeigen.
    /// Diese Klasse sollte nicht selber instantiiert werden.
    /// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public class BaseDisplayControl : BaseControl
    {
        private IContainer components = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public BaseDisplayControl()
            : this("", false)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="displayname">Name der Anzeige, wird von der ableitenden Klasse aus übergeben</param>
        public BaseDisplayControl(string displayname)
            : this(displayname, false)
        {
        }

        private string m_DisplayName = "";
        private string m_HelpContextId = "";

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="displayname">Name der Anzeige, wird von der ableitenden Klasse aus übergeben</param>
        /// <param name="showborder">Rand der Anzeige anzeigen</param>
        public BaseDisplayControl(string displayname, bool showborder)
            : base(showborder)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            m_DisplayName = displayname;
        }

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "BaseDisplayControl";
        }
        
        /// <summary>
        /// Verarbeitung von Systemfunktionstasten
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            bool blnHandled = false;
            if (m_HelpContextId != "" && m.Msg == 0x100 && (int)m.WParam == 112)
            {
                blnHandled = ShowHelp();
            }
            if (!blnHandled)
            {
                blnHandled = base.ProcessKeyPreview(ref m);
            }
            return blnHandled;
        }

        /// <summary>
        /// Wird vor dem Schliessen der Anzeige durch den Display-Manager aufgeruften und ermöglicht der Anzeige ein
        /// zu Schliessen verhindert.
        /// </summary>
        /// <returns></returns>
        public virtual bool PrepareSetInvisible()
        {
            return true;
        }

        /// <summary>
        /// Aktualisierung der Anzeige
        /// </summary>
        public virtual void TriggerRefresh()
        {
        }

        /// <summary>
        /// Sezten des Anzeigennamen, wird von Anzeigemanager intern verwendet.
        /// Dafür sollte keine öffentliche Funktion bereitgestellt werden.
        /// </summary>
        /// <param name="displayname"></param>
        public void SetDisplayName(string displayname)
        {
            m_DisplayName = displayname;
            OnSetDisplayName(displayname);
        }

        /// <summary>
        /// Ruft von allen Kontrollen der Anzeige die Funktion WriteValue ab, falls nicht alles von ihnen
        /// abgearbeitet wurde wird false zurück geliefert.
        /// Dament vom Anzeigemanager aufgerufen wird.
        /// </summary>
        /// <returns></returns>
        public virtual bool WriteValues()
        {
            bool blnValue = true;
            foreach (Control ctrl in Controls)
            {
                if (ctrl is IBaseVariable && !((IBaseVariable)ctrl).WriteValue())
                {
                    blnValue = false;
                }
            }
            return blnValue;
        }

        /// <summary>
        /// Verwirft microanzeige Änderungen in allan Kontrollen und liefert true zurück, falls diese an wenigstens einer Kontrolle
        /// verworfen wurden.
        /// </summary>
        /// <returns></returns>
        public bool DiscardUsavedChanges()
        {
            bool ret = false;
            foreach (Control ctrl in Controls)
            {
                if (ctrl is IBaseVariable && ((IBaseVariable)ctrl).DiscardUnsavedChanges())
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Gibt den Wert einer bestimmten Variablen an der Anzeige zurück (falls vorhanden).
        /// </summary>
        /// <param name="variablename">Variablenname</param>
        public bool GetCurrentValue(string variablename, ref object value)
        {
            bool ret = false;
            foreach (Control ctrl in Controls)
            {
                if (ctrl is IBaseVariable)
                {
                    bool blnTakeValue = ((IBaseVariable)ctrl).VariableName == variablename;
                    if (blnTakeValue && ctrl is BaseLabel)
                    {
                        blnTakeValue = ((BaseLabel)ctrl).LabelType == EnumBaseLabelType.Value;
                    }
                    if (blnTakeValue && ((IBaseVariable)ctrl).GetValue(ref value))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
            
        }

        /// <summary>
        /// Aufrufen der OnHelp Funktionalität der Anzeige
        /// </summary>
        /// <returns></returns>
        public bool ShowHelp()
        {
            return ShowHelp(m_HelpContextId);
        }

        /// <summary>
        /// Aufrufen der OnHelp Funktionalität der Anzeige
        /// </summary>
        /// <returns></returns>
        public bool ShowHelp(string helpcontextid)
        {
            bool ret = false;
            if (helpcontextid != "")
            {
                IBaseDisplayManager displaymanager = GetDisplayManager(this.Parent);
                if (displaymanager != null)
                {
                    string anchor = "";
                    if (this.ActiveControl is IBaseVariable)
                    {
                        anchor = ((IBaseVariable)this.ActiveControl).VariableName;
                    }

                    if (this.ActiveControl is Interfaces.IBaseHelp)
                    {
                        Interfaces.IBaseHelp activehelpobject = this.ActiveControl as Interfaces.IBaseHelp;
                        if (activehelpobject.HelpContextId != null)
                        {
                            helpcontextid = activehelpobject.HelpContextId;
                        }
                        if (activehelpobject.HelpAnchor != null)
                        {
                            anchor = activehelpobject.HelpAnchor;
                        }
                    }

                    if (anchor != "")
                    {
                        helpcontextid = helpcontextid + "#" + anchor;
                    }
                    ret = displaymanager.ShowHelp(helpcontextid);
                }
            }
            return ret;
        }

        /// <summary>
        /// Wird aufgerufen nachdem der Anzeigenname gesetzt wurde und kann von ableitenden Klasse überschrieben werden 
        /// </summary>
        /// <param name="displayname"></param>
        protected virtual void OnSetDisplayName(string displayname)
        {
        }

        /// <summary>
        /// Name der Anzeige
        /// </summary>
        public string DisplayName
        {
            get
            {
                return m_DisplayName;
            }
        }

        /// <summary>
        /// Id of help content
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        public string HelpContextId
        {
            get { return m_HelpContextId; }
            set { m_HelpContextId = value; }
        }

    }
}
