/*
 * Lifecycle hooks for managed controls: initialisation with a display manager and locking, plus
 * connection and language notifications in the derived interface.
 */
namespace SELBERO.BaseUI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBaseVariableManager
	{
        void InitializeControl(IBaseDisplayManager displaymanager);
        void Lock();
        void Unlock();
	}
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBaseVariableManager2 : IBaseVariableManager
    {
        void OnConnectionStatusChange(bool connected);
        void OnLanguageIdChange(string languageid);
    }
}
