/*
 * Pairs a class with one user's notification count for it.
 */
namespace ClassHub.Models
{
    public class ClassData
    {
        public Class cl { get; set; }
        public int notifications { get; set; }
    }
}
