/*
 * Pairs a Class with a joined flag for search listings.
 */
namespace ClassHub.Models
{
    public class SearchClassData
    {
        public Class cl { get; set; }
        public bool joined { get; set; }
    }
}
