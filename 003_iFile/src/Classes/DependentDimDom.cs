/*
 * Holds the name of a selected dimension, the name of its parent dimension and a list of
 * DomainsList entries, all as plain get/set properties with no checks.
 */
using System.Collections.Generic;

namespace iFile.Classes
{
    public class DependentDimDom
    {
        private string _selectedDim;
        private string _parentDim;
        private List<DomainsList> _domains;

        public string SelectedDim
        {
            get { return _selectedDim; }
            set { _selectedDim = value; }
        }

        public string ParentDim
        {
            get { return _parentDim; }
            set { _parentDim = value; }
        }

        public List<DomainsList> Domains
        {
            get { return _domains; }
            set { _domains = value; }
        }

        /// <summary>
        /// Domains starts as an empty list so callers can add to it at once, while both names stay
        /// null until set.
        /// </summary>
        public DependentDimDom()
        {
            SelectedDim = null;
            ParentDim = null;
            Domains = new List<DomainsList>();
        }
    }
}
