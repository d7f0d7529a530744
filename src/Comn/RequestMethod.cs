/*
 * Lists the two request verbs: GET is 0 and POST is 1 by default.
 */
namespace EVTELIN.Src.Comn
{
    public enum RequestMethod
    {
        GET,
        POST,
    }
}
