/*
 * Row holding a visitor count for one date.
 */
using System;

namespace ClassHub.Models
{
    public class DailyVisitor
    {
        public int Id { get; set; }
        public int count { get; set; }
        public DateTime date { get; set; }
    }
}
