namespace EVTELIN.UIs.strings
{
    /// <summary>
    /// Imported by the popup code-behinds with "using static"; they read none of its members,
    /// and the popup texts come from EVTELIN.Globalization.Message.
    /// </summary>
    static class PopupString
    {
    }
}
