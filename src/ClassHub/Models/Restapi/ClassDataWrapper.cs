/*
 * REST shape for a whole class: its id and descriptive strings, plus four ActivityData lists
 * matching the assignments, quizzes, content and other split in ClassPageData.
 */
using System.Collections.Generic;
namespace ClassHub.Models.Restapi
{
    public class ClassDataWrapper
    {
        public int classId { get; set; }
        public List<ActivityData> content { get; set; }
        public List<ActivityData> assignments { get; set; }
        public List<ActivityData> quizzes { get; set; }
        public List<ActivityData> other { get; set; }
        public string className { get; set; }
        public string classDescription { get; set; }
        public string classCreator { get; set; }
        public string classInstitiution { get; set; }
        public string classDepartment { get; set; }
    }
}
