/*
 * Holds one dependent question's element id and the answer it requires.
 */
namespace ZenvaNia.Classes
{   
    public class ChildQuestion
    {
        
        public string Question { get; set; }
        public string Answer { get; set; }
        public string ElementId { get; set; }
    }
}
