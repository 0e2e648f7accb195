/*
 * Bundles a list of ClassData with a user name as one data object.
 */
using System.Collections.Generic;
using System.Web;

namespace ClassHub.Models
{
    public class DashboardPageData
    {
        /// <summary>
        /// Stays null until a caller assigns it, since the constructor sets nothing.
        /// </summary>
        public List<ClassData> classes;
        public string userName { get; set; }

        public DashboardPageData()
        { }
    }
}
