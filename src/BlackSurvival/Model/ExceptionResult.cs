/*
 * Carries only a message string; no code or type travels with it.
 */
namespace BlackSurvival.Model
{
    public class ExceptionResult
    {
        public string msg;
    }
}
