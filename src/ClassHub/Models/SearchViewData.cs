/*
 * Flattened search row with class name, description, creator, id and a userName. joined is an int
 * here, not a bool as in SearchClassData.
 */
namespace ClassHub.Models
{
    public class SearchViewData
    {
        public string userName { get; set; }
        public string className { get; set; }
        public string classDesc { get; set; }
        public string classCreator { get; set; }
        public int joined { get; set; }
        public int classId { get; set; }
    }
}
