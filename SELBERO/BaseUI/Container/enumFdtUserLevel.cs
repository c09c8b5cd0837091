/*
 * Numbered user access levels from 0 upward, with -1 for an unknown user.
 */
namespace SELBERO.BaseUI.Container
{
    public enum enumFdtUserLevel
    {
        Observer = 0,
        Operator = 1,
        Maintenance = 2,
        PlanningEngineer = 3,
        Administrator = 4,
        enUserUnknown = -1
    }
}
