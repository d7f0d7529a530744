/*
 * Six target host names, numbered 0 to 5 in declared order, so reordering them changes their
 * values.
 */
namespace EVTELIN.Src.Comn
{
    internal enum TargetHost
    {
        Menu_Target_Dev,
        Menu_Target_Test,
        Menu_Target_Run,
        On_Menu_Target_Dev,
        On_Menu_Target_Test,
        On_Menu_Target_Run,
    }
}
