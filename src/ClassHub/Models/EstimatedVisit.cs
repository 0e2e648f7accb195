/*
 * Row holding a visit count for a month date. count is nullable, so a row can exist without a
 * value.
 */
using System;

namespace ClassHub.Models
{
    public class EstimatedVisit
    {
        public int Id { get; set; }
        public Nullable<int> count { get; set; }
        public System.DateTime month { get; set; }
    }
}
