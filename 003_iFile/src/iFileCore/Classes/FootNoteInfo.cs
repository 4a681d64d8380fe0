/*
 * Holds a FootNotes value together with a tag string and a start and end date. Each is a
 * read-write property backed by a private field, with no validation or side effects.
 */
using System;

namespace iFile.iFileCore.Classes
{
    public class FootNoteInfo
    {
        private FootNotes local_FootNote;
        private string local_prmTag;
        /// <summary>
        /// Both dates start as DateTime.MinValue until assigned, so a caller cannot tell an unset
        /// date from one explicitly set to that value.
        /// </summary>
        private DateTime local_StartDate = default;
        private DateTime local_EndDate = default;
        public FootNotes fn
        {
            get
            {
                var tempLocal_FootNote = local_FootNote;
                return tempLocal_FootNote;
            }
            set
            {
                local_FootNote = value;
            }
        }
        public string prmTag
        {
            get
            {
                var tempLocal_prmTag = local_prmTag;
                return tempLocal_prmTag;
            }
            set
            {
                local_prmTag = value;
            }
        }
        /// <summary>
        /// Nothing checks that StartDate comes before EndDate; either may be set in any order or
        /// left at its default.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                var tempLocal_StartDate = local_StartDate;
                return tempLocal_StartDate;
            }
            set
            {
                local_StartDate = value;
            }
        }
        public DateTime EndDate
        {
            get
            {
                var tempLocal_EndDate = local_EndDate;
                return tempLocal_EndDate;
            }
            set
            {
                local_EndDate = value;
            }
        }
    }
}
