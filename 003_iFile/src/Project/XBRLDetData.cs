/*
 * Holds six string values, a primary tag, a dimension tag, start and end dates, a scale and a
 * unit, behind plain get/set properties that store and return exactly what they are given.
 */
namespace iFile.Project
{
    public class XBRLDetData
    {
        /// <summary>
        /// Sets nothing, so every property reads null until a caller assigns it.
        /// </summary>
        public XBRLDetData()
        {
        }

        private string primaryTag;
        public string PrimaryTag
        {
            get
            {
                return primaryTag;
            }
            set
            {
                primaryTag = value;
            }
        }

        private string dimensionTag;
        public string DimensionTag
        {
            get
            {
                return dimensionTag;
            }
            set
            {
                dimensionTag = value;
            }
        }

        /// <summary>
        /// The dates stay as text and are never parsed here, so the code does not check their
        /// format or that StartDate comes before EndDate.
        /// </summary>
        private string startDate;
        public string StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
            }
        }

        private string endDate;
        public string EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
            }
        }

        /// <summary>
        /// Scale is only stored; the code applies it to no value.
        /// </summary>
        private string scale;
        public string Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        private string unit;
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }
    }
}
