/*
 * Plain data holder for one taxonomy version of a form: entry point, valid-from date, form code
 * and name, version description and version number, each a property over a private field.
 * BRADENOWebService fills one per taxonomyDetails XML element and compares ValidFrom and formCode
 * to pick versions.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

namespace ZenvaNia.Classes
{
    class FormVersiondetails
    {
        string _Entrypointname;
        public string EntryPointName
        {
            get
            {
                return _Entrypointname;
            }
            set
            {
                _Entrypointname = value;
            }
        }

        DateTime _fromdate;
        /// <summary>
        /// Compared with the reporting end date and across records to choose the latest version.
        /// Defaults to DateTime.MinValue until set.
        /// </summary>
        public DateTime ValidFrom
        {
            get
            {
                return _fromdate;
            }
            set
            {
                _fromdate = value;
            }
        }

        string _formcode;
        /// <summary>
        /// CheckVersion upper-cases this value, while getformdetails keeps it as read, so compare
        /// codes case-insensitively.
        /// </summary>
        public string formCode
        {
            get
            {
                return _formcode;
            }
            set
            {
                _formcode = value;
            }
        }

        string _formname;
        public string formName
        {
            get
            {
                return _formname;
            }
            set
            {
                _formname = value;
            }
        }

        string _versiondesc;
        public string Version_Desc
        {
            get
            {
                return _versiondesc;
            }
            set
            {
                _versiondesc = value;
            }
        }

        string _versionname;
        public string Version_Name
        {
            get
            {
                return _versionname;
            }
            set
            {
                _versionname = value;
            }
        }
    }
}
