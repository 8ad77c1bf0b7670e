/*
 * IsOK is true only for OK, so Redirected and every error count as not OK.
 */
namespace Neptune.Http
{
    public static class HttpResultStatesExtension
    {
        public static bool IsOK(this HttpResultStates state)
        {
            return state == HttpResultStates.OK;
        }
    }
}
