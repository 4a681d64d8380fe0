/*
 * Models validation rules for one sheet and layout as a plain object tree. An ARValidation holds
 * Rule items, and each Rule holds Parent entries (a column with a list of values) and
 * ChildLinkItem entries for other columns. Every constructor creates its lists empty, so code that
 * fills the tree can call Add without checking for null.
 */
using System.Collections.Generic;
namespace iFile.iFileCore.Classes
{
    public class ARValidation
    {
        public string SheetName { get; set; }

        public string LayoutName { get; set; }

        public string ChildLayout { get; set; }

        public List<Rule> lstRule { get; set; }


        public ARValidation()
        {
            lstRule = new List<Rule>();
        }
    }

    public class Rule
    {
        public string RuleId { get; set; }

        public string RuleType { get; set; }

        public string EnglishMessage { get; set; }

        public string MalayMessage { get; set; }

        public string ValidationType { get; set; }

        public List<Parent> Parents { get; set; }

        public List<ChildLinkItem> Childs { get; set; }



        public Rule()
        {
            Parents = new List<Parent>();
            Childs = new List<ChildLinkItem>();
        }
    }

    public class Parent
    {
        public string ParentCol { get; set; }

        public List <string> ParentValues { get; set; }

        public Parent()
        {
            ParentValues = new List<string>();
        }

        

    }

    
    /// <summary>
    /// ColNo, pattern, LessThan and MaxLenght are all stored as plain strings, and nothing in this
    /// class converts or checks them.
    /// </summary>
    public class ChildLinkItem
    {
        public string ColNo { get; set; }

        public List<string> Values { get; set; }

        public string pattern { get; set; }

        public string LessThan { get; set; }

        public string MaxLenght { get; set; }



        public ChildLinkItem()
        {
            Values = new List<string>();
        }

    } 
}
