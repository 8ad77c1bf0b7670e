/*
 * Carries a single integer item field and nothing else.
 */
namespace BlackSurvival.Model
{
    public class FishingResult
    {
        public int item;
    }
}
