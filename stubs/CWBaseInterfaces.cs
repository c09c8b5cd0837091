// Stand-in for the COM type library CWBASEINTERFACESLib: the interfaces between the DTM base and the WinForms
// GUI container that hosts a DTM user interface (GUI connector, informer, licence sink). Interfaces only.
using System.Runtime.InteropServices;

namespace CWBASEINTERFACESLib
{
    /// <summary>Implemented by the DTM: hands out the GUI connector for a user interface.</summary>
    [ComVisible(true)]
    public interface ICWGUIConnProvider
    {
        ICWGUIConnector GetGuiConnector();
    }

    /// <summary>The DTM's side of one hosted user interface.</summary>
    [ComVisible(true)]
    public interface ICWGUIConnector
    {
        bool OnInit(string invokeId, string functionCall);
        bool OnPrepareToRelease(string invokeId);
        void OnInnerControlCreated(string invokeId, object control);
    }

    [ComVisible(true)]
    public interface ICWGUIConnector2 : ICWGUIConnector
    {
        void SetGuiInformer(string invokeId, ICWGUIInformer informer);
    }

    /// <summary>Implemented by the GUI container: status bar, lock and state sink.</summary>
    [ComVisible(true)]
    public interface ICWGUIInformer
    {
        void SetCustomLock(byte colBGRed, byte colBGGreen, byte colBGBlue, string bstrImagePath, bool bTransparent);
        void SetStatusPart(int iPart, int idIcon, string bstrText);
        void SetCustomStatusPart(int iPart, string bstrIconPath, string bstrText, int nWidth);
        void OnStateChanged(int iState);
        void SetLock(bool bLock);
    }

    /// <summary>Implemented by the GUI container: licence status display.</summary>
    [ComVisible(true)]
    public interface ICWGUILicense
    {
        void SetLicenseStatus(bool bShowStatus, int iStatusHeight, bool bUseExternBitmap, string bstrImagePath, int iTextXPos, string bstrText,
            int colFGRed, int colFGGreen, int colFGBlue, int colBGRed, int colBGGreen, int colBGBlue, string strFontName,
            int iFontHeight, bool bBold, bool bItalic);
    }
}
